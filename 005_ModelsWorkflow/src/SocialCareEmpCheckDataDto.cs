/*
 * Holds the values used to check an employee's social care eligibility and balance.
 */
namespace Models.Workflow
{
  public  class SocialCareEmpCheckDataDto
    {
        public double LevelDueValue { get; set; }
        public int MaxInstallmentsCount { get; set; }
        public double? TotalCost { get; set; }
        public double? RemainingBalance { get; set; }
    }
}
