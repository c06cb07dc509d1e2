namespace DAL.Workflow
{
    /// <summary>
    /// SQL Server column types used by the DbConfiguration classes.
    /// </summary>
    public static class PropertiesDataTypeSQL
    {
        public const string DataTypeDateTime = "datetime";
    }
}
