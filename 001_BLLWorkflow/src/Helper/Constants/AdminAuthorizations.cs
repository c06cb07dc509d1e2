namespace BLL.Workflow.Helper.Constants
{
    /// <summary>
    /// Permission keys (menu codes) checked through WfCommonRepo.CheckAuthorization or written
    /// to the log of an automatic action.
    /// </summary>
    public enum AdminAuthorizations
    {
        EditMonthlyEffect = 701,
        EditTimeSheetDetail = 702,
        UpdateHealthCertificateRequest = 703,
        AutoAppoveRequestPermissionKey = 721
    }
}
