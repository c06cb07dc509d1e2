using DAL.Workflow.Entities;
using DAL.Workflow.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Moves a request's signature chain on after one signer's decision. Turn 0 is the pending
    /// turn, 1 a taken signature and 2 a signature whose turn has not come; Approved 1 approves,
    /// 2 refuses and 3 sends the request back to the previous signer.
    /// </summary>
    public static class SignatureChain
    {
        /// <summary>
        /// Returns the user code of the next signer now pending, or 0 when the chain has ended or
        /// waits on other signers of the same step. setDepartmentApproval receives the request's
        /// final decision when the chain ends.
        /// </summary>
        public static int MoveOn<TSig>(IList<TSig> signatures, TSig current, byte approved, string comment,
            Func<TSig, int> stepOf, Func<TSig, int> userOf, Func<TSig, int> turnOf,
            Action<TSig, byte> setTurn, Action<TSig, byte> setApproved, Action<TSig, string> setInverseComment,
            Action<byte> setDepartmentApproval)
        {
            var others = signatures.Where(s => !ReferenceEquals(s, current)).ToList();
            switch (approved)
            {
                case (byte)Approved.Approved:
                    if (others.Any(s => turnOf(s) == (int)SignatoryTurn.Current))
                        return 0;
                    var nextStep = others.Where(s => turnOf(s) == (int)SignatoryTurn.Waiting && stepOf(s) >= stepOf(current)).OrderBy(stepOf).ToList();
                    if (!nextStep.Any())
                    {
                        setDepartmentApproval((byte)departmentApproval.Approved);
                        return 0;
                    }
                    var step = stepOf(nextStep[0]);
                    foreach (var s in nextStep.Where(s => stepOf(s) == step))
                        setTurn(s, (byte)SignatoryTurn.Current);
                    return userOf(nextStep[0]);
                case (byte)Approved.Refused:
                    setDepartmentApproval((byte)departmentApproval.Refused);
                    return 0;
                case (byte)Approved.Inverse:
                    var previous = others.Where(s => turnOf(s) == (int)SignatoryTurn.Done && stepOf(s) <= stepOf(current)).OrderByDescending(stepOf).FirstOrDefault();
                    if (previous == null)
                        return 0;
                    setTurn(previous, (byte)SignatoryTurn.Current);
                    setApproved(previous, (byte)Approved.Pending);
                    setInverseComment(previous, comment);
                    setTurn(current, (byte)SignatoryTurn.Waiting);
                    setApproved(current, (byte)Approved.Pending);
                    return userOf(previous);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Stores the signer's decision (entity) on its stored signature and moves the chain on by
        /// MoveOn for approved: returns the signature whose turn it now is, null when none.
        /// </summary>
        public static TSignature MoveOn<TSignature>(List<TSignature> signatures, TSignature stored, TSignature entity, int approved,
            Action<byte> setDepartmentApproval) where TSignature : class, ISignatureStep
        {
            stored.Approved = entity.Approved;
            stored.Turn = entity.Turn;
            stored.SignatureDate = entity.SignatureDate;
            stored.SignatureTime = entity.SignatureTime;
            stored.SignatureDateHijri = entity.SignatureDateHijri;
            stored.SignatureComment = entity.SignatureComment;

            int nextUser = MoveOn(signatures, stored, (byte)approved, stored.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn,
                (s, t) => s.Turn = t, (s, a) => s.Approved = a, (s, c) => s.SignatureCommentInverse = c,
                setDepartmentApproval);
            return nextUser == 0 ? null : signatures.First(s => s.UserCode == nextUser && s.Turn == (byte)SignatoryTurn.Current);
        }
    }
}
