/*
 * Plain data holder pairing the integer C_REG and C_RAJ codes with an agreement's date, number,
 * name and URL.
 */
namespace ExecutableUpdates
{
    public class DpiDepartment
    {
        public int C_REG { get; set; }
        public int C_RAJ { get; set; }
        /// <summary>
        /// The date is stored as a string, so no format or parsing is enforced here.
        /// </summary>
        public string AgreementDate { get; set; }
        public string AgreementNumber { get; set; }
        public string AgreementName { get; set; }
        public string AgreementUrl { get; set; }
    }
}
