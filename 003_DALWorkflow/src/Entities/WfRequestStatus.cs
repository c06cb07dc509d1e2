/*
 * A lookup of request statuses with Arabic and English names, keyed by the byte that the Approved
 * and approval fields of the workflow entities reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_RequestStatus")]
    public class WfRequestStatus
    {
        /// <summary>
        /// DatabaseGeneratedOption.None means the ids are supplied when rows are inserted rather
        /// than generated, so the referenced values stay fixed.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public byte RequestStatusId { get; set; }
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
    }
}
