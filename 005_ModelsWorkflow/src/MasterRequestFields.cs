/*
 * Every value except RequestCode is a string, so dates and employee codes must be turned into text
 * before templates read them; names come in English and Arabic pairs for the signatory and the
 * receiver.
 */
namespace Models.Workflow
{
    /// <summary>
    /// Fields a master request's mail and mobile templates are parsed against.
    /// </summary>
    public class MasterRequestFields
    {
        public int RequestCode { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string RequestDate { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string SignatureLink { get; set; }
    }
}
