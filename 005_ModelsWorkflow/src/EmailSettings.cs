namespace Models.Workflow
{
    /// <summary>
    /// The SMTP account a mail is sent through. Port is the text form read from the email config
    /// parameters; PortNumber the number stored on the request type.
    /// </summary>
    public class EmailSettings
    {
        public string HostName { get; set; }
        public string FromAddress { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public int PortNumber { get; set; }
        public string Port { get; set; }
        public bool EnableSsl { get; set; }
    }
}
