/*
 * Stores one employment status change of a new employees request: the status, a comment, who acted
 * and when. It joins the request only through NewEmployeesRequestCode, with no navigation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// One change of the employment status of a new employees request.
    /// </summary>
    [Table("WF_NewEmployeesRequestEmploymentStatusHistory")]
    public class NewEmployeesRequestEmploymentStatusHistory
    {
        [Key]
        public long NewEmployeesRequestEmploymentStatusHistoryCode { get; set; }
        /// <summary>
        /// A long, matching the long key of NewEmployeesRequest.
        /// </summary>
        public long NewEmployeesRequestCode { get; set; }
        public int EmploymentStatusCode { get; set; }
        public string Comment { get; set; }
        public int ActionBy { get; set; }
        public DateTime ActionDate { get; set; }
    }
}
