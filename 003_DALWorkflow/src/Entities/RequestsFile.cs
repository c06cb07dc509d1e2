/*
 * Stores a file name against a request, identified by a nullable RequestId plus RequestTypeCode
 * rather than a foreign key; IsReportArchive flags report archive files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_RequestsFiles")]
    public class RequestsFile
    {
        [Key]
        public int RequestFileCode { get; set; }
        public long? RequestId { get; set; }
        public int RequestTypeCode { get; set; }
        public string FileName { get; set; }
        public bool IsReportArchive { get; set; }
    }
}
