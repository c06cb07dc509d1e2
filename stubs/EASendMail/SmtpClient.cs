// Stand-in for EASendMail.SmtpClient of the commercial EASendMail component (not served by any registry).
// The component's licence check stays in force: no licence is held here, so every licence code is
// refused and SendMail throws as the unlicensed component does; nothing is sent.
using System;

namespace EASendMail
{
    public class SmtpClient
    {
        public void SendMail(SmtpServer server, SmtpMail mail)
        {
            if (server == null)
                throw new ArgumentNullException(nameof(server));
            if (mail == null)
                throw new ArgumentNullException(nameof(mail));

            throw new InvalidOperationException(
                $"EASendMail is not licensed: the licence code \"{mail.LicenseCode}\" is not valid.");
        }
    }
}
