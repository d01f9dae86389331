using System.Text;
using Lorvenex.Data;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.Organizers;
using Lorvenex.Instruments;
using Lorvenex.Instruments.Core.Wrapper;
using Lorvenex.Instruments.Pelt;
using Lorvenex.Instruments.Pelt.Native;
using Lorvenex.Instruments.Pelt.Native.Parser;
using PeltGauge;
using Xunit;

namespace Lorvenex.Tests
{
    /// <summary>
    /// The gauge jobs through PeltInstrument, the provider and the FTP work against the stand-in.
    /// </summary>
    [Collection(PeltGaugeCollection.Name)]
    public class PeltInstrumentTests
    {
        private readonly PeltGaugeFixture gauge;

        public PeltInstrumentTests(PeltGaugeFixture gauge)
        {
            this.gauge = gauge;
        }

        /// <summary>
        /// The fixture creates the instrument lazily and keeps it, so all tests share one instance.
        /// </summary>
        private PeltInstrument Pelt => gauge.Instrument;

        [Fact]
        public void Discovery_ReportsTheGaugeAsFamily28_AndTheFactoryMakesAPeltInstrument()
        {
            Assert.NotNull(gauge.Entry);
            Assert.Equal("999999", gauge.Entry.InstrumentInfo.SerialNumber);
            Assert.Equal((int)PeltInstrumentTypes.Pelt5Plus, gauge.Entry.InstrumentInfo.CatalogNumber);
            // The factory resolves the family-28 entry through the registrations
            // PeltInstrumentModule added in the fixture.
            Assert.IsType<PeltInstrument>(gauge.Factory.GetInstrumentInstance(gauge.Manager, gauge.Entry));
        }

        [Fact]
        public void Identity_ReportsSerialFamilyFirmwareAndIdleState_BinaryCommandsAreNotImplemented()
        {
            var info = Pelt.GetInstrumentInfo();
            Assert.Equal("999999", info.SerialNumber);
            Assert.Equal(28u, info.FamilyType.Id);
            Assert.Equal(new Version(1, 0, 0, 0), Pelt.GetFirmwareVersion());
            Assert.Equal(1, Pelt.GetVersionInfo().MainVersion);
            Assert.Equal(SystemState.Idle, Pelt.GetSystemState().State);
            // The gauge answers no binary commands.
            Assert.Throws<NotImplementedException>(() => Pelt.GetHardwareIdent());
            Assert.Throws<NotImplementedException>(() => Pelt.GetInstalledAppInfo(AppInfoFormat.General));
        }

        [Fact]
        public void Standards_ASetStandardIsListedReadBackAndInTheCalRecords_DeleteRemovesItFromBoth()
        {
            var standard = CreateStandard("Std1");
            Pelt.SetStandard(standard, null, null);

            // Single with a predicate allows standards from other tests, but exactly one must be
            // named Std1.
            var info = Assert.Single(Pelt.GetStandardInfos(), i => i.Name == "Std1");
            Assert.Equal(standard.Guid, info.Guid);
            var read = Pelt.GetStandard(info);
            Assert.Equal(standard.Guid, read.Guid);
            Assert.Equal("Clear", Assert.Single(StandardFascade.GetDefaultIndividualFascade(read).FilmThicknessSettings.LayerSettings.LayerSettings).ColorName);
            // What SetStandard wrote into the calibration records reads back as one layer of the standard.
            var record = Assert.Single(ReadCalRecords(), r => r.Name == "Std1").Record;
            Assert.Equal("Clear", Assert.Single(record.Layers).CoatingName);

            Pelt.DeleteStandard("Std1");
            Assert.DoesNotContain(Pelt.GetStandardInfos(), i => i.Name == "Std1");
            Assert.DoesNotContain(ReadCalRecords(), r => r.Name == "Std1");
        }

        [Fact]
        public void Standards_SetAgainReplacesTheCalibrationRecord()
        {
            var standard = CreateStandard("Std2");
            Pelt.SetStandard(standard, null, null);
            // Writing the same standard twice must replace its record, leaving one, not two.
            Pelt.SetStandard(standard, null, null);

            Assert.Single(ReadCalRecords(), r => r.Name == "Std2");
            Pelt.DeleteStandard("Std2");
        }

