/*
 * Runs XML command 17 and maps the returned DataValueCollection into a VersionInfo by key. String
 * fields come from GetValueString and the five numeric fields from GetValueInt32(...).Value. Run
 * goes through the inherited DoRun, which passes the reply data to HandleResultReturn.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetVersionInfoCommand : InstrumentXmlCommand<VersionInfo, DataValueCollection>
    {
        public GetVersionInfoCommand(Instrument instrument) : base(instrument, 17, "GetVersionInfo")
        {
        }

        public VersionInfo Run()
        {
            return DoRun();
        }

        protected override VersionInfo HandleResultReturn(DataValueCollection items)
        {
            // Several keys differ in case from the property they fill (SubFamilyType, UserName,
            // CommitID), and the lookups use the key strings exactly as written here. Each numeric
            // field reads .Value with no default supplied in this method.
            return new VersionInfo
            {
                AppType = items.GetValueString("AppType"),
                FamilyType = items.GetValueString("FamilyType"),
                SubfamilyType = items.GetValueString("SubFamilyType"),
                FormatVersion = items.GetValueInt32("FormatVersion").Value,
                MainVersion = items.GetValueInt32("MainVersion").Value,
                SubVersion = items.GetValueInt32("SubVersion").Value,
                BuildVersion = items.GetValueInt32("BuildVersion").Value,
                RevisionVersion = items.GetValueInt32("RevisionVersion").Value,
                BuildType = items.GetValueString("BuildType"),
                BuildDate = items.GetValueString("BuildDate"),
                BuildTime = items.GetValueString("BuildTime"),
                Username = items.GetValueString("UserName"),
                Configuration = items.GetValueString("Configuration"),
                CommitId = items.GetValueString("CommitID"),
                BranchStatus = items.GetValueString("BranchStatus"),
                BranchName = items.GetValueString("BranchName")
            };
        }
    }
}
