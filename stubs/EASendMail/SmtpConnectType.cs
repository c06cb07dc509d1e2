// Stand-in for EASendMail.SmtpConnectType of the commercial EASendMail component (not served by any registry).
namespace EASendMail
{
    public enum SmtpConnectType
    {
        ConnectNormal = 0,
        ConnectSSLAuto = 1
    }
}
