using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// Lets a user still file (or sign) requests of a closed month until the expiry date, for
    /// request dates from the accepted minimum date on.
    /// </summary>
    [Table("WF_RequestTypeClosingException")]
    public class RequestTypeClosingException
    {
        [Key]
        public int RequestTypeClosingExceptionCode { get; set; }
        public int RequestTypeId { get; set; }
        public int UserCode { get; set; }
        public DateTime ExceptionDate { get; set; }
        public DateTime ExceptionExpireDate { get; set; }
        public DateTime AcceptedDataMinimumDate { get; set; }
    }
}
