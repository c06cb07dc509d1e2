/*
 * Records an exception raised during sync, with optional links to the request type, request and
 * employee, plus the message and creation date.
 */
using System;

namespace DAL.Workflow.Models
{
    public class SyncLogExceptionModel
    {
        public int SyncLogExceptionCode { get; set; }
        public int? RequestTypeId { get; set; }
        public long? RequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string ExceptionMessage { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
