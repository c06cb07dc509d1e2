using System;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// One signer's step in a request's signature chain: whose turn it is and the decision taken.
    /// </summary>
    public interface ISignatureStep
    {
        int UserCode { get; }
        int StepNumber { get; }
        byte Turn { get; set; }
        byte Approved { get; set; }
        DateTime? SignatureDate { get; set; }
        string SignatureTime { get; set; }
        string SignatureDateHijri { get; set; }
        string SignatureComment { get; set; }
        string SignatureCommentInverse { get; set; }
    }
}
