/*
 * Logs a sync exception message with the request type, request and employee it concerns, each
 * nullable so an error can be stored when any of them is unknown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("SyncLogException")]
    public class SyncLogException
    {
        [Key]
        public int SyncLogExceptionCode { get; set; }
        public int? RequestTypeId { get; set; }
        public long? RequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string ExceptionMessage { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
