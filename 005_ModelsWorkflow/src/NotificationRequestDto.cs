using System;

namespace Models.Workflow
{
    /// <summary>
    /// A signature waiting on its signer, with the date the request last moved.
    /// </summary>
    public class NotificationRequestDto
    {
        public int RequestTypeId { get; set; }
        public long RequestId { get; set; }
        public long SignatureId { get; set; }
        public int UserId { get; set; }
        public DateTime? LastSignatureDate { get; set; }
    }
}
