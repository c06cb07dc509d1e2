/*
 * Stores one FCM token for a security user and a branch. Nothing here limits a user to a single
 * token row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("MobileToken")]
    public class MobileToken
    {
        [Key]
        public int MobileTokenCode { get; set; }
        public int SecurityUserCode { get; set; }
        public string FcmToken { get; set; }
        public int BranchId { get; set; }
    }
}
