/*
 * Flat row of a signer's promotion request list. It holds the request and signature codes, this
 * signer's approval byte and comment, the employee, creation and effect dates, promotion and
 * approval names, MainType, IsInverse and StepNumber.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.FinancialRequests.Dto
{
    public class PromotionRequestSignatureGridDto
    {
        public long PromotionRequestCode { get; set; }
        public long PromotionRequestSignatureCode { get; set; }
        /// <summary>
        /// A byte here, while the permission and fingerprint grid rows use int.
        /// </summary>
        public byte SignatureApprove { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime EffectDate { get; set; }
        public string PromotionName { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte MainType { get; set; }
        public bool IsInverse { get; set; }
        public int StepNumber { get; set; }
    }
}
