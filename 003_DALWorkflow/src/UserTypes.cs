namespace DAL.Workflow
{
    /// <summary>
    /// UserTypeCode of a track step's user type; Requestor resolves to the given user himself.
    /// </summary>
    public enum UserTypes
    {
        Requestor = 15
    }
}
