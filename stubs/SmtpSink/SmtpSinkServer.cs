// Stand-in for the SMTP server the program mails through: accepts mail on 127.0.0.1 (STARTTLS
// with a self-signed certificate, any login) and writes each message, as received, to a folder.
// The certificate it serves is written to that folder as certificate.pem, for a client to trust.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SmtpSink
{
    public sealed class SmtpSinkServer : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly X509Certificate2 _certificate = CreateCertificate();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();

        public SmtpSinkServer(string folder, int port = 0)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
            File.WriteAllText(CertificateFile, _certificate.ExportCertificatePem());
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _ = Task.Run(AcceptLoop);
        }

        public string Folder { get; }
        public int Port { get; }
        public string CertificateFile => Path.Combine(Folder, "certificate.pem");

        public void Dispose()
        {
            _stop.Cancel();
            _listener.Stop();
        }

        private async Task AcceptLoop()
        {
            while (!_stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await _listener.AcceptTcpClientAsync(_stop.Token); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            {
                Stream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                bool secure = false;
                string from = null;
                var to = new List<string>();
                await writer.WriteLineAsync("220 localhost SMTP sink ready");
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    switch (verb)
                    {
                        case "EHLO":
                            await writer.WriteLineAsync("250-localhost");
                            if (!secure)
                                await writer.WriteLineAsync("250-STARTTLS");
                            await writer.WriteLineAsync("250-AUTH LOGIN PLAIN");
                            await writer.WriteLineAsync("250 8BITMIME");
                            break;
                        case "HELO":
                        case "NOOP":
                            await writer.WriteLineAsync("250 OK");
                            break;
                        case "STARTTLS":
                            await writer.WriteLineAsync("220 Ready to start TLS");
                            var ssl = new SslStream(stream, false);
                            await ssl.AuthenticateAsServerAsync(_certificate);
                            stream = ssl;
                            reader = new StreamReader(stream, Encoding.ASCII);
                            writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                            secure = true;
                            break;
                        // Any AUTH is answered with 235 after at most two read lines, whatever the
                        // mechanism or credentials; a standard SMTP server answers 504 to a
                        // mechanism it does not offer and 535 to bad credentials.
                        case "AUTH":
                            var parts = line.Split(' ');
                            if (parts.Length > 1 && parts[1].ToUpperInvariant() == "LOGIN")
                            {
                                if (parts.Length == 2)
                                {
                                    await writer.WriteLineAsync("334 VXNlcm5hbWU6");
                                    await reader.ReadLineAsync();
                                }
                                await writer.WriteLineAsync("334 UGFzc3dvcmQ6");
                                await reader.ReadLineAsync();
                            }
                            else if (parts.Length == 2)
                            {
                                await writer.WriteLineAsync("334 ");
                                await reader.ReadLineAsync();
                            }
                            await writer.WriteLineAsync("235 Authentication succeeded");
                            break;
                        case "MAIL":
                            from = line.Substring(line.IndexOf(':') + 1).Trim();
                            to.Clear();
                            await writer.WriteLineAsync("250 OK");
                            break;
                        // RCPT is taken even before any MAIL, and DATA below is taken even with no
                        // recipients, whereas RFC 5321 has a server refuse commands out of order
                        // with 503.
                        case "RCPT":
                            to.Add(line.Substring(line.IndexOf(':') + 1).Trim());
                            await writer.WriteLineAsync("250 OK");
                            break;
                        case "DATA":
                            await writer.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                            var message = new StringBuilder();
                            // Each saved file starts with X-Sink-From and X-Sink-To lines built
                            // from the envelope, so the file is not the message exactly as
                            // received; the tests read the recipients from X-Sink-To.
                            message.Append("X-Sink-From: ").Append(from).Append("\r\n");
                            message.Append("X-Sink-To: ").Append(string.Join(", ", to)).Append("\r\n");
                            string dataLine;
                            while ((dataLine = await reader.ReadLineAsync()) != null && dataLine != ".")
                                message.Append(dataLine.StartsWith("..") ? dataLine.Substring(1) : dataLine).Append("\r\n");
                            // The message is only written to disk, never relayed to its recipients
                            // as a real SMTP server would do.
                            string file = Path.Combine(Folder, $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.eml");
                            await File.WriteAllTextAsync(file, message.ToString());
                            await writer.WriteLineAsync("250 OK: queued");
                            break;
                        case "RSET":
                            from = null;
                            to.Clear();
                            await writer.WriteLineAsync("250 OK");
                            break;
                        case "QUIT":
                            await writer.WriteLineAsync("221 Bye");
                            return;
                        default:
                            await writer.WriteLineAsync("502 Command not implemented");
                            break;
                    }
                }
            }
        }

        private static X509Certificate2 CreateCertificate()
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
        }
    }
}
