/*
 * Plain data holders for the update lists: RemoveItem keys a row to delete, DpiDepartment carries
 * a full department row.
 */
using System.Data.SQLite;
namespace ExecutableUpdates
{
    public class RemoveItem
    {
        public int C_RAJ = 0;
        public int C_REG = 0;
    }
    public class DpiDepartment
    {
        /// <summary>
        /// Pads each part to two digits, e.g. C_REG 20 and C_RAJ 5 give "2005"; parts over 99 make
        /// it longer.
        /// </summary>
        public string C_STI => string.Format("{0:00}{1:00}", this.C_REG, this.C_RAJ);
        public string NAME_STI { get; set; }
        public int C_REG { get; set; }
        public int C_RAJ { get; set; }
        public string NAME_RAJ { get; set; }
        public int T_STI { get; set; }
        public string Edrpou { get; set; }
        public string Address { get; set; }
    }
}
