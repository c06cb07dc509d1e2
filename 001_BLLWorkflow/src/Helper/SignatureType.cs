namespace BLL.Workflow.Helper
{
    /// <summary>
    /// How a signature entered the track; Direct shares the new request template.
    /// </summary>
    public enum SignatureType : byte
    {
        Direct = 3
    }
}
