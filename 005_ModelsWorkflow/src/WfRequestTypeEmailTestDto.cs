/*
 * Sender mail-server settings plus one TestSendEmailTo address. The sender members match those on
 * the request-type grid DTOs.
 */
namespace Models.Workflow
{
    public class WfRequestTypeEmailTestDto
    {
        public string SenderHostName { get; set; }
        public string SenderFrom { get; set; }
        public string SenderPassword { get; set; }
        public string SenderUserName { get; set; }
        public string SenderName { get; set; }
        public int SenderPort { get; set; }
        public bool IsEnableSSL { get; set; }
        public string TestSendEmailTo { get; set; }
    }
}
