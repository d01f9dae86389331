// Stand-in for a PELT gauge (a device): serves a folder laid out as the gauge's storage over FTP,
// with passive data connections, the anonymous login and the privileged firmware-upload login.
// The FTP work is done by FubarDev.FtpServer.
using System;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FubarDev.FtpServer;
using FubarDev.FtpServer.AccountManagement;
using FubarDev.FtpServer.AccountManagement.Anonymous;
using FubarDev.FtpServer.FileSystem;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace PeltGauge
{
    /// <summary>
    /// A running gauge stand-in. Start serves rootFolder on 127.0.0.1:port; Dispose stops it.
    /// </summary>
    public sealed class PeltGaugeServer : IDisposable
    {
        /// <summary>The gauge's FTP port, as PeltFtpHelper.GetConnection connects to it.</summary>
        public const int DefaultPort = 8021;

        /// <summary>The privileged account that PeltFtpHelper.GetConnection uses for firmware upload.</summary>
        public const string PrivilegedUser = "<privileged-user>";

        public const string PrivilegedPassword = "<privileged-password>";

        /// <summary>Top folder that only the privileged account sees; firmware is uploaded into it.</summary>
        public const string UpgradeFolder = "Upgrade";

        private readonly ServiceProvider services;
        private readonly IFtpServerHost host;

        private PeltGaugeServer(string rootFolder, int port)
        {
            RootFolder = rootFolder;
            Port = port;
            var collection = new ServiceCollection();
            collection.AddSingleton(typeof(ILogger<>), typeof(NullLogger<>));
            collection.AddFtpServer(builder => builder.EnableAnonymousAuthentication());
            // The code logs in anonymously with the password "anonymous", not a mail address.
            collection.AddSingleton<IAnonymousPasswordValidator, NoValidation>();
            collection.AddSingleton<IMembershipProvider, PrivilegedMembershipProvider>();
            collection.AddSingleton<IFileSystemClassFactory>(new GaugeFileSystemFactory(rootFolder));
            collection.Configure<FtpServerOptions>(options =>
            {
                options.ServerAddress = "127.0.0.1";
                options.Port = port;
            });
            services = collection.BuildServiceProvider();
            host = services.GetRequiredService<IFtpServerHost>();
        }

        public string RootFolder { get; }

        public int Port { get; }

        /// <summary>
        /// Lays down the gauge's storage in an empty or missing rootFolder, then serves it and returns
        /// once the server listens.
        /// </summary>
        public static PeltGaugeServer Start(string rootFolder, int port = DefaultPort)
        {
            rootFolder = Path.GetFullPath(rootFolder);
            Seed(rootFolder);
            var server = new PeltGaugeServer(rootFolder, port);
            var listening = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            server.services.GetRequiredService<IFtpServer>().ListenerStarted += (s, e) => listening.TrySetResult(true);
            server.host.StartAsync(CancellationToken.None).GetAwaiter().GetResult();
            if (!listening.Task.Wait(TimeSpan.FromSeconds(10)))
            {
                server.Dispose();
                throw new InvalidOperationException($"The gauge stand-in could not listen on 127.0.0.1:{port}.");
            }

            return server;
        }

        public void Dispose()
        {
            host.StopAsync(CancellationToken.None).GetAwaiter().GetResult();
            services.Dispose();
        }

        /// <summary>
        /// The folders the gauge's storage holds, the bootscreen file PeltFtpHelper.GetPeltInstrumentInfo
        /// reads, the settings dump NativePeltInstrument.GetDateTime reads and the calibration records
        /// SetStandard and DeleteStandard read; everything else is written by the project's own code.
        /// </summary>
        private static void Seed(string rootFolder)
        {
            if (Directory.Exists(rootFolder) && Directory.EnumerateFileSystemEntries(rootFolder).Any())
            {
                return;
            }

            var pelt = Path.Combine(rootFolder, "Storage Card", "PELT");
            foreach (var folder in new[] { "settings", "cal", "jobs", "panels" })
            {
                Directory.CreateDirectory(Path.Combine(pelt, folder));
            }

            Directory.CreateDirectory(Path.Combine(rootFolder, UpgradeFolder));
            File.WriteAllText(Path.Combine(pelt, "settings", "bootscreen"), "MODEL:uPts5+\r\nSW:1.0.0\r\nSERIAL:999999\r\n", new UTF8Encoding(false));
            // The gauge's own settings dump; its clock (the file times it reports) runs on UTC, so its time zone is UTC+0.
            File.WriteAllText(Path.Combine(pelt, "settings", "GaugeSettings.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ArrayOfGaugeSettings>\r\n  <GaugeSettings>\r\n    <Name>Timezone</Name>\r\n    <Value>UTC00:00</Value>\r\n  </GaugeSettings>\r\n</ArrayOfGaugeSettings>\r\n",
                new UTF8Encoding(false));
            // No calibration records yet: an entry count of 0 in the layout Lorvenex.Instruments.Pelt's Ca2Parser reads.
            File.WriteAllBytes(Path.Combine(pelt, "settings", "CalRecords.blob"), BitConverter.GetBytes(0));
        }

        /// <summary>Lets in the privileged account; the anonymous login is FubarDev's own provider.</summary>
        private sealed class PrivilegedMembershipProvider : IMembershipProvider
        {
            public Task<MemberValidationResult> ValidateUserAsync(string username, string password)
            {
                if (username != PrivilegedUser || password != PrivilegedPassword)
                {
                    return Task.FromResult(new MemberValidationResult(MemberValidationStatus.InvalidLogin));
                }

                var identity = new ClaimsIdentity(new[] { new Claim(ClaimsIdentity.DefaultNameClaimType, username) }, "gauge");
                return Task.FromResult(new MemberValidationResult(MemberValidationStatus.AuthenticatedUser, new ClaimsPrincipal(identity)));
            }
        }

        /// <summary>One file system per login, over the same folder; only the privileged one sees Upgrade.</summary>
        private sealed class GaugeFileSystemFactory : IFileSystemClassFactory
        {
            private readonly string rootFolder;

            public GaugeFileSystemFactory(string rootFolder)
            {
                this.rootFolder = rootFolder;
            }

            public Task<IUnixFileSystem> Create(IAccountInformation accountInformation)
            {
                var privileged = accountInformation.MembershipProvider is PrivilegedMembershipProvider;
                return Task.FromResult<IUnixFileSystem>(new GaugeFileSystem(rootFolder, privileged));
            }
        }
    }
}
