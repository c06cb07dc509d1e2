namespace Models.Workflow
{
    /// <summary>
    /// A category of general request types.
    /// </summary>
    public class GeneralRequestTypeCategoryDto
    {
        public int GeneralRequestTypeCategoryCode { get; set; }
    }
}
