/*
 * Maps a client master request to WF_ClientMasterRequests: request type, track, section, creator,
 * an optional employee, dates and department approval. Signatures and files are child rows keyed
 * by MasterRequestCode, and both collections start as empty HashSets so children can be added
 * before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_ClientMasterRequests")]
    public class WfClientMasterRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int RequestTypeId { get; set; }
        public int TrackCode { get; set; }
        public string SectionCode { get; set; }
        public DateTime CreationDate { get; set; }
        public int? EmployeeCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? RequestDate { get; set; }
        /// <summary>
        /// DepartmentApproval is a nullable byte here, unlike the required byte on WfMasterRequest,
        /// so "no status" is a storable state.
        /// </summary>
        public byte? DepartmentApproval { get; set; }
        public bool IsCanceled { get; set; }
        /// <summary>
        /// BaseRequestCode refers to another request by code only; no navigation is declared.
        /// </summary>
        public int? BaseRequestCode { get; set; }
        [ForeignKey("MasterRequestCode")]
        public virtual ICollection<WfClientMasterRequestsSignature> WfClientMasterRequestsSignatures { get; set; } = new HashSet<WfClientMasterRequestsSignature>();
        [ForeignKey("MasterRequestCode")]
        public virtual ICollection<WfClientMasterRequestsFile> WfClientMasterRequestsFiles { get; set; } = new HashSet<WfClientMasterRequestsFile>();
    }
}
