/*
 * Plain settable data classes for code pairs and department records, with one derived code.
 */
using System.Data.OleDb;

namespace ExecutableUpdates
{
    public class RemoveItem
    {
        public int C_RAJ;
        public int C_REG;
    }

    public class DpiDepartment
    {
        public string C_STI
        {
            // Each number is zero-padded to two digits: C_REG 5 and C_RAJ 12 give "0512". Values
            // above 99 make a longer string.
            get { return string.Format("{0:00}{1:00}", C_REG, C_RAJ); }
        }

        public string NAME_STI { get; set; }

        public int C_REG { get; set; }

        public int C_RAJ { get; set; }

        public string NAME_RAJ { get; set; }

        public int T_STI { get; set; }

        public string Edrpou { get; set; }

        public string Address { get; set; }
    }
}
