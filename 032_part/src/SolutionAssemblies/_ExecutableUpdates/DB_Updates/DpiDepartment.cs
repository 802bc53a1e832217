/*
 * One department record that UpdateData inserts or writes over in the user database.
 */
namespace ExecutableUpdates
{
    public class DpiDepartment
    {
        /// <summary>
        /// Two-digit zero-padded C_REG followed by C_RAJ: for example, 3 and 16 give "0316".
        /// </summary>
        public string C_STI => $"{C_REG:00}{C_RAJ:00}";

        public string NAME_STI { get; set; }

        public int C_REG { get; set; }

        public int C_RAJ { get; set; }

        public string NAME_RAJ { get; set; }

        public int T_STI { get; set; }

        public string Edrpou { get; set; }

        public string Address { get; set; }
    }
}
