/*
 * Maps WF_AirTicketRequest, an employee's air ticket request with its track, department status
 * byte and creator, plus its signing steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_AirTicketRequest")]
    public class WF_AirTicketRequest
    {
        [Key]
        public int AirTicketRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// TrackCode and DepartmentApproval are plain columns here, with no navigation to a track
        /// or a status.
        /// </summary>
        public int TrackCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        [ForeignKey("EmployeeCode")]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        /// <summary>
        /// The collection starts as an empty list, so steps can be added before the request is
        /// saved.
        /// </summary>
        public virtual ICollection<WF_AirTicketRequestSignature> WF_AirTicketRequestSignatures { get; set; } = new List<WF_AirTicketRequestSignature>();
    }
}
