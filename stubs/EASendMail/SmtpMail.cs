// Stand-in for EASendMail.SmtpMail of the commercial EASendMail component (not served by any registry): the message to send, carrying its licence code.
using System.Collections.Generic;

namespace EASendMail
{
    public class SmtpMail
    {
        public SmtpMail(string licenseCode)
        {
            LicenseCode = licenseCode;
        }

        public string LicenseCode { get; }
        public string From { get; set; }
        public List<string> To { get; } = new List<string>();
        public List<string> Cc { get; } = new List<string>();
        public List<string> Bcc { get; } = new List<string>();
        public string Subject { get; set; }
        public string HtmlBody { get; private set; }
        public string BaseDirectory { get; private set; }
        public ImportHtmlBodyOptions ImportOptions { get; private set; }
        public Dictionary<string, byte[]> Attachments { get; } = new Dictionary<string, byte[]>();

        public void AddAttachment(string fileName, byte[] content)
        {
            Attachments[fileName] = content;
        }

        public void ImportHtml(string html, string basePath, ImportHtmlBodyOptions options)
        {
            HtmlBody = html;
            BaseDirectory = basePath;
            // ImportHtml here only stores the HTML, base path and options, unlike EASendMail,
            // which parses the HTML and, as the options ask, embeds the files it links from the
            // base path.
            ImportOptions = options;
        }
    }
}
