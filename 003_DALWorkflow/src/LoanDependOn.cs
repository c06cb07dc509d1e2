namespace DAL.Workflow
{
    public enum LoanDependOn
    {
        // Code 1 sums the salary items listed on the loan type.
        FromEmployeeSalary = 2,
        FromEmployeeStandardNet = 3
    }
}
