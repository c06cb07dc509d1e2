/*
 * Identifies a request by main type, optional request code and request type.
 */
namespace DAL.Workflow.Models
{
    public class RequestsSignatureModel
    {
        public int MainType { get; set; }
        public long? RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
    }
}