        [Fact]
        public void MeasureSeries_TemperatureIsReadInCelsius()
        {
            var standard = CreateStandard("TempStd");
            Pelt.SetStandard(standard, null, null);
            var measurement = CreateMeasurement();
            // The 21.5 stored in scale value 92 goes into the wv3 record as 215 tenths of a
            // degree, and reading the series must give 21.5 back.
            measurement.GetOrCreateScaleValue(92).Value = 21.5f;
            var wv3 = PeltToDeviceCommandConverter.ToDeviceMeasureSeries(StandardFascade.GetDefaultIndividualFascade(standard),
                new List<MeasureValue> { measurement });
            Assert.Equal(215, Assert.Single(wv3.Records).TemperatureInTenthCelsius);
            // The series is listed under its file name without the extension, "Temp".
            var series = Path.Combine(gauge.Pelt, "jobs", "Temp.wv3");
            using (var file = File.Create(series))
            {
                new Wv3Parser().Write(wv3, file, new DefaultIdEncoder());
            }

            try
            {
                var read = Pelt.GetMeasureSeries(Pelt.GetMeasureSeriesInfos().Single(i => i.Name == "Temp"));
                Assert.Equal(21.5f, Assert.Single(read.Items.OfType<MeasureValue>()).GetScaleValue(92).Value);
            }
            finally
            {
                File.Delete(series);
                // The standard is removed as well, because the shared fixture would otherwise keep
                // it for later tests.
                Pelt.DeleteStandard("TempStd");
            }
        }

        [Fact]
        public void MeasureSeries_SeriesWithRecordsAreListedAndRead_AndDeletedOneOrAsAList()
        {
            var standard = CreateStandard("SeriesStd");
            Pelt.SetStandard(standard, null, null);
            var wv3 = PeltToDeviceCommandConverter.ToDeviceMeasureSeries(StandardFascade.GetDefaultIndividualFascade(standard),
                new List<MeasureValue> { CreateMeasurement(), CreateMeasurement() });
            // All three files hold the same two-record series.
            foreach (var name in new[] { "S1", "S2", "S3" })
            {
                using var file = File.Create(Path.Combine(gauge.Pelt, "jobs", name + ".wv3"));
                new Wv3Parser().Write(wv3, file, new DefaultIdEncoder());
            }

            // A series file without records (the gauge keeps such files) is not listed.
            using (var file = File.Create(Path.Combine(gauge.Pelt, "jobs", "Meta.wv3")))
            {
                // An empty Wv3 has no records, so this file must not appear in the list.
                new Wv3Parser().Write(new Wv3(), file, new DefaultIdEncoder());
            }

            var infos = Pelt.GetMeasureSeriesInfos();
            // Names are sorted before comparing, so the listing order does not matter.
            Assert.Equal(new[] { "S1", "S2", "S3" }, infos.Select(i => i.Name).OrderBy(n => n));
            Assert.Equal(2, Pelt.GetMeasureSeries(infos[0]).Items.OfType<MeasureValue>().Count());

            Pelt.DeleteMeasureSeries(infos[0]);
            Assert.Equal(2, Pelt.GetMeasureSeriesInfos().Length);
            Pelt.DeleteMeasureSeries(infos.Skip(1).ToList());
            Assert.Empty(Pelt.GetMeasureSeriesInfos());
            Pelt.DeleteStandard("SeriesStd");
        }

        [Fact]
        public void Errors_ComeBackAsInstrumentCommandExceptions()
        {
            // A series whose standard is not on the gauge cannot be read.
            var wv3 = PeltToDeviceCommandConverter.ToDeviceMeasureSeries(StandardFascade.GetDefaultIndividualFascade(CreateStandard("NotOnGauge")),
                new List<MeasureValue> { CreateMeasurement() });
            var series = Path.Combine(gauge.Pelt, "jobs", "NoStd.wv3");
            using (var file = File.Create(series))
            {
                new Wv3Parser().Write(wv3, file, new DefaultIdEncoder());
            }

            // The series names a standard the gauge does not have, so reading it fails with the
            // RCI_ERR_INTERNAL text inside the command exception.
            var e = Assert.Throws<InstrumentCommandException>(() => Pelt.GetMeasureSeries(Pelt.GetMeasureSeriesInfos().Single(i => i.Name == "NoStd")));
            // The communication exception is built only to obtain the expected message for that
            // code.
            Assert.Contains(new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_INTERNAL.Code).Message, e.Message);
            File.Delete(series);

            // No gauge reachable.
            gauge.Gauge.Dispose();
            try
            {
                // With the server disposed, the listing fails with the ERR_CONNECT text.
                e = Assert.Throws<InstrumentCommandException>(() => Pelt.GetStandardInfos());
                Assert.Contains(new LORVENEXCommunicationException(ReturnCodes.ERR_CONNECT.Code).Message, e.Message);
            }
            finally
            {
                // The new server uses the same Root, so stored files survive; storing it in the
                // fixture lets later tests and Dispose use it.
                gauge.Gauge = PeltGaugeServer.Start(gauge.Root);
            }
        }

