using System.Collections.Generic;

namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// What an employee may still ask for in a time sheet request this month: per monthly effect
    /// type of time sheet requests, the amount left under its monthly maximum (null when it has
    /// none).
    /// </summary>
    public class TimeSheetRequestRelatedDataForSaveDto
    {
        public Dictionary<int, decimal?> MonthlyEffectTypeRemaining { get; set; }
    }
}
