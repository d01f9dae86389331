/*
 * Opens FTP sessions to instruments and reads their identity. A connection uses port 8021 with
 * passive data connections and either anonymous or privileged credentials; any failure is logged
 * and turned into a null client. GetPeltInstrumentInfo then downloads a settings file over an open
 * connection and reads model, software revision and serial number from its colon-separated lines.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using Lorvenex.Logging;
using FluentFTP;
using FluentFTP.Logging;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Instruments.Pelt.DeviceService
{
    internal static class PeltFtpHelper
    {
        public static FtpClient GetConnection(NetworkInterface networkInterface, ILogger logger)
        {
            try
            {
                // Uses the interface's first DHCP server address; an interface without one throws
                // inside the try, which is logged and gives null.
                return GetConnection(new IPAddress(networkInterface.GetIPProperties().DhcpServerAddresses[0].GetAddressBytes()), logger);
            }
            catch (Exception e)
            {
                logger.LogCritical(e, "Unexpected exception on connect.");
            }

            return null;
        }

        /// <summary>
        /// Returns a connected client or null; FTP errors are logged as errors and any other
        /// exception as critical.
        /// </summary>
        public static FtpClient GetConnection(IPAddress ipAddress, ILogger logger, bool usePrivileged = false)
        {
            try
            {
                var ftpConfig = new FtpConfig
                {
                    DataConnectionType = FtpDataConnectionType.PASVUSE
                };

                const int ftpport = 8021;

                var ftpConnection = new FtpClient(ipAddress.ToString(), ftpport, ftpConfig,
                    new FtpLogAdapter(LoggerManager.CreateLogger<FtpClient>()));
                // usePrivileged switches from the anonymous login to a fixed privileged account.
                var username = usePrivileged ? "<privileged-user>" : "anonymous";
                var password = usePrivileged ? "<privileged-password>" : "anonymous";
                ftpConnection.Credentials = new NetworkCredential(username, password);
                // Connect runs before the client is returned, so callers get a session that has
                // already logged in.
                ftpConnection.Connect();
                return ftpConnection;
            }
            catch (FluentFTP.Exceptions.FtpException e)
            {
                logger.LogError(e, "FTP exception on connect.");
            }
            catch (Exception e)
            {
                logger.LogCritical(e, "Unexpected exception on connect.");
            }

            return null;
        }

        public static (string, string, string) GetPeltInstrumentInfo(FtpClient ftpConnection)
        {
            // The download below names the file without a path, so it depends on this working
            // directory.
            ftpConnection.SetWorkingDirectory("/Storage Card/PELT/settings");
            // Downloads the file from byte 0 into sourceBytes, which is then decoded as UTF-8 text
            // and read line by line.
            ftpConnection.DownloadBytes(out var sourceBytes, "bootscreen", 0);

            using var sourceBytesReader = new StringReader(Encoding.UTF8.GetString(sourceBytes));
            {
                var line = sourceBytesReader.ReadLine();
                string modelName = null;
                string softwareRevision = null;
                string serialNo = null;

                while (line != null)
                {
                    // Splitting on ':' and dropping empty entries means only lines with exactly
                    // two parts are used: "SERIAL:123" gives two fields, while "MODEL:" gives one
                    // and a value that contains another colon gives three, so both of those lines
                    // are ignored.
                    var fields = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length == 2)
                    {
                        // Keys are matched case-sensitively and unknown keys are ignored; if a key
                        // repeats, the last value wins, and a key that never appears stays null.
                        switch (fields[0])
                        {
                            case "MODEL":
                                modelName = fields[1];
                                break;

                            case "SW":
                                // Keeps only the text before the first space, so "SW:2.1 build"
                                // gives "2.1", while a value that starts with a space gives an
                                // empty string.
                                softwareRevision = fields[1].Split(new char[] { ' ' })[0];
                                break;

                            case "SERIAL":
                                serialNo = fields[1];
                                break;
                        }
                    }

                    line = sourceBytesReader.ReadLine();
                }

                // Returns (model, software revision, serial), the order DeviceService unpacks into
                // deviceName, firmwareVersion and serialNo.
                return (modelName, softwareRevision, serialNo);
            }
        }
    }
}
