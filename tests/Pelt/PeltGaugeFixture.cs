using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Instruments.Pelt;
using Lorvenex.Instruments.Pelt.Native.Parser;
using Lorvenex.Instruments.Pelt.Provider;
using PeltGauge;
using Xunit;

namespace Lorvenex.Tests
{
    [CollectionDefinition(Name)]
    public class PeltGaugeCollection : ICollectionFixture<PeltGaugeFixture>
    {
        public const string Name = "PELT gauge";
    }

    /// <summary>
    /// One gauge stand-in for the whole assembly (its port is fixed), found with the debug-gauge
    /// setting on and joined as the updater's Bootstrapper joins the provider and the manager.
    /// </summary>
    public sealed class PeltGaugeFixture : IDisposable
    {
        public PeltGaugeFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "pelt-gauge-" + Guid.NewGuid().ToString("N"));
            Gauge = PeltGaugeServer.Start(Root);
            Environment.SetEnvironmentVariable("PELT_DEBUG_GAUGE", "1");

            Provider = new PeltInstrumentProvider();
            Manager = new InstrumentManager();
            Manager.RegisterProvider(Provider);
            Provider.Run();
            Manager.WaitForInstrument(TimeSpan.FromSeconds(20), e => e.InstrumentInfo.FamilyType == 28);
            Entry = Manager.InstrumentEntries.FirstOrDefault(e => e.InstrumentInfo.FamilyType == 28);

            Factory = new InstrumentFactory();
            new PeltInstrumentModule().RegisterInstruments(Factory);
        }

        public string Root { get; }

        public string Pelt => Path.Combine(Root, "Storage Card", "PELT");

        public PeltGaugeServer Gauge { get; set; }

        public InstrumentManager Manager { get; }

        public PeltInstrumentProvider Provider { get; }

        public InstrumentEntry Entry { get; }

        public InstrumentFactory Factory { get; }

        private PeltInstrument instrument;

        public PeltInstrument Instrument => instrument ??= (PeltInstrument)Factory.GetInstrumentInstance(Manager, Entry);

        /// <summary>
        /// The gauge keeps its calibration records in settings/CalRecords.blob, which SetStandard
        /// reads first; the stand-in seeds an empty one, and after a Reset deleted it this lays it again.
        /// </summary>
        public void EnsureCalRecords()
        {
            var blob = Path.Combine(Pelt, "settings", "CalRecords.blob");
            if (!File.Exists(blob))
            {
                using var stream = File.Create(blob);
                new Ca2Parser().WriteCalRecords(Array.Empty<(string, DateTime, Ca2Record)>(), stream);
            }
        }

        public void Dispose()
        {
            Provider.Dispose();
            Manager.Dispose();
            Gauge.Dispose();
            Directory.Delete(Root, true);
        }
    }
}
