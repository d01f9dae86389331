/*
 * Exposes a gauge's FTP file store as instrument operations. Test series are parsed from .wv3 job
 * files and enriched from two other sources: organizer data comes from the JSON panel index, and a
 * standard is matched by an MD5 hash of its layer names and velocities. Each standard is kept in
 * three places that SetStandard writes together and DeleteStandard removes together: an entry in
 * CalRecords.blob, an sc-NAME.sc file and an sc-NAME.sci JSON file. Organizers become
 * NAME_NAME.PNL panel files plus org_index.json. Apart from the logger and instrument info, no
 * state outlives a call, and the helper methods change the connection's working directory as they
 * go.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Xml;
using Lorvenex.Data;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.FilmThickness;
using Lorvenex.Data.Model.Organizers;
using Lorvenex.Instruments.Core.Wrapper;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.DeviceService;
using Lorvenex.Instruments.Pelt.Native.Parser;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Instruments.Pelt.Native
{
    /// <summary>
    /// Talks to one gauge over FTP. Every public operation opens its own connection and throws
    /// LORVENEXCommunicationException with ERR_CONNECT when none can be made. Series, standards,
    /// panels and settings live in fixed folders under "/Storage Card/PELT".
    /// </summary>
    internal class NativePeltInstrument
    {
        /// <summary>
        /// Shared by every method and handed to PeltFtpHelper.GetConnection, so connection problems
        /// are logged under this class's category.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Only stores the device description; no connection is made until a public operation runs.
        /// </summary>
        public NativePeltInstrument(DeviceService.DeviceService.PeltInstrumentInfo peltInstrumentInfo)
        {
            PeltInstrumentInfo = peltInstrumentInfo;
            logger = Logging.LoggerManager.CreateLogger<NativePeltInstrument>();
        }

        public IPAddress IpAddress => PeltInstrumentInfo.IpAddress;
        public string CatalogNo => PeltInstrumentInfo.CatalogNo;
        internal DeviceService.DeviceService.PeltInstrumentInfo PeltInstrumentInfo { get; }
        

        /// <summary>
        /// Copies the .sci metadata into a StandardInfo: Id becomes Guid, ChangeId becomes
        /// ChangeGuid, and the modified timestamp becomes Timestamp.
        /// </summary>
        private static StandardInfo ToStandardInfo(NativePeltStandardInfo info)
        {
            return new StandardInfo(info.Name)
            {
                Guid = info.Id,
                ChangeGuid = info.ChangeId,
                Timestamp = info.ModifiedTimeStamp,
            };
        }

        /// <summary>
        /// Reads sc-NAME.sc from the cal folder, using only the name from standardInfo, and returns
        /// null when the download fails. Callers that get null skip the standard or report it
        /// themselves.
        /// </summary>
        private static Standard GetStandard(StandardInfo standardInfo, FluentFTP.FtpClient connection)
        {
            connection.SetWorkingDirectory("/Storage Card/PELT/cal");
            // The file name has to match the one SetStandard uploads, "sc-" + name + ".sc".
            var success = connection.DownloadBytes(out var bytes, $"sc-{standardInfo.Name}.sc");
            if (!success)
            {
                return null;
            }

            // The file is UTF-16 little-endian text, the same Encoding.Unicode that SetStandard
            // uses to write it.
            return StandardOperations.StandardFromString(Encoding.Unicode.GetString(bytes));
        }

        /// <summary>
        /// Prefers the creation time and falls back to the modification time when Created is
        /// DateTime.MinValue. The offset is the converted timestamp minus the raw server timestamp,
        /// so Modified 10:00 with RawModified 08:00 gives +02:00.
        /// </summary>
        private static DateTimeOffset GetCreationDate(FluentFTP.FtpListItem ftpListItem)
        {
            // DateTimeOffset requires the offset to be a whole number of minutes within ±14 hours;
            // otherwise this constructor throws ArgumentException.
            return ftpListItem.Created == DateTime.MinValue
                ? new DateTimeOffset(ftpListItem.Modified, ftpListItem.Modified - ftpListItem.RawModified)
                : new DateTimeOffset(ftpListItem.Created, ftpListItem.Created - ftpListItem.RawCreated);
        }

        /// <summary>
        /// Mirror of GetCreationDate: uses the modification time and falls back to the creation
        /// time when Modified is DateTime.MinValue.
        /// </summary>
        private static DateTimeOffset GetModifiedDate(FluentFTP.FtpListItem ftpListItem)
        {
            return ftpListItem.Modified == DateTime.MinValue
                ? new DateTimeOffset(ftpListItem.Created, ftpListItem.Created - ftpListItem.RawCreated)
                : new DateTimeOffset(ftpListItem.Modified, ftpListItem.Modified - ftpListItem.RawModified);
        }


        /// <summary>
        /// Builds one MeasureSeriesInfo per .wv3 file in the jobs folder, sorted by LastModified
        /// ascending. Files whose parsed records are empty are left out.
        /// </summary>
        public IList<MeasureSeriesInfo> GetTestserieList()
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            var list = new List<MeasureSeriesInfo>();
            connection.SetWorkingDirectory("/Storage Card/PELT/jobs");
            OrganizerIndex organizerIndex = null;
            // Fetched once before the loop, over a second connection opened inside
            // GetPeltStandardInfos, and reused to match every file.
            var standardList = GetPeltStandardInfos();
            var stopwatch = new Stopwatch();
            // ToList materializes the listing before the loop sends further commands on the same
            // connection.
            foreach (var ftpListItem in connection.GetListing().Where(f => f.Name.EndsWith(".wv3")).ToList())
            {
                var objectInfo = connection.GetObjectInfo(ftpListItem.FullName, true);
                // The range drops the last four characters, so "Hood12.wv3" becomes the series
                // name "Hood12".
                var testseriesInfo = new MeasureSeriesInfo(ftpListItem.Name[..^4], GetCreationDate(objectInfo))
                {
                    LastModified = GetModifiedDate(objectInfo),
                };
                testseriesInfo.SetParameter(Job.JobParameterNames.Output, testseriesInfo.Name);
                stopwatch.Restart();
                // FullName is the listing's full path, so opening the file still works after
                // ReadOrganizerIndex has switched the working directory to the panels folder.
                using var testserieStream = connection.OpenRead(ftpListItem.FullName, FluentFTP.FtpDataType.Binary);
                var wv3 = new Wv3Parser().Parse(testserieStream, new DefaultIdEncoder());
                // Closed explicitly because the using scope only ends with the loop body, after
                // ReadOrganizerIndex may already have sent commands on this connection. The logged
                // time also includes the close.
                testserieStream.Close();
                stopwatch.Stop();
                logger.LogDebug("Parsed wv3 {file} in {elapsed} ms", ftpListItem.Name, stopwatch.ElapsedMilliseconds);
                if (!wv3.Records.Any())
                {
                    // Weird history/meta data present in all TestSeries
                    // Skip this
                    continue;
                }
                // Single throws InvalidOperationException when the records carry more than one
                // distinct HiddenId. A null HiddenId on every record yields null, which means no
                // organizer.
                var organizerId = wv3.Records.Select(r => r.HiddenId).Distinct().Single();
                if (organizerId != null)
                {
                    // Read lazily the first time a series refers to an organizer, then kept for
                    // the remaining files.
                    organizerIndex ??= ReadOrganizerIndex(connection);
                    var entry = organizerIndex.GetEntry(organizerId.Value);
                    if (entry != null)
                    {
                        // Parameter1 of the index entry is the button location and Parameter3 is
                        // the organization unit, the same pair that SetOrganizer wrote and that
                        // names the panel file.
                        testseriesInfo.SetParameter(Job.JobParameterNames.ButtonLocation, entry.Parameter1);
                        testseriesInfo.SetParameter(Job.JobParameterNames.OrganizationUnit, entry.Parameter3);
                        testseriesInfo.OrganizerInfo = new OrganizerInfo
                        {
                            DisplayName = entry.Parameter1,
                            FirstModelName = entry.Parameter1,
                            Id = entry.OrganizerId,
                            Timestamp = entry.Timestamp,
                        };
                    }
                    else
                    {
                        // An organizer id with no entry in the index gets the same fallback button
                        // location as a series without an organizer.
                        testseriesInfo.SetParameter(Job.JobParameterNames.ButtonLocation, "PELT-Testseries");
                    }
                }
                else
                {
                    testseriesInfo.SetParameter(Job.JobParameterNames.ButtonLocation, "PELT-Testseries");
                }

                // Only the first record's layers are hashed; GetLayerHash(Standard) must build the
                // same string for the matching standard.
                var hash = GetLayerHash(wv3.Records.First().Layers);
                // Standards whose .sci has no hash never match, and the first standard with equal
                // bytes wins when several share a hash.
                var peltStandard = standardList.FirstOrDefault(s => s.Md5LayerHash is not null && s.Md5LayerHash.SequenceEqual(hash));
                if (peltStandard is not null)
                {
                    testseriesInfo.StandardInfo = ToStandardInfo(peltStandard);
                    testseriesInfo.SetParameter(Job.JobParameterNames.Referenzgruppe, peltStandard.Name);
                }

                list.Add(testseriesInfo);
            }
            
            // OrderBy is stable, so series with equal LastModified keep their listing order.
            return list.OrderBy(r => r.LastModified).ToList();
        }

        /// <summary>
        /// Deletes the series file in the jobs folder; the name must be the one GetTestserieList
        /// produced, without extension.
        /// </summary>
        public void DeleteTestserie(MeasureSeriesInfo measureSeriesInfo)
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/jobs");
            connection.DeleteFile($"{measureSeriesInfo.Name}.wv3");
        }

        /// <summary>
        /// Uses one connection for the whole list and deletes the files in list order.
        /// </summary>
        public void DeleteTestseries(List<MeasureSeriesInfo> infos)
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/jobs");
            foreach (var measureSeriesInfo in infos)
            {
                connection.DeleteFile($"{measureSeriesInfo.Name}.wv3");
            }
        }

        /// <summary>
        /// Downloads and parses one series, rebuilds it with its matched standard, and stamps it
        /// with the file's creation date. Every path that does not return throws.
        /// </summary>
        public MeasureSeries GetTestserie(MeasureSeriesInfo testseriesInfo)
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/jobs");
            var testseriesFileName = $"{testseriesInfo.Name}.wv3";
            // A failed download is reported as RCI_ERR_NOT_FOUND rather than as a connection
            // error.
            var success = connection.DownloadBytes(out var testserieBytes, testseriesFileName);
            if (!success)
            {
                logger.LogError("Could not download {file}", testseriesFileName);
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_NOT_FOUND.Code);
            }

            using var ms = new MemoryStream(testserieBytes);
            var wv3 = new Wv3Parser().Parse(ms, new DefaultIdEncoder());
            // A file mixing organizer ids is rejected here with RCI_ERR_INTERNAL, before Single
            // below could throw.
            if (wv3.Records.Select(r => r.HiddenId).Distinct().Count() > 1)
            {
                logger.LogError("Multiple organizers in {file}", testseriesFileName);
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_INTERNAL.Code);
            }

            // With no records at all, Single throws InvalidOperationException, and so does First
            // further down.
            var organizerId = wv3.Records.Select(r => r.HiddenId).Distinct().Single();
            if (organizerId != null)
            {
                logger.LogInformation("No match for organizer id {id}", organizerId);
            }

            // Matching works as in GetTestserieList: the first record's layers are hashed and
            // compared with the hashes stored in the .sci files.
            var hash = GetLayerHash(wv3.Records.First().Layers);
            var peltStandard = GetPeltStandardInfos().FirstOrDefault(s => s.Md5LayerHash is not null && s.Md5LayerHash.SequenceEqual(hash));
            if (peltStandard is not null)
            {
                // The public GetStandard overload opens its own connection to fetch the .sc file,
                // and a null result falls through to the error log below.
                var standard = GetStandard(ToStandardInfo(peltStandard));
                if (standard != null)
                {
                    var measureSeries = PeltFromDeviceCommandConverter.ToMeasureSeries(testseriesInfo.Name, wv3, PeltInstrumentInfo, standard);
                    // Creation time of the file itself, read with the relative name while the
                    // working directory is still the jobs folder.
                    var objectInfo = connection.GetObjectInfo(testseriesFileName, true);
                    measureSeries.Timestamp = GetCreationDate(objectInfo);
                    return measureSeries;
                }

                logger.LogError("No match for standard with hash {hash}", hash);
            }
            else
            {
                logger.LogError("No native match for standard with hash {hash}", hash);
            }

            throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_INTERNAL.Code);
        }

        /// <summary>
        /// Builds the list only from the .sci files; the .sc contents are never downloaded here.
        /// </summary>
        public IList<StandardInfo> GetStandardList()
        {
            var list = new List<StandardInfo>();
            foreach (var info in GetPeltStandardInfos())
            {
                list.Add(ToStandardInfo(info));
            }
            return list;
        }

        /// <summary>
        /// Removes a standard by name from CalRecords.blob first, then deletes its .sc and .sci
        /// files if they exist. A missing blob aborts with RCI_ERR_NOT_FOUND before anything is
        /// changed.
        /// </summary>
        public void DeleteStandard(StandardInfo standardInfo)
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/Settings");
            // The whole blob is downloaded, edited in memory and uploaded again. An unknown name
            // removes nothing, and the blob is rewritten unchanged.
            var success = connection.DownloadBytes(out var calByteArray, @"CalRecords.blob");
            if (!success)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_NOT_FOUND.Code);
            }
            using var ms = new MemoryStream(calByteArray);
            var calRecords = new Ca2Parser().ParseCalRecords(ms).ToList();
            // Removes every record with that name, not only the first.
            calRecords.RemoveAll(r => r.Name == standardInfo.Name);

            // Serialize
            using var ms2 = new MemoryStream();
            new Ca2Parser().WriteCalRecords(calRecords, ms2);
            ms2.Position = 0;
            connection.UploadBytes(ms2.ToArray(), @"CalRecords.blob");

            // The file deletions come after the blob upload, so a failure here leaves the blob
            // updated while the files remain.
            connection.SetWorkingDirectory("/Storage Card/PELT/cal");

            if (connection.FileExists($"sc-{standardInfo.Name}.sc"))
            {
                connection.DeleteFile($"sc-{standardInfo.Name}.sc");
            }

            if (connection.FileExists($"sc-{standardInfo.Name}.sci"))
            {
                connection.DeleteFile($"sc-{standardInfo.Name}.sci");
            }
        }

        /// <summary>
        /// Standards whose .sc download fails are skipped, so the result can be shorter than the
        /// .sci listing.
        /// </summary>
        public IList<Standard> GetAllStandards()
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/cal");
            IList<Standard> list = new List<Standard>();
            // GetPeltStandardInfos opens its own connection and switches that connection's
            // directory, not this one's, so this one stays in the cal folder.
            foreach (var standardInfo in GetPeltStandardInfos())
            {
                // A StandardInfo carrying only the name is enough, because the private GetStandard
                // reads nothing but the name.
                var standard = GetStandard(new StandardInfo(standardInfo.Name), connection);
                if (standard != null)
                {
                    list.Add(standard);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds properties from the device description alone, without contacting the gauge.
        /// </summary>
        public InstrumentProperties GetInstrumentInfo()
        {
            // A non-numeric catalog number leaves catalogNumber at 0.
            _ = int.TryParse(CatalogNo, out var catalogNumber);
            // On a parse failure Version.TryParse sets firmwareVersion to null, which the ?? below
            // turns into version 0.0.
            _ = Version.TryParse(PeltInstrumentInfo.FirmwareVersion, out var firmwareVersion);
            return new InstrumentProperties(
                "",
                PeltInstrumentInfo.SerialNo,
                catalogNumber,
                new Version(),
                firmwareVersion ?? new Version(),
                "",
                (int)PeltInstrumentInfo.InstType,
                FamilyTypes.GetFamily((uint)PeltInstrumentInfo.InstType),
                null,
                "",
                null,
                new Version());
        }

        /// <summary>
        /// Removes every index entry for the organizer along with its panel file named
        /// Parameter1_Parameter3.PNL, then writes the index back. An entry ("Door", "") maps to
        /// "Door_.PNL".
        /// </summary>
        public void DeleteOrganizer(OrganizerInfo organizerInfo)
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/panels");
            var index = ReadOrganizerIndex(connection);
            // ToList takes a snapshot so that removing keys does not change the dictionary while
            // it is being enumerated.
            foreach (var entry in index.Entries.Where(r => r.Value.OrganizerId == organizerInfo.Id).ToList())
            {
                index.Entries.Remove(entry.Key);
                connection.DeleteFile($"{entry.Value.Parameter1}_{entry.Value.Parameter3}.PNL");
            }

            // The index is written even when nothing matched, which re-uploads it unchanged.
            WriteOrganizerIndex(connection, index);
        }

        /// <summary>
        /// Writes one panel file for each pair of an allowed Parameter1 value and a Parameter3
        /// value, and registers each pair in the index.
        /// </summary>
        public void SetOrganizer(Organizer organizer, List<string> parameter1List, List<Guid> standardList, string catalogNumber)
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            // ReadOrganizerIndex also leaves the working directory in the panels folder.
            var organizerIndex = ReadOrganizerIndex(connection);
            var organizerFascade = new OrganizerFascade(organizer);

            var tmpFilename = Path.GetTempFileName();
            // Only Parameter1 tag values contained in parameter1List are uploaded. Values
            // {"Door","Hood"} with a list holding "Door" produce files for "Door" only.
            foreach (var parameter1Value in organizerFascade.Parameter1.TagValues.Where(parameter1List.Contains))
            {
                // DefaultIfEmpty makes a missing Parameter3 produce one pass with an empty string,
                // giving a file such as "Door_.PNL".
                foreach (var parameter3Value in organizerFascade.Parameter3.TagValues.DefaultIfEmpty(string.Empty))
                {
                    // The number returned by Add is the index entry that the panel's check-zone
                    // ids are encoded with.
                    var i = organizerIndex.Add(organizer.Guid, parameter1Value, parameter3Value, organizer.Timestamp);
                    var targetFile = $"{parameter1Value}_{parameter3Value}.PNL";
                    var panelContent = GetPanelContent(organizerFascade, i, new DefaultIdEncoder());
                    // The temp file is overwritten for every panel and then uploaded to an
                    // absolute path under the panels folder.
                    File.WriteAllBytes(tmpFilename, panelContent);
                    connection.UploadFile(tmpFilename, $"/Storage Card/PELT/panels/{targetFile}");
                }
            }

            // The index is uploaded only after all panels; if an upload throws first, the index on
            // the gauge keeps its previous contents.
            WriteOrganizerIndex(connection, organizerIndex);
            logger.LogInformation("Organizer {organizer} uploaded to pelt {deviceName}", organizer.Name, PeltInstrumentInfo.Name);
        }

        /// <summary>
        /// Collapses the index into one OrganizerInfo per OrganizerId.
        /// </summary>
        public IList<OrganizerInfo> GetAggregatedOrganizerList()
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            var organizerIndex = ReadOrganizerIndex(connection);
            // Name, id and timestamp come from the group's first entry, and Parameter1List holds
            // the distinct Parameter1 values of all its entries.
            var groupBy = organizerIndex.Entries.Values.GroupBy(e => e.OrganizerId);
            return groupBy.Select(entry =>
                new OrganizerInfo
                {
                    DisplayName = entry.First().Parameter1,
                    FirstModelName = entry.First().Parameter1,
                    Id = entry.First().OrganizerId,
                    Parameter1List = entry.Select(e => e.Parameter1).Distinct().ToList(),
                    Index = 0,
                    Timestamp = entry.First().Timestamp,
                }).ToList();
        }

        /// <summary>
        /// Returns an empty list without contacting the gauge.
        /// </summary>
        public IList<OrganizerInfo> GetOrganizerList()
        {
            return Array.Empty<OrganizerInfo>();
        }

        /// <summary>
        /// Always reports Idle; the gauge is not queried.
        /// </summary>
        public SystemState GetSystemState()
        {
            return SystemState.Idle;
        }

        /// <summary>
        /// Firmware version parts that were not given are -1 in System.Version and are reported as
        /// 0. "2.1" gives 2, 1, 0, 0, and an unparsable version gives 0, 0, 0, 0.
        /// </summary>
        public VersionInfo GetVersionInfo()
        {
            var info = GetInstrumentInfo();
            return new PeltVersionInfo("Unknown", info.FamilyType.ToString(), info.SubfamilyType?.ToString() ?? "", 0x00, info.FirmwareVersion.Major, info.FirmwareVersion.Minor == -1 ? 0 : info.FirmwareVersion.Minor, info.FirmwareVersion.Build == -1 ? 0 : info.FirmwareVersion.Build, info.FirmwareVersion.Revision == -1 ? 0 : info.FirmwareVersion.Revision, "", "", "");
        }

        public virtual SystemState? GetLastKnownSystemState()
        {
            return SystemState.Idle;
        }

        /// <summary>
        /// Stores a standard in all three places: the blob record, the .sc file holding only the
        /// film-thickness settings, and the .sci metadata with the layer hash that test series are
        /// matched against.
        /// </summary>
        public void SetStandard(Standard standard)
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/Settings");
            // A missing CalRecords.blob aborts with RCI_ERR_NOT_FOUND before any file is written.
            var success = connection.DownloadBytes(out var calByteArray, @"CalRecords.blob");
            if (!success)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_NOT_FOUND.Code);
            }
            using var ms = new MemoryStream(calByteArray);
            var calRecords = new Ca2Parser().ParseCalRecords(ms).ToList();
            // Records.Single requires the converted device standard to hold exactly one record.
            // Any record with the same name is replaced by the new one, appended to the list.
            calRecords.RemoveAll(r => r.Name == standard.Name);
            calRecords.Add((standard.Name, standard.Timestamp.UtcDateTime, PeltToDeviceCommandConverter.ToDeviceStandard(standard).Records.Single()));

            // Serialize
            using var ms2 = new MemoryStream();
            new Ca2Parser().WriteCalRecords(calRecords, ms2);
            ms2.Position = 0;
            connection.UploadBytes(ms2.ToArray(), @"CalRecords.blob");

            connection.SetWorkingDirectory("/Storage Card/PELT/cal");
            var file = $"sc-{standard.Name}.sc";
            // Single throws unless exactly one settings item belongs to the film-thickness family.
            var calSetting = standard.Items.OfType<DeviceFamilySettings>().Single(d => d.IsForFamily(DeviceFamily.FilmThicknessFamily.Id));
            var standardCopy = new Standard(standard.Version, standard.Guid, standard.Name)
            {
                ChangeGuid = standard.ChangeGuid,
                Timestamp = standard.Timestamp,
            };  // PELT can handle only one family per standard
            standardCopy.Items.Add(calSetting);
            // Written as UTF-16 text so that the private GetStandard can decode it with
            // Encoding.Unicode.
            var content = StandardOperations.StandardAsString(standardCopy);
            var data = Encoding.Unicode.GetBytes(content);
            connection.UploadBytes(data, file);

            var infoFile = $"sc-{standard.Name}.sci";
            // The hash stored here is what GetTestserieList and GetTestserie compare against the
            // hash of a series' first record.
            var nativeInfo = new NativePeltStandardInfo(standard.Name, standard.Guid, standard.ChangeGuid, standard.Timestamp, GetLayerHash(standard));
            using var ms3 = new MemoryStream();
            JsonSerializer.Serialize(ms3, nativeInfo);
            ms3.Position = 0;
            connection.UploadBytes(ms3.ToArray(), infoFile);
        }

        /// <summary>
        /// Returns the gauge clock, read from the modification time of a freshly written file, with
        /// the offset taken from GaugeSettings.xml when it is available.
        /// </summary>
        public DateTimeOffset GetDateTime()
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/panels");

            // We cannot get the time directly via ftp so we create a dummy file,
            // read its timestamp which gives the system time and
            // delete the file again.
            var dummyFileName = "dummy.txt";
            connection.UploadBytes(Encoding.UTF8.GetBytes("dummy"), dummyFileName);
            // The three early returns below convert this DateTime implicitly, so the offset is
            // derived from its Kind rather than from the gauge settings.
            DateTime? lastModifiedTimeLocal = connection.GetModifiedTime(dummyFileName);
            if (lastModifiedTimeLocal == null)
            {
                logger.LogError("Could not get last modified time of dummy file");
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_INTERNAL.Code);
            }

            connection.DeleteFile(dummyFileName);

            // Read UTC offset from registry dump
            connection.SetWorkingDirectory("/Storage Card/PELT/Settings");
            if (!connection.DownloadBytes(out var bytes, "GaugeSettings.xml"))
            {
                return lastModifiedTimeLocal.Value;
            }

            using var ms = new MemoryStream(bytes);
            // With a null resolver, loading the settings does not fetch external DTDs or entities.
            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.Load(ms);
            var timezoneNode = xmlDocument.SelectSingleNode("//GaugeSettings[Name='Timezone']/Value");
            if (timezoneNode is null)
            {
                return lastModifiedTimeLocal.Value;
            }

            // The first three characters of the timezone value are dropped and the rest is parsed
            // as a TimeSpan. A value shorter than three characters makes the range throw
            // ArgumentOutOfRangeException.
            if (!TimeSpan.TryParse(timezoneNode.InnerText[3..], out var timeSpan))
            {
                return lastModifiedTimeLocal.Value;
            }

            // DateTimeOffset throws ArgumentException when the DateTime is UTC and the offset is
            // non-zero, or when the offset is not whole minutes.
            return new DateTimeOffset(
                lastModifiedTimeLocal.Value,
                timeSpan);
        }

        /// <summary>
        /// Returns null when the standard's .sc file cannot be downloaded, instead of throwing.
        /// </summary>
        public Standard GetStandard(StandardInfo standardInfo)
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            return GetStandard(standardInfo, connection);
        }

        /// <summary>
        /// The firmware lands as firmware.iua in /Upgrade. Any status other than Success, such as
        /// Failed or Skipped, is reported as RCI_ERR_INTERNAL.
        /// </summary>
        public void UpdateFirmware(byte[] firmwareFile)
        {
            // Firmware upload uses a connection opened with the privileged login, unlike all other
            // operations.
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger, usePrivileged: true);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Upgrade");
            var result = connection.UploadBytes(firmwareFile, @"firmware.iua");
            if (result is not FluentFTP.FtpStatus.Success)
            {
                logger.LogError("Could not upload firmware file");
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_INTERNAL.Code);
            }
        }

        /// <summary>
        /// Deletes every listed entry in the panels, cal and jobs folders, which includes
        /// org_index.json and all .sc and .sci files, and then the calibration blob.
        /// </summary>
        public void Reset()
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/panels");
            // Full paths are used, so each deletion does not depend on the working directory.
            foreach (var testDataFileListItem in connection.GetListing())
            {
                connection.DeleteFile(testDataFileListItem.FullName);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/cal");
            foreach (var standardFileListItem in connection.GetListing())
            {
                connection.DeleteFile(standardFileListItem.FullName);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/jobs");
            foreach (var organizerFileListItem in connection.GetListing())
            {
                connection.DeleteFile(organizerFileListItem.FullName);
            }

            connection.SetWorkingDirectory("/Storage Card/PELT/settings");
            if (connection.FileExists("CalRecords.blob"))
            {
                connection.DeleteFile("CalRecords.blob");
            }
        }

        /// <summary>
        /// Hashes the standard's default individual layers as Name+Velocity+"," per layer. Layers
        /// ("Red",120) and ("Clear",95) give "Red120,Clear95,". The other overload must produce the
        /// same string for a series to match.
        /// </summary>
        private byte[] GetLayerHash(Standard standard)
        {
            var stringBuilder = new StringBuilder();
            var individual = StandardFascade.GetDefaultIndividualFascade(standard);
            foreach (var layerSetting in individual.FilmThicknessSettings.LayerSettings.LayerSettings)
            {
                stringBuilder.Append(layerSetting.ColorName);
                stringBuilder.Append(layerSetting.Velocity);
                stringBuilder.Append(",");
            }

            using var md5 = MD5.Create();
            // ASCII encoding turns every non-ASCII character into '?', so names that differ only
            // in such characters hash the same.
            var data = Encoding.ASCII.GetBytes(stringBuilder.ToString());
            return md5.ComputeHash(data);
        }

        /// <summary>
        /// Series-side counterpart of GetLayerHash(Standard): CoatingName plays the role of
        /// ColorName, and the layer order must be the same.
        /// </summary>
        private byte[] GetLayerHash(List<Wv3RecordLayer> standard)
        {
            var stringBuilder = new StringBuilder();
            foreach (var layerSetting in standard)
            {
                stringBuilder.Append(layerSetting.CoatingName);
                stringBuilder.Append(layerSetting.Velocity);
                stringBuilder.Append(",");
            }

            using var md5 = MD5.Create();
            var data = Encoding.ASCII.GetBytes(stringBuilder.ToString());
            return md5.ComputeHash(data);
        }

        /// <summary>
        /// Reads org_index.json from the panels folder and leaves the working directory there.
        /// </summary>
        private OrganizerIndex ReadOrganizerIndex(FluentFTP.FtpClient connection)
        {
            connection.SetWorkingDirectory("/Storage Card/PELT/panels");
            var filename = "org_index.json";
            // A missing index is an empty index, so the first SetOrganizer call creates the file.
            if (!connection.FileExists(filename))
            {
                return new OrganizerIndex(new Dictionary<int, OrganizerIndexEntry>());
            }

            var success = connection.DownloadBytes(out var indexRaw, filename);
            if (!success)
            {
                logger.LogError("Could not download organizer index");
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_NOT_FOUND.Code);
            }
            
            using var ms = new MemoryStream(indexRaw);
            using var reader = new StreamReader(ms);
            // A JSON document of null yields null here and is reported as RCI_ERR_INTERNAL;
            // malformed JSON throws JsonException.
            var organizerIndex = JsonSerializer.Deserialize<OrganizerIndex>(ms);
            if (organizerIndex is null)
            {
                logger.LogError("Could not deserialize organizer index");
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_INTERNAL.Code);
            }

            return organizerIndex;
        }

        /// <summary>
        /// Overwrites org_index.json in the panels folder with the full index. A non-Success upload
        /// is reported as RCI_ERR_INTERNAL.
        /// </summary>
        private void WriteOrganizerIndex(FluentFTP.FtpClient connection, OrganizerIndex organizerIndex)
        {
            connection.SetWorkingDirectory("/Storage Card/PELT/panels");
            var filename = "org_index.json";
            using var ms = new MemoryStream();
            JsonSerializer.Serialize(ms, organizerIndex);
            ms.Position = 0;
            var result = connection.UploadBytes(ms.ToArray(), filename);
            if (result is not FluentFTP.FtpStatus.Success)
            {
                logger.LogError("Could not upload organizer index");
                throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_INTERNAL.Code);
            }
        }

        /// <summary>
        /// Opens its own connection and reads every sc-*.sci file in the cal folder as JSON
        /// metadata; files whose JSON is null are left out.
        /// </summary>
        private IList<NativePeltStandardInfo> GetPeltStandardInfos()
        {
            using var connection = PeltFtpHelper.GetConnection(IpAddress, logger);
            if (connection == null)
            {
                throw new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code);
            }

            IList<NativePeltStandardInfo> list = new List<NativePeltStandardInfo>();
            connection.SetWorkingDirectory("/Storage Card/PELT/cal");
            // The prefix and suffix match the names SetStandard gives to .sci files, so .sc files
            // and other files in the folder are ignored.
            var files2 = connection.GetListing().Where(f => f.Name.EndsWith(".sci") && f.Name.StartsWith("sc-")).ToList();
            foreach (var fileItem in files2)
            {
                using var fileStream = connection.OpenRead(fileItem.FullName, FluentFTP.FtpDataType.Binary);
                var obj = JsonSerializer.Deserialize<NativePeltStandardInfo>(fileStream);
                if (obj != null)
                {
                    list.Add(obj);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds the panel file: for each check zone in ascending Position order, one line holding
        /// the encoded id of the zone name and index entry i. Zones "B" at 2 and "A" at 1 give the
        /// line for A first.
        /// </summary>
        private byte[] GetPanelContent(OrganizerFascade organizer, int i, DefaultIdEncoder idEncoder)
        {
            using var ms = new MemoryStream();
            foreach (var checkZone in organizer.Devices.FilmThicknessSettings.CheckZones.OrderBy(c => c.Position).Select(c => c.Name))
            {
                var idData = idEncoder.Encode(checkZone, i);
                ms.Write(idData, 0, idData.Length);
                
                // The line ending comes from the host OS, "\r\n" on Windows and "\n" elsewhere.
                var newLineData = Encoding.UTF8.GetBytes(Environment.NewLine);
                ms.Write(newLineData, 0, newLineData.Length);
            }
            
            return ms.ToArray();
        }
    }
}
