// Stand-in SMTP server: `dotnet run --project stubs/SmtpSink -- [port] [folder]` (2525 and ./mail
// by default) accepts mail on 127.0.0.1 until stopped, writing each message to the folder.
using System;
using System.Threading;

namespace SmtpSink
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 2525;
            string folder = args.Length > 1 ? args[1] : "mail";
            using var server = new SmtpSinkServer(folder, port);
            Console.WriteLine($"SMTP sink listening on 127.0.0.1:{server.Port}, writing to {server.Folder}, serving the certificate {server.CertificateFile}");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.Wait();
        }
    }
}
