using Lorvenex.Data;
using Lorvenex.Instruments;
using Xunit;

namespace Lorvenex.Tests
{
    /// <summary>
    /// AcquireQuantumEfxPatch's Program and MiniEFXInstrument's command groups against the driver stand-in
    /// (stubs/LorvenexCommunication), behind its licence check: each test lets init pass through
    /// the stand-in's test-only export and closes the check again after.
    /// </summary>
    [Collection("LorvenexCommunication")]
    public class MiniEFXTests
    {
        private static string RunProgram(string connected)
        {
            var output = new StringWriter();
            // 1 opens the licence check; the finally block closes it again with 0, even if Main
            // throws.
            DriverStandIn.StubAllowInit(1);
            DriverStandIn.StubSetInstrument(connected);
            try
            {
                // Two empty lines let the program's console reads finish instead of waiting on the
                // runner's real input.
                Console.SetIn(new StringReader("\n\n"));
                Console.SetOut(output);
                AcquireQuantumEfxPatch.Program.Main(new string[0]);
            }
            finally
            {
                // Console.SetOut is process-wide, so the real stdout is restored with AutoFlush,
                // keeping later writes from sitting in a buffer.
                Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
                Console.SetIn(new StreamReader(Console.OpenStandardInput()));
                DriverStandIn.StubSetInstrument(null);
                DriverStandIn.StubAllowInit(0);
            }
            return output.ToString();
        }

        /// <summary>
        /// The body runs inside DriverStandIn.Run; the instrument is disposed when the body
        /// returns, whether it passes or throws.
        /// </summary>
        private static void WithEfx(Action<MiniEFXInstrument> test) => DriverStandIn.Run("efx", (provider, manager) =>
        {
            // Fails if no instrument appears within five seconds, before First() could throw on an
            // empty list.
            Assert.True(manager.WaitForInstrument(TimeSpan.FromSeconds(5)));
            using var instrument = new MiniEFXInstrument(manager, manager.InstrumentEntries.First());
            test(instrument);
        });

        [Fact]
        public void PatchWritesBothIntervalsToTheConnectedEfx()
        {
            // Known values 90 and 30 are seeded first, so the readback shows the program's change
            // rather than leftovers from another test.
            WithEfx(efx => { efx.SetCalibrationInterval(90); efx.SetBlueMetallicCheckInterval(30); });

            Assert.Contains("SUCCEEDED", RunProgram("efx"));

            // After the patch, the calibration interval reads 30 and the blue metallic check
            // interval reads 7.
            WithEfx(efx => Assert.Equal((30, 7), (efx.GetCalibrationInterval(), efx.GetBlueMetallicCheckInterval())));
        }

        [Theory]
        [InlineData("none", "FAILED WITH THE CAUSE: No Acquire-Quantum-EFX instrument has been found!")]
        [InlineData("other", "FAILED WITH THE CAUSE: Wrong family type connected!")]
        public void PatchRefusesAMissingOrForeignInstrument(string connected, string cause)
        {
            Assert.Contains(cause, RunProgram(connected));
        }

        [Fact]
        public void WhiteCalibrationShowsInTheCalibrationStatus()
        {
            WithEfx(efx =>
            {
                // A null count is treated as 0, so a first calibration expects 1.
                var before = efx.GetCalibrationStatus(true).Color.CalibrationCnt ?? 0;
                efx.PerformWhiteCalibration(MiniEFXCalibrationTargets.Color);
                var status = efx.GetCalibrationStatus(true);
                Assert.True(status.Color.CalibrationStatus);
                Assert.NotNull(status.Color.CalibrationDate);
                Assert.Equal(before + 1, status.Color.CalibrationCnt);
            });
        }

        [Fact]
        public void AMeasurementIsListedRetrievedAndDeleted()
        {
            WithEfx(efx =>
            {
                var measured = efx.PerformMeasure(MiniEFXMeasureTarget.Color);
                // JobListRecordId is the id the measurement list and RetrieveMeasurement use.
                var id = measured.GetValueInt32("JobListRecordId").Value;
                var ids = efx.RetrieveMeasurementIdList().GetItem<DataValueInt32Collection>("MeasurementIdList");
                Assert.Contains(id, ids.Items.Select(i => i.Value));
                Assert.Equal(measured.GetValueFloat("L"), efx.RetrieveMeasurement(id).GetValueFloat("L"));

                efx.DeleteAllMeasureValues();
                // Once everything is deleted, asking for the old id throws
                // InstrumentMeasureCommandException.
                Assert.Throws<InstrumentMeasureCommandException>(() => efx.RetrieveMeasurement(id));
            });
        }

        [Fact]
        public void UserSettingsLanguageAndGuiSchemeReadBack()
        {
            WithEfx(efx =>
            {
                var settings = new MiniEFXUserSettings { BeeperOn = false, EditRONumber = true, MeasureMeanCount = 3 };
                efx.SetUserSettings(settings);
                var read = efx.GetUserSettings();
                Assert.Equal((false, true, 3), (read.BeeperOn, read.EditRONumber, read.MeasureMeanCount));

                efx.SetLanguage(MiniEFXCalibrationLanguages.German);
                // Same compares references, so GetLanguage has to return the static German
                // instance itself.
                Assert.Same(MiniEFXCalibrationLanguages.German, efx.GetLanguage());

                efx.SetGuiScheme(MiniEFXGuiScheme.Genius);
                Assert.Equal(MiniEFXGuiScheme.Genius, efx.GetGuiScheme());
            });
        }

        [Fact]
        public void IdentificationReadsBackAndDiagnosisCountsMeasurements()
        {
            WithEfx(efx =>
            {
                efx.SetIdentification("Line 3");
                Assert.Equal("Line 3", efx.GetIdentification());

                var before = efx.GetDiagnosisData().TotalNoMeasurements;
                efx.PerformMeasure(MiniEFXMeasureTarget.All);
                Assert.Equal(before + 1, efx.GetDiagnosisData().TotalNoMeasurements);
            });
        }

        [Fact]
        public void FactoryResetRestoresTheCalibrationInterval()
        {
            WithEfx(efx =>
            {
                // Resetting first makes factory the factory value, whatever state earlier tests
                // left behind.
                efx.FactoryReset();
                var factory = efx.GetCalibrationInterval();
                efx.SetCalibrationInterval(factory + 5);
                efx.FactoryReset();
                Assert.Equal(factory, efx.GetCalibrationInterval());
            });
        }
    }
}
