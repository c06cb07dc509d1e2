namespace DAL.Workflow
{
    /// <summary>
    /// Mail context of a service call: whether mails are sent, and whether the caller signed in
    /// with the general password.
    /// </summary>
    public class SendMailData
    {
        public bool IsSendMail { get; set; }
        public bool IsGeneralPassword { get; set; }
    }
}
