namespace Models.Workflow
{
    /// <summary>
    /// The request data sent with a push notification (serialized as its extra data).
    /// </summary>
    public class FirebaseRequestDataDto
    {
        public long RequestId { get; set; }
        public long SignatureId { get; set; }
        public int StepNumber { get; set; }
        public byte RequestStatus { get; set; }
        public int RequestType { get; set; }
    }
}
