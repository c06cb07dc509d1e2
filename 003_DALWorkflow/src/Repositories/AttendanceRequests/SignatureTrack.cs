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
    }
}
