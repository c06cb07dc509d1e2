namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// One entry of a pick list: the code callers act on and the names shown.
    /// </summary>
    public class LookupDto
    {
        public int LookupCode { get; set; }
        public string LookupName { get; set; }
        public string LookupNameAr { get; set; }
    }
}
