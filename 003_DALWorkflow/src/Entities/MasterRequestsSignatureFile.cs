/*
 * Records one file name attached to a signature on a master request. It carries both the request
 * code and the signature code, with no navigation to either.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_MasterRequestsSignatureFiles")]
    public class MasterRequestsSignatureFile
    {
        [Key]
        public int MasterRequestsSignatureFileCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public string FileName { get; set; }
    }
}
