using System;

namespace Models.Workflow
{
    /// <summary>
    /// A signature of a master request shown for handing it over to another signer.
    /// </summary>
    public class ChangeRequestsSignaturesDto
    {
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
    }
}
