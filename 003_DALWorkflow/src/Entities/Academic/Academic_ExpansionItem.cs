/*
 * Entity whose only column is its integer key, ExpansionItemCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ExpansionItem
    {
        [Key]
        public int ExpansionItemCode { get; set; }
    }
}
