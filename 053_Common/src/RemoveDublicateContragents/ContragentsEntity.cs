/*
 * Plain data holder for one contragent row with no logic of its own; the four dates are nullable,
 * so a row without a date can be represented.
 */
using System;

namespace ExecutableUpdates
{
    /// <summary>A row of [Contragents] as the merge of duplicates reads it.</summary>
    public class ContragentsEntity
    {
        public long Id { get; set; }
        public string UsedProgram { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string IdentificationTaxNumber { get; set; }
        public string CertificateNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string MailAddress { get; set; }
        public string MainOfficeName { get; set; }
        public string BranchNumber { get; set; }
        public string DirectorName { get; set; }
        public string AggrementNumber { get; set; }
        public bool IsBranch { get; set; }
        public DateTime? AggrementDate { get; set; }
        public DateTime? PdvStartDate { get; set; }
        public DateTime? PdvEndDate { get; set; }
        public DateTime? PdvCheckDate { get; set; }
    }
}
