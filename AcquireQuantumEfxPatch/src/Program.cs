/*
 * Console tool that waits for the user to attach an instrument over USB and connects to it through
 * a local provider registered with an instrument manager. It then writes a calibration interval of
 * 30 and a blue metallic check interval of 7, and reads both back to confirm them. The three
 * static fields hold the connection objects from InitConnection until DeInitConnetion releases
 * them, which happens after every connection attempt, even a failed one. Any exception is reported
 * as FAILED with its message, and the console waits for RETURN before exiting in every case.
 */
namespace AcquireQuantumEfxPatch
{
    using System;
    using System.Linq;
    using System.Reflection;

    using Lorvenex.Instruments;
    using Lorvenex.Instruments.Hardware;

    public class Program
    {
        /// <summary>
        /// Set by InitConnection and reset to null by DeInitConnetion.
        /// </summary>
        private static MiniEFXInstrument instrument;

        private static LocalInstrumentProvider localInstrumentProvider;

        private static InstrumentManager instrumentManager;

        public static void Main(string[] args)
        {
            try
            {
                Console.WriteLine("--------------------------------------------------------------------------");
                Console.WriteLine("\t\tAcquire-Quantum-EFX-Patch " + Assembly.GetEntryAssembly().GetName().Version);
                Console.WriteLine("--------------------------------------------------------------------------");
                Console.WriteLine();
                Console.WriteLine("Please connect the instrument with the computer using USB and press RETURN!");
                Console.ReadLine();

                try
                {
                    instrument = InitConnection();

                    instrument.SetCalibrationInterval(30);
                    instrument.SetBlueMetallicCheckInterval(7);

                    // The read-back confirms that the device kept the value; a mismatch throws, so
                    // the outer catch prints FAILED instead of SUCCEEDED.
                    if (30 != instrument.GetCalibrationInterval())
                        throw new InvalidOperationException("Writing failed");

                    if (7 != instrument.GetBlueMetallicCheckInterval())
                        throw new InvalidOperationException("Writing failed");
                }
                finally
                {
                    // This runs even when InitConnection throws partway, so a provider or manager
                    // that was already created is still disposed.
                    DeInitConnetion();
                }

                Console.WriteLine("SUCCEEDED");
            }
            catch (Exception e)
            {
                Console.WriteLine("FAILED WITH THE CAUSE: " + e.Message);
            }
            finally
            {
                Console.WriteLine();
                Console.WriteLine("Please press RETURN for exit!");
                Console.ReadLine();
            }
        }

        private static void DeInitConnetion()
        {
            // The null-conditional calls handle a partial setup; for example, a timeout at
            // WaitForInstrument leaves instrument null.
            localInstrumentProvider?.Dispose();
            instrumentManager?.Dispose();
            instrument?.Dispose();

            localInstrumentProvider = null;
            instrumentManager = null;
            instrument = null;
        }

        private static MiniEFXInstrument InitConnection()
        {
            localInstrumentProvider = new LocalInstrumentProvider();
            instrumentManager = new InstrumentManager();

            instrumentManager.RegisterProvider(localInstrumentProvider);

            localInstrumentProvider.Run("MiniEFXIxrizaInstruments", "<PROVIDER_KEY>");

            // Gives the provider up to five seconds to report an instrument; a false result ends
            // the run.
            if (!instrumentManager.WaitForInstrument(TimeSpan.FromSeconds(5)))
                throw new InvalidOperationException("No Acquire-Quantum-EFX instrument has been found!");

            // If several instruments are listed, only the first entry is used.
            var instrumentEntry = instrumentManager.InstrumentEntries.FirstOrDefault();

            if (instrumentEntry == null)
                throw new InvalidOperationException("No Acquire-Quantum-EFX instrument has been found!");

            // Rejects a device whose family id is not the MiniEFX one before it is wrapped.
            if (instrumentEntry.InstrumentInfo.FamilyType != FamilyTypes.MiniEFX.Id)
                throw new InvalidOperationException("Wrong family type connected!");

            return new MiniEFXInstrument(instrumentManager, instrumentEntry);
        }
    }
}
