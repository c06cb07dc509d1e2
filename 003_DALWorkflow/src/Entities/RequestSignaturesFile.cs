using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A file attached to one signature of a request, named by the request and its type.
    /// </summary>
    [Table("WF_RequestSignaturesFiles")]
    public class RequestSignaturesFile
    {
        [Key]
        public int SignaturesFileCode { get; set; }
        public long? SignatureId { get; set; }
        public int? RequestTypeCode { get; set; }
        public long? RequestId { get; set; }
        public string FileName { get; set; }
    }
}
