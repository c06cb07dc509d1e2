namespace Models.Workflow.Resource
{
    /// <summary>
    /// Codes the workflow stores as plain numbers.
    /// </summary>
    public static class CoreEnums
    {
        /// <summary>
        /// Request types by their RequestTypeId in WF_RequestType (the same ids as DAL.Workflow.RequestType).
        /// </summary>
        public enum WorkflowRequests
        {
            Permission = 2,
            Overtime = 3,
            MissingFingerPrint = 4,
            NewEmployee = 5,
            CompansationForWork = 6,
            Resignation = 7,
            CasualTrip = 8,
            Loans = 9,
            Promotion = 10,
            CombinedVacationRequest = 11,
            DisclaimerOfSalary = 12,
            PenaltyRequest = 13,
            CandidateRequest = 14,
            AirTicket = 15,
            ChangeDayOff = 24
        }

        public static class ConfigEnums
        {
            /// <summary>
            /// ConfigCategoryCode of ConfigParameter.
            /// </summary>
            public enum ConfigCategories
            {
                EmailSettings = 3
            }
        }
    }
}
