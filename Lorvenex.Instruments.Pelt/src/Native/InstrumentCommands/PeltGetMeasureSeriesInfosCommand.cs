/*
 * Lists the measure series stored on a native instrument and returns each one as a new
 * MeasureSeriesInfo.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetMeasureSeriesInfosCommand : DescriptionBasedPeltInstrumentCommand<MeasureSeriesInfo[], DataValueCollection>
    {
        public PeltGetMeasureSeriesInfosCommand()
            : base(new GetMeasureSeriesInfosDescription())
        {
        }

        protected override MeasureSeriesInfo[] RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            var testseriesList = instrument.GetTestserieList();
            // Each entry is copied field by field into a fresh object. A non-null StandardInfo is
            // copied through ParseStandardInfo, and a null one stays null. Fields not listed here
            // keep the defaults set by the constructor.
            return testseriesList.Select(v => new MeasureSeriesInfo(v.Name, v.Timestamp)
            {
                Id = v.Id,
                CatalogNumber = v.CatalogNumber,
                IsDifferenceMode = v.IsDifferenceMode,
                SerialNumber = v.SerialNumber,
                Parameters = v.Parameters,
                OrganizerInfo = v.OrganizerInfo,
                StandardInfo = v.StandardInfo == null ? null : PeltGetStandardInfosCommand.ParseStandardInfo(v.StandardInfo)
            }).ToArray();
        }
    }
}
