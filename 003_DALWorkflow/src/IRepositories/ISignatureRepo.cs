namespace DAL.Workflow.IRepositories
{
    /// <summary>
    /// Reading and signing one signature of a request's chain of TSignature.
    /// </summary>
    public interface ISignatureRepo<TSignature> where TSignature : class
    {
        TSignature GetSignatureById(long id);
        /// <summary>
        /// Stores the signer's decision on the signature and moves the request's chain on
        /// (SignatureChain); returns the user code of the next signer now pending, else 0.
        /// </summary>
        int SaveSignature(TSignature signature, out long signatureId);
    }
}
