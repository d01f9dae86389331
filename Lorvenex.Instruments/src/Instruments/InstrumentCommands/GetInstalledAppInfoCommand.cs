/*
 * Reads installed application info with binary command 13, sending the requested format as a
 * single payload byte and building an AppInfo from this command and the raw reply bytes.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;
    using Lorvenex.Internal;
    using System.Collections.Generic;

    internal class GetInstalledAppInfoCommand : InstrumentBinaryCommand<AppInfo>
    {
        public GetInstalledAppInfoCommand(Instrument instrument) : base(instrument, 13, "CCommandGetInstalledAppInfo")
        {
        }

        [ParameterProvider(typeof(RunParameter))]
        public AppInfo Run(AppInfoFormat format)
        {            
            return DoRunWithReturn(new byte[] { ConvertFormat(format) });
        }

        protected override AppInfo GetResult(byte[] result)
        {
            return new AppInfo(this, result);
        }

        /// <summary>
        /// General maps to 0 and Extended to 1; any other value also falls back to 0, so an unknown
        /// format is sent as the general one.
        /// </summary>
        private byte ConvertFormat(AppInfoFormat format)
        {
            switch(format)
            {
                case AppInfoFormat.General:
                    return 0;                    
                case AppInfoFormat.Extended:
                    return 1;                    
                default: return 0;
            }
        }

        /// <summary>
        /// Named on Run by the ParameterProvider attribute; GetParameter yields FormatVersion as
        /// its only value, matching Run's single argument.
        /// </summary>
        private class RunParameter : IInvokeParameterProvider
        {
            public AppInfoFormat FormatVersion { get; set; }

            public IEnumerable<object> GetParameter()
            {
                yield return FormatVersion;
            }
        }
    }
}
