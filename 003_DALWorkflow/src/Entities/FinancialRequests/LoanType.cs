/*
 * Lookup row for a loan type, with names in two languages, its category, a split flag, an optional
 * band and the detail rows holding its rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_LoanType")]
    public class LoanType
    {
        /// <summary>
        /// The database does not generate this value, so the code must be supplied on insert, and
        /// two types given the same code collide on the key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int LoanTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int LoanCategoryCode { get; set; }
        public bool IsSplitLoan { get; set; }
        public int? LoanBandCode { get; set; }

        public virtual ICollection<LoanTypeDetials> LoanTypeDetialsNavigation { get; set; } = new List<LoanTypeDetials>();
    }
}
