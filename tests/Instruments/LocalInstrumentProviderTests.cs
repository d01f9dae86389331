using System.Runtime.InteropServices;
using Lorvenex.Data;
using Lorvenex.Instruments;
using Lorvenex.Instruments.Core.Wrapper;
using Lorvenex.Instruments.Hardware;
using Xunit;

namespace Lorvenex.Tests
{
    /// <summary>
    /// Runs LocalInstrumentProvider and InstrumentManager as AcquireQuantumEfxPatch's Program joins them, against the
    /// driver stand-in (stubs/LorvenexCommunication). The stand-in's state is process-wide, so every
    /// test that uses it belongs to this one collection.
    /// </summary>
    [Collection("LorvenexCommunication")]
    public class LocalInstrumentProviderTests
    {
        [Fact]
        public void AnUnpluggedInstrumentLeavesTheManager()
        {
            DriverStandIn.Run("efx", (provider, manager) =>
            {
                // The provider reports the instrument after it starts, so each test first waits up
                // to 5 seconds for the manager to list it.
                Assert.True(manager.WaitForInstrument(TimeSpan.FromSeconds(5)));
                using var removed = new ManualResetEventSlim();
                // The handler is attached before the instrument is unplugged so the removal event
                // cannot be missed.
                manager.InstrumentEntryRemoved += (s, e) => removed.Set();
                DriverStandIn.StubSetInstrument("none");
                Assert.True(removed.Wait(TimeSpan.FromSeconds(5)));
                Assert.Empty(manager.InstrumentEntries);
            });
        }

        [Fact]
        public void ACommandTheInstrumentRejectsThrows()
        {
            DriverStandIn.Run("efx", (provider, manager) =>
            {
                Assert.True(manager.WaitForInstrument(TimeSpan.FromSeconds(5)));
                // The instrument is disposed at the end of the lambda, before Run's finally
                // disposes the provider and manager.
                using var instrument = new Instrument(manager, manager.InstrumentEntries.First());
                Assert.Throws<InstrumentCommandException>(() => instrument.GetSystemState());
            });
        }

        [Fact]
        public void AReplyLargerThanTheReceiveBufferIsReadAfterTheBufferGrows()
        {
            DriverStandIn.Run("efx", (provider, manager) =>
            {
                Assert.True(manager.WaitForInstrument(TimeSpan.FromSeconds(5)));
                using var instrument = new Instrument(manager, manager.InstrumentEntries.First());
                // SetBufferSize is called on the wrapper class, not on one instrument, so 64 bytes
                // applies to every call until the finally restores the default with no argument;
                // leaving it small would affect later tests.
                LORVENEXCommunicationAPIWrapper.SetBufferSize(64);
                try { Assert.NotEmpty(instrument.GetCommonSettings().InstrumentName); }
                finally { LORVENEXCommunicationAPIWrapper.SetBufferSize(); }
            });
        }

        [Fact]
        public void InitWithoutTheTestExportFailsTheLicenceCheck()
        {
            // With the gate closed, Run must fail with the RCI_ERR_INIT code; no manager is
            // involved here.
            DriverStandIn.StubAllowInit(0);
            using var provider = new LocalInstrumentProvider();
            var e = Assert.Throws<LORVENEXCommunicationException>(() => provider.Run("MiniEFXIxrizaInstruments", "<PROVIDER_KEY>"));
            Assert.Equal(ReturnCodes.RCI_ERR_INIT.Code, e.ErrorCode);
        }

        [Fact]
        public void ASubfamilyConstructorCanFollowTheFamilyWideOne()
        {
            var factory = new InstrumentFactory();
            // The constructors return null and are never invoked; only registration is tested.
            factory.RegisterInstrumentConstructor<Instrument>(FamilyTypes.MiniEFX, (m, e) => null);
            factory.RegisterInstrumentConstructor<Instrument>(FamilyTypes.MiniEFX, MiniEFXFamilyType.MiniEFX, (m, e) => null);
            // A family-wide and a subfamily registration for MiniEFX are kept side by side, so two
            // types are listed.
            Assert.Equal(2, factory.RegisteredInstrumentTypes.Count());
        }
    }

    /// <summary>
    /// The stand-in's test-only exports (the licence check and what is connected), and a run of the
    /// local provider behind the check, shared by the tests of Lorvenex.Instruments and Lorvenex.Instruments.MiniEFX.
    /// </summary>
    internal static class DriverStandIn
    {
        [DllImport("LORVENEXCommunicationX64.dll")]
        internal static extern int StubAllowInit(int allow);

        [DllImport("LORVENEXCommunicationX64.dll")]
        internal static extern int StubSetInstrument(string value);

        internal static void Run(string connected, Action<LocalInstrumentProvider, InstrumentManager> test)
        {
            StubAllowInit(1);
            StubSetInstrument(connected);
            var provider = new LocalInstrumentProvider();
            var manager = new InstrumentManager();
            try
            {
                // The provider is registered with the manager before Run starts it.
                manager.RegisterProvider(provider);
                provider.Run("MiniEFXIxrizaInstruments", "<PROVIDER_KEY>");
                test(provider, manager);
            }
            finally
            {
                // The provider is disposed before the manager, then the gate is closed and the
                // instrument value set to null, so the next test starts from the same state.
                provider.Dispose();
                manager.Dispose();
                StubAllowInit(0);
                StubSetInstrument(null);
            }
        }
    }
}
