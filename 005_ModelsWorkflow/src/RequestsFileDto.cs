/*
 * Describes a request attachment with its file name and its content as a base64 string.
 */
namespace Models.Workflow
{
  public  class RequestsFileDto
    {
        public int? RequestFileCode { get; set; }
        public long? RequestId { get; set; }
        public string FileName { get; set; }
        public int RequestTypeCode { get; set; }
        public string Filebase64 { get; set; }
    }
}
