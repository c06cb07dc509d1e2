namespace DAL.Workflow.Helper
{
    /// <summary>
    /// Constant keys the code reads settings by.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// Keys of ConfigParameters, read by name.
        /// </summary>
        public enum CommonConfigParametersKeys
        {
            WFPermissionMissionNo,
            AlternateReceiveEmail
        }
    }
}
