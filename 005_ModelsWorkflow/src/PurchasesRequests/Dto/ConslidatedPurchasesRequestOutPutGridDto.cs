using System;

namespace Models.Workflow.PurchasesRequests.Dto
{
    /// <summary>
    /// A row of the consolidated purchases request search grid.
    /// </summary>
    public class ConslidatedPurchasesRequestOutPutGridDto
    {
        public int MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public string Subject { get; set; }
        public bool HasPurchasesOrder { get; set; }
    }
}
