namespace DAL.Workflow
{
    /// <summary>
    /// Request type ids the workflow compares with stored values.
    /// </summary>
    public static class WfCommenData
    {
        public const int RequestTypeMonthlyEffectRequest = (int)RequestType.MonthlyEffectRequest;
    }
}
