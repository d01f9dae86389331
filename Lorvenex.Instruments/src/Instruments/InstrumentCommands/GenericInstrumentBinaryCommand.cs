namespace Lorvenex.Instruments.InstrumentCommands
{
    /// <summary>
    /// Class to access arbitrary instrument commands.
    /// </summary>
    public class GenericInstrumentBinaryCommand : InstrumentBinaryCommand<byte[]>
    {
        /// <summary>
        /// Sends any command id and returns the raw reply bytes without interpretation.
        /// </summary>
        public GenericInstrumentBinaryCommand(Instrument instrument, int commandId, string name)
            : base(instrument, commandId, name)
        {
        }

        /// <summary>
        /// Sends an empty payload.
        /// </summary>
        public byte[] Run()
        {
            return DoRunWithReturn(new byte[0]);
        }

        public byte[] Run(byte[] input)
        {
            return DoRunWithReturn(input);
        }

        /// <summary>
        /// Makes the command ready to implement.
        /// </summary>
        public void MakeReady()
        {
        }

        protected override byte[] GetResult(byte[] result)
        {
            return result;
        }
    }
}
