namespace DAL.Workflow.EntityMapper
{
    /// <summary>
    /// Holds the DAL.Workflow.EntityMapper namespace that IAppConfiguration imports.
    /// </summary>
    internal static class EntityMapperMarker
    {
    }
}
