namespace DAL.Workflow.Enums
{
    /// <summary>
    /// The routing code of a manager among the user types (see General.UserType).
    /// </summary>
    public enum UserType
    {
        Manager = General.UserType.Manager
    }
}
