namespace DAL.Workflow
{
    public enum LoanPercentFromSalaryType
    {
        // Any other code takes the percentage of one month's salary.
        BasedOnYearSalary = 2,
        BasedOnContractEndDate = 3
    }
}
