/*
 * Fetches image data as a binary command. Run packs the image number into a two-byte request and
 * sends it through DoRunWithReturn. GetResult turns the reply bytes into unsigned 16-bit values.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Communication;
using Lorvenex.Data;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Internal;
using System.Diagnostics.CodeAnalysis;

namespace Lorvenex.Instruments.InstrumentCommands
{
    [SuppressMessage("Microsoft.Design", "CA1034")]
	internal class GetImageDataCommand : InstrumentBinaryCommand<ushort[]>
    {
        public GetImageDataCommand(Instrument instrument)
            : base(instrument, 816, "GetImageData")
        {
        }

        [ParameterProvider(typeof(RunParameter))]
        public ushort[] Run(byte number)
        {
            // The request layout is fixed: byte 0 is zero and byte 1 is the image number. For
            // example, number 3 gives {0, 3}.
            byte[] data = new byte[2];
            data[0] = 0;
            data[1] = number;
            return DoRunWithReturn(data);
        }

        protected override ushort[] GetResult(byte[] result)
        {
            // GetUInt16Array yields a sequence, which ToArray copies into the returned ushort[].
            return Internal.ConvertOperations.GetUInt16Array(this, result).ToArray();
        }

        private class RunParameter : IInvokeParameterProvider
        {
            public byte Number { get; set; }

            public IEnumerable<object> GetParameter()
            {
                // Yields Number as the only parameter, which matches Run's single byte argument.
                yield return Number;
            }
        }
    }
}
