using System;

namespace Models.Workflow.General
{
    /// <summary>
    /// The decision written onto one or more request signatures (for example by auto-approval).
    /// </summary>
    public class RequestSignature
    {
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public string SignatureComment { get; set; }
    }
}
