/*
 * Maps WF_ResignationRequest, an employee's resignation with its date, reason, comment and the
 * salary advance, air ticket and visa needs. The request runs through a department track and may
 * carry a separate disclaimer track. It keeps both department and HR status bytes, each with its
 * own status navigation, and holds its signing steps in ResignationRequestSignatures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_ResignationRequest")]
    public class ResignationRequest
    {
        [Key]
        public int ResignationRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime ResignationDate { get; set; }
        public DateTime? PostingDate { get; set; }
        public int? ResignationReasonCode { get; set; }
        public string Comment { get; set; }
        public byte MainType { get; set; }
        public int TrackCode { get; set; }
        /// <summary>
        /// DisclaimerTrackCode is a bare nullable column with no navigation.
        /// </summary>
        public int? DisclaimerTrackCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte? HRApproval { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public bool AirTicketRequired { get; set; }
        public bool VisaRequired { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        [ForeignKey("EmployeeCode")]
        public virtual Employee EmployeesCodeNavigation { get; set; }
        [ForeignKey("ResignationReasonCode")]
        public virtual BasicData.ResignationReason ResignationReasonCodeNavigation { get; set; }
        [ForeignKey("TrackCode")]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        /// <summary>
        /// Two navigations lead to WfRequestStatus, each through its own foreign key, so they form
        /// separate relationships. The HR link is optional because HRApproval is nullable.
        /// </summary>
        [ForeignKey("DepartmentApproval")]
        public virtual WfRequestStatus DepartmentApprovalStatusNavigation { get; set; }
        [ForeignKey("HRApproval")]
        public virtual WfRequestStatus HRApprovalStatusNavigation { get; set; }
        /// <summary>
        /// The collection starts as an empty list, so steps can be added before the request is
        /// saved.
        /// </summary>
        public virtual ICollection<ResignationRequestSignature> ResignationRequestSignatures { get; set; } = new List<ResignationRequestSignature>();
    }
}
