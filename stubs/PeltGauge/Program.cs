// Stand-in for a PELT gauge (a device): serves a folder laid out as the gauge's storage over FTP on
// 127.0.0.1 until Ctrl+C or SIGTERM. Usage: PeltGauge [rootFolder] [port]
using System;
using System.IO;
using System.Threading;

namespace PeltGauge
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var rootFolder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "PeltGauge");
            var port = args.Length > 1 ? int.Parse(args[1]) : PeltGaugeServer.DefaultPort;
            var stopped = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stopped.Set();

            using var server = PeltGaugeServer.Start(rootFolder, port);
            Console.WriteLine($"PELT gauge stand-in serving {server.RootFolder} on 127.0.0.1:{server.Port}");
            stopped.Wait();
        }
    }
}
