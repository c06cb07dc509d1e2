using System;

namespace Models.Workflow
{
    /// <summary>
    /// An approver's change to a monthly effect request; fromSaveIndex marks a change sent from
    /// the request's own save screen.
    /// </summary>
    public class UpdateMonthlyEffectReqPropertyDto
    {
        public bool fromSaveIndex { get; set; }
        public string CostCenter { get; set; }
        public decimal? Amount { get; set; }
        public int? ClosingNumber { get; set; }
        public int PYEAR { get; set; }
        public int Period { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
    }
}
