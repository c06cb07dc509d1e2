/*
 * Holds display-only details of one overtime signature: the signer's names, position, image,
 * status, date and time, comment and email, with no ids or nested objects.
 */
using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class OverTimeSymphonyRequestSignatureDetailDto
    {
        public string UserName { get; set; }
        public int RequestStatusId { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
        public string EmployeeName { get; set; }
        public string ApprovalName { get; set; }
        /// <summary>
        /// Nullable, with the Hijri date and time as free text beside it.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureComment { get; set; }
        public string Email { get; set; }
    }
}
