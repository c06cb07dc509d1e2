namespace Models.Workflow.Enum
{
    public enum RequestStatusEnum
    {
        // 0 is a request still in its track (drafted, or being sent on to the next signer).
        Drafted = 0,
        OptionalTrack = 0,
        Sending = 0,
        Approved = 1,
        Refused = 2,
        Inverse = 3
    }
}
