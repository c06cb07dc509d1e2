/*
 * Health-certificate details tied back to a master request. Each date is kept both as a nullable
 * DateTime and as Hijri text.
 */
namespace Models.Workflow
{
    /// <summary>
    /// The details of a health certificate request.
    /// </summary>
    public class WfHealthCertificateRequestOutPutDto
    {
        /// <summary>
        /// If WfMasterRequestDto.HealthCertificateRequestNavigations is also filled for the same
        /// pair, the object graph has a cycle.
        /// </summary>
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int MasterRequestCode { get; set; }
        public int HealthCertificateTypeCode { get; set; }
        public string CardNumber { get; set; }
        public string IssuePlace { get; set; }
        public System.DateTime? IssueDate { get; set; }
        public System.DateTime? ExpireDate { get; set; }
        public System.DateTime? EndTrainingDate { get; set; }
        public string IssueDateHijri { get; set; }
        public string ExpireDateHijri { get; set; }
        public string EndTrainingDateHijri { get; set; }
    }
}
