using DAL.Workflow.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// Where a track goes after one of its signatures is decided.
    /// </summary>
    internal static class SignatureTrack
    {
        /// <summary>
        /// Stores the signer's decision (entity) on its signature in the track and moves the track on
        /// by the signature chain's rule (SignatureChain.MoveOn) for approved: returns the signature
        /// whose turn it now is, null when none; setDepartmentApproval receives the request's
        /// decision when the track ends.
        /// </summary>
        internal static TSignature MoveOn<TSignature>(List<TSignature> signatures, TSignature stored, TSignature entity, int approved,
            Action<byte> setDepartmentApproval) where TSignature : class, ISignatureStep
        {
            stored.Approved = entity.Approved;
            stored.Turn = entity.Turn;
            stored.SignatureDate = entity.SignatureDate;
            stored.SignatureTime = entity.SignatureTime;
            stored.SignatureDateHijri = entity.SignatureDateHijri;
            stored.SignatureComment = entity.SignatureComment;

            int nextUser = SignatureChain.MoveOn(signatures, stored, (byte)approved, stored.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn,
                (s, t) => s.Turn = t, (s, a) => s.Approved = a, (s, c) => s.SignatureCommentInverse = c,
                setDepartmentApproval);
            return nextUser == 0 ? null : signatures.First(s => s.UserCode == nextUser && s.Turn == (byte)SignatureTurn.YourTurn);
        }
    }
}
