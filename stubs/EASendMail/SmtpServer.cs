// Stand-in for EASendMail.SmtpServer of the commercial EASendMail component (not served by any registry): the server to send through.
namespace EASendMail
{
    public class SmtpServer
    {
        public SmtpServer(string server)
        {
            Server = server;
        }

        public string Server { get; }
        public string User { get; set; }
        public string Password { get; set; }
        public int Port { get; set; } = 25;
        public SmtpConnectType ConnectType { get; set; }
    }
}
