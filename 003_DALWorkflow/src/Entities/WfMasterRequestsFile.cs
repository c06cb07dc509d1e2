/*
 * A file name attached to a master request by MasterRequestCode, with IsReportArchive flagging
 * report archive files. No navigation back to WfMasterRequest is declared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_MasterRequestsFiles")]
    public class WfMasterRequestsFile
    {
        [Key]
        public int MasterRequestFileCode { get; set; }
        public int MasterRequestCode { get; set; }
        public string FileName { get; set; }
        public bool IsReportArchive { get; set; }
    }
}
