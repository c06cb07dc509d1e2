namespace DAL.Workflow
{
    public enum LoanCategory
    {
        // Category 2 is the monthly loan (from the salary), 3 the annual loan.
        ByYears = 3
    }
}