        [Fact]
        public void Organizers_ASetOrganizerIsAggregatedAndWritesItsPanel_DeleteRemovesBoth()
        {
            var organizer = OrganizerOperations.CreateDefaultOrganizer("Org1");
            var fascade = new OrganizerFascade(organizer);
            fascade.Parameter1.AddTagValue("A");
            fascade.Parameter1.AddTagValue("B");
            fascade.Parameter3.AddTagValue("X");
            fascade.Devices.FilmThicknessSettings.AddCheckZone("Hood", ToleranceGroup.None);

            // Only tag "A" is sent, so the aggregated info lists just "A" although the organizer
            // also holds "B".
            Pelt.SetOrganizer(organizer, new List<string> { "A" }, new List<Guid>());

            var info = Assert.Single(Pelt.GetAggregatedOrganizerInfos());
            Assert.Equal(organizer.Guid, info.Id);
            Assert.Equal(new[] { "A" }, info.Parameter1List);
            // The organizer shows up only among the aggregated infos.
            Assert.Empty(Pelt.GetOrganizerInfos());
            // The panel name joins the Parameter1 tag sent with the Parameter3 tag, giving A_X.
            var panel = Path.Combine(gauge.Pelt, "panels", "A_X.PNL");
            var line = File.ReadAllLines(panel).Single();
            // The single panel line decodes to the check zone name "Hood" with id 0.
            Assert.Equal("Hood", new DefaultIdEncoder().Decode(Encoding.UTF8.GetBytes(line), out var id));
            Assert.Equal(0, id);

            Pelt.DeleteOrganizer(organizer.Guid);
            Assert.Empty(Pelt.GetAggregatedOrganizerInfos());
            Assert.False(File.Exists(panel));
        }

        [Fact]
        public void Reset_EmptiesJobsStandardsPanelsAndCalibrationRecords()
        {
            // A dummy file goes into each directory that Reset must empty.
            foreach (var file in new[] { "jobs/a.wv3", "cal/sc-a.sc", "panels/a.PNL" })
            {
                File.WriteAllText(Path.Combine(gauge.Pelt, file), "x");
            }

            Pelt.Reset();

            Assert.All(new[] { "jobs", "cal", "panels" }, d => Assert.Empty(Directory.GetFiles(Path.Combine(gauge.Pelt, d))));
            // Reset deletes the calibration records but keeps GaugeSettings.xml.
            Assert.False(File.Exists(Path.Combine(gauge.Pelt, "settings", "CalRecords.blob")));
            Assert.True(File.Exists(Path.Combine(gauge.Pelt, "settings", "GaugeSettings.xml")));
            // Later SetStandard calls read CalRecords.blob, so the empty blob is laid again.
            gauge.EnsureCalRecords();
        }

        [Fact]
        public void DateTime_IsTheGaugeClock()
        {
            // A two-minute window on each side allows for clock drift and test run time.
            Assert.InRange(Pelt.DateTime.GetDateTime(), DateTimeOffset.Now.AddMinutes(-2), DateTimeOffset.Now.AddMinutes(2));
        }

        [Fact]
        public void UpdateFirmware_UploadsTheFileWithThePrivilegedLogin()
        {
            var firmware = new byte[] { 1, 2, 3, 4, 5 };
            Pelt.UpdateFirmware(firmware);
            // The anonymous login does not see Upgrade/ on the gauge.
            Assert.Equal(firmware, File.ReadAllBytes(Path.Combine(gauge.Root, "Upgrade", "firmware.iua")));
        }

        private Standard CreateStandard(string name)
        {
            // Each standard made here has one "Clear" layer at 2500, and the standard tests look
            // that layer up again.
            var standard = StandardOperations.CreateDefaultIndividualStandard(name, new[] { DeviceFamily.FilmThicknessFamily });
            var layer = StandardFascade.GetDefaultIndividualFascade(standard).FilmThicknessSettings.LayerSettings.AddLayerSetting();
            layer.ColorName = "Clear";
            layer.Code = "CC";
            layer.Vendor = "V1";
            layer.Velocity = 2500;
            return standard;
        }

        private static MeasureValue CreateMeasurement()
        {
            var value = new MeasureValue(Guid.NewGuid()) { Name = "Hood", CatalogNumber = 94006, SerialNumber = "999999", TimestampWithOffset = DateTimeOffset.Now };
            value.AddSpectrum(new Spectrum(NumberRange.Id_PeltWaveFormSpectrum.Id, new float[] { 0, 40, -40, 20, 0 }) { Resolution = 5 });
            value.SetPeltCalipers(new List<int> { 2 });
            return value;
        }

        /// <summary>
        /// Parses the blob from disk on every call, so it reflects the gauge's latest write.
        /// </summary>
        private List<(string Name, DateTime Timestamp, Ca2Record Record)> ReadCalRecords()
        {
            using var stream = File.OpenRead(Path.Combine(gauge.Pelt, "settings", "CalRecords.blob"));
            return new Ca2Parser().ParseCalRecords(stream).ToList();
        }
    }
}
