namespace DAL.Workflow
{
    /// <summary>
    /// Active state of a user or employee.
    /// </summary>
    public enum GeneralStatus : byte
    {
        NotActive = 0,
        Active = 1
    }
}
