namespace DAL.Workflow
{
    /// <summary>
    /// TemplateStatus of a mobile notice or mail of a master request.
    /// </summary>
    public enum mobileNotificationTypes : byte
    {
        None = 0,
        RequestSignature = 1,
        ApprovedRequest = 2,
        RefusedRequest = 3,
        CancelRequest = 4,
        ApprovedRequestAfterTrack = 5,
        RefusedRequestAfterTrack = 6
    }
}
