/*
 * Maps the News table. Only its key column is mapped here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("News")]
    public class News
    {
        [Key]
        public int NewsCode { get; set; }
    }
}
