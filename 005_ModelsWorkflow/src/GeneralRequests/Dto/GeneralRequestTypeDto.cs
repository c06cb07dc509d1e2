namespace Models.Workflow.GeneralRequests.Dto
{
    /// <summary>
    /// A general request type with its category.
    /// </summary>
    public class GeneralRequestTypeDto
    {
        public int GeneralRequestTypeCode { get; set; }
        public GeneralRequestTypeCategoryDto GeneralRequestTypeCategory { get; set; }
    }
}
