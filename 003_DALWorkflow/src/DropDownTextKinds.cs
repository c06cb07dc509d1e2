namespace DAL.Workflow
{
    /// <summary>
    /// How the text of a drop-down item is built.
    /// </summary>
    public enum DropDownTextKinds
    {
    }
}
