namespace Models.Workflow.GeneralRequests.Dto
{
    /// <summary>
    /// A category of general request types.
    /// </summary>
    public class GeneralRequestTypeCategoryDto
    {
        public int GeneralRequestTypeCategoryCode { get; set; }
    }
}
