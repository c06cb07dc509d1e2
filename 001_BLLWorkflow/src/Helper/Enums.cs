namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Codes the resignation signatures and its disclaimer compare with.
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// A decision: 0 pending (no decision needed yet), 1 approved, 2 refused, 3 conditional
        /// approval.
        /// </summary>
        public enum Approvestatus
        {
            Pending = 0,
            NotNeeded = 0,
            Approved = 1,
            Refused = 2,
            ConditionalApproval = 3
        }

        /// <summary>
        /// MainType of a request: the request itself (0), as opposed to its cancellation.
        /// </summary>
        public enum MainType
        {
            After = 0
        }

        public enum RequestType
        {
            Resignation = 7,
            Disclaimer = 12
        }

        public enum StepNumber
        {
            Step1 = 1
        }

        public enum RequestStatus
        {
            Pending = 0
        }
    }
}
