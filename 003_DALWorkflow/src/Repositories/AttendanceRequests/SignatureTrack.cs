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
        internal enum Outcome
        {
            /// <summary>The step targetStep signs next.</summary>
            Next,
            /// <summary>Inversed: the step targetStep signs again.</summary>
            Back,
            /// <summary>The last step approved: the request is approved.</summary>
            Approved,
            /// <summary>A step refused: the request is refused.</summary>
            Refused,
            /// <summary>Nothing moves (an inverse on the first step, or a pending decision).</summary>
            Stay
        }

        /// <summary>
        /// An approval passes the turn to the next higher step, or approves the request at the
        /// last step; a refusal refuses the request; an inverse returns the turn to the step
        /// before.
        /// </summary>
        internal static Outcome Decide(int approved, List<int> steps, int currentStep, out int targetStep)
        {
            targetStep = 0;
            switch (approved)
            {
                case (int)DAL.Workflow.Approved.Approved:
                    var next = steps.Where(p => p > currentStep).OrderBy(p => p).ToList();
                    if (next.Count == 0)
                        return Outcome.Approved;
                    targetStep = next[0];
                    return Outcome.Next;
                case (int)DAL.Workflow.Approved.Refused:
                    return Outcome.Refused;
                case (int)DAL.Workflow.Approved.Inverse:
                    var previous = steps.Where(p => p < currentStep).OrderByDescending(p => p).ToList();
                    if (previous.Count == 0)
                        return Outcome.Stay;
                    targetStep = previous[0];
                    return Outcome.Back;
                default:
                    return Outcome.Stay;
            }
        }

        /// <summary>
        /// Stores the signer's decision (entity) on its signature in the track, ordered by step, and
        /// moves the track on as Decide says for approved: returns the signature whose turn it now
        /// is, null when none; setDepartmentApproval receives the request's decision when the
        /// track ends.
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

            var decision = Decide(approved, signatures.Select(p => p.StepNumber).ToList(), stored.StepNumber, out int targetStep);
            if (decision == Outcome.Next || decision == Outcome.Back)
            {
                var target = signatures.First(p => p.StepNumber == targetStep);
                target.Turn = (byte)SignatureTurn.YourTurn;
                if (decision == Outcome.Back)
                {
                    target.Approved = (byte)DAL.Workflow.Approved.Pending;
                    target.SignatureCommentInverse = stored.SignatureComment;
                    stored.Turn = (byte)SignatureTurn.NotYourTurn;
                }
                return target;
            }
            if (decision == Outcome.Approved)
                setDepartmentApproval((byte)WorkflowEnums.WfDepartmentApprovalEnum.Accepted);
            else if (decision == Outcome.Refused)
                setDepartmentApproval((byte)WorkflowEnums.WfDepartmentApprovalEnum.Refused);
            return null;
        }
    }
}
