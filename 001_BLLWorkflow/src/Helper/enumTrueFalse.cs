namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Yes/no flags stored as numbers (for example RequestSignature.Approved).
    /// </summary>
    public enum enumTrueFalse : byte
    {
        False = 0,
        True = 1
    }
}
