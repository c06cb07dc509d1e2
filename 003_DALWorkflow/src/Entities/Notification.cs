using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Notification")]
    public class Notification
    {
        [Key]
        public int NotificationCode { get; set; }
    }
}
