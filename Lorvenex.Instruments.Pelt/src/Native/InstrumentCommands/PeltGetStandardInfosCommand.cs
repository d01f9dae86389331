/*
 * Lists the standards on a native instrument. It also provides the copy routine that the
 * measure-series listing uses for its embedded standard info.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetStandardInfosCommand : DescriptionBasedPeltInstrumentCommand<StandardInfo[], DataValueCollection>
    {
        public PeltGetStandardInfosCommand()
            : base(new GetStandardInfosDescription())
        {
        }

        /// <summary>
        /// Builds a new StandardInfo from the name plus ten listed properties. Properties not
        /// listed get the constructor's defaults. A null info throws on the read of info.Name.
        /// </summary>
        public static StandardInfo ParseStandardInfo(StandardInfo info)
        {
            return new StandardInfo(info.Name)
            {
                Id = info.Id,
                Timestamp = info.Timestamp,
                Guid = info.Guid,
                SerialNumber = info.SerialNumber,
                IlluminantObserver = info.IlluminantObserver,
                CatalogNumber = info.CatalogNumber,
                ValuesTimestamp = info.ValuesTimestamp,
                ChangeGuid = info.ChangeGuid,
                OriginalChangeGuid = info.OriginalChangeGuid,
                ValuesSerialNumber = info.ValuesSerialNumber
            };
        }

        protected override StandardInfo[] RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            var standardList = instrument.GetStandardList();
            // Copies each entry through ParseStandardInfo, so callers never receive the
            // instrument's own objects.
            return standardList.Select(ParseStandardInfo).ToArray();
        }
    }
}
