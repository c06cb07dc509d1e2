/*
 * Maps one signer's entry on a new-employees request to WF_NewEmployeesRequestSignatures. It links
 * the request, the signing SecurityUser and a WfRequestStatus through three foreign keys. Each row
 * holds a step and turn, an approval byte, a nullable DateTime date, and separate text fields for
 * the time and a second date form.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    [Table("WF_NewEmployeesRequestSignatures")]
    public class NewEmployeesRequestSignature
    {
        /// <summary>
        /// The key is a long, unlike the int keys of the other signature tables, and
        /// NewEmployeesRequestCode is long to match the request it references.
        /// </summary>
        [Key]
        public long NewEmployeesRequestSignatureCode { get; set; }
        public long NewEmployeesRequestCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        [ForeignKey("NewEmployeesRequestCode")]
        public virtual NewEmployeesRequest NewEmployeesRequestCodeNavigation { get; set; }
        [ForeignKey("SecurityUserCode")]
        public virtual SecurityUser SecurityUserCodeNavigations { get; set; }
        /// <summary>
        /// Approved is a byte because it references WfRequestStatus.RequestStatusId, which is also
        /// a byte; the two types must match for the key to map.
        /// </summary>
        [ForeignKey("Approved")]
        public virtual WfRequestStatus RequestStatusCodeNavigations { get; set; }
    }
}
