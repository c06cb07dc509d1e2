namespace DAL.Workflow.General
{
    /// <summary>
    /// Codes of the user types (table UserType) that signatures and mails are routed by.
    /// Type 15 resolves through the user id rather than an employee code.
    /// </summary>
    public enum UserType
    {
        Employee = 1,
        Manager = 2,
        Management = 3,
        FirstSignatoryAuthority = 4,
        SecondSignatoryAuthority = 5,
        AfterTakenAction = 6,
        FingerPrintDataEntry = 9,
        CurrentUser = 15
    }
}
