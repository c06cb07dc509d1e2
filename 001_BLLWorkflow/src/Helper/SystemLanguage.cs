using DAL.Workflow;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The languages AppConfiguration.CurrentLanguage is compared with.
    /// </summary>
    public static class SystemLanguage
    {
        public const Languages Arabic = Languages.Arabic;
    }
}
