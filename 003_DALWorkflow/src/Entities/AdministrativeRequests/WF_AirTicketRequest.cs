using System;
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
        [ForeignKey("EmployeeCode")]
        public virtual Employee EmployeeCodeNavigation { get; set; }
    }
}
