/*
 * A request type's names, notification settings and terms-and-conditions files. Each file is kept
 * as a name and a byte array per suffix.
 */
namespace Models.Workflow
{
    public class WfRequestTypeDto
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string NotifSignCountAction { get; set; }
        public string NotifSignCountController { get; set; }
        public string NotifSignCountArea { get; set; }
        public bool IsMasterRequest { get; set; }
        public string TermsAndConditionsFileNameAr { get; set; }
        public string TermsAndConditionsFileNameEn { get; set; }
        /// <summary>
        /// Null when no file is set; otherwise the whole file content is held in memory with the
        /// object.
        /// </summary>
        public byte[] TermsAndConditionsFileAr { get; set; }
        public byte[] TermsAndConditionsFileEn { get; set; }
    }
}
