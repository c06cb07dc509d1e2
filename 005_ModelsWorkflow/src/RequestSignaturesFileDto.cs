/*
 * Describes a file attached to a request signature, recording the request, the step number and the
 * signing user's name.
 */
namespace Models.Workflow
{
  public  class RequestSignaturesFileDto
    {
        public int? SignaturesFileCode { get; set; }
        public long? SignatureId { get; set; }
        public int? RequestTypeCode { get; set; }
        public string FileName { get; set; }
        public long? RequestId { get; set; }
        public int StepNumber { get; set; }
        public string SigUserName { get; set; }
    }
}
