/*
 * Declares the installed-app-info command by binding its command code and name to the binary
 * command description base, typed for an AppInfo result.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    class GetInstalledAppInfoDescription : ClassicBinaryCommandDescription<AppInfo>
    {
        public GetInstalledAppInfoDescription()
            : base((int)InstrumentControlCommands.BYKCMD_GET_INSTALLED_APP_INFO,
                  "CCommandGetInstalledAppInfo")
        {
        }
    }
}
