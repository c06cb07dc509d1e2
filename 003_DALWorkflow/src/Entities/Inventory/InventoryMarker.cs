namespace DAL.Workflow.Entities.Inventory
{
    /// <summary>
    /// Holds the DAL.Workflow.Entities.Inventory namespace that IUnitOfWork imports.
    /// </summary>
    internal static class InventoryMarker
    {
    }
}
