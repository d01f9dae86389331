/*
 * Converts the result of command 17, "GetVersionInfo", between a named data value collection and a
 * PeltVersionInfo. ParseResult reads eleven named fields into the constructor, and GetResultData
 * writes the same eleven names back. The two methods must therefore use matching keys, or a round
 * trip drops a field. String fields pass through exactly as the collection returns them, while
 * missing integer fields become zero.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Data;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class GetVersionInfoDescription : ClassicCommandDescription<VersionInfo, DataValueCollection>
    {
        public GetVersionInfoDescription()
            : base(17, "GetVersionInfo")
        {            
        }

        #region Overrides of ClassicCommandDescription<VersionInfo,DataValueCollection>

        /// <summary>
        /// Each integer lookup returns a nullable value, and "?? 0" turns an absent field into
        /// zero. For example, a reply without "MainVersion" yields a main version of 0 instead of
        /// failing. The arguments must follow the constructor's order: the three type strings, then
        /// format, main, sub, build and revision, then build type, date and time.
        /// </summary>
        public override VersionInfo ParseResult(InstrumentCommand command, DataValueCollection items)
        {
            return new PeltVersionInfo(items.GetValueString("AppType"), items.GetValueString("FamilyType"),
                items.GetValueString("SubFamilyType"), items.GetValueInt32("FormatVersion") ?? 0,
                items.GetValueInt32("MainVersion") ?? 0, items.GetValueInt32("SubVersion") ?? 0,
                items.GetValueInt32("BuildVersion") ?? 0, items.GetValueInt32("RevisionVersion") ?? 0,
                items.GetValueString("BuildType"),
                items.GetValueString("BuildDate"), items.GetValueString("BuildTime"));
        }

        /// <summary>
        /// Builds the inverse of ParseResult. Note the key "SubFamilyType" with a capital F, which
        /// feeds the SubfamilyType property and must stay identical to the key read in ParseResult.
        /// </summary>
        protected override DataValueCollection GetResultData(VersionInfo result)
        {
            return new DataValueCollection
            {
                Items =
                {
                    new DataValueString {Name = "AppType", Value = result.AppType},
                    new DataValueString {Name = "FamilyType", Value = result.FamilyType},
                    new DataValueString {Name = "SubFamilyType", Value = result.SubfamilyType},
                    new DataValueInt32 {Name = "FormatVersion", Value = result.FormatVersion},
                    new DataValueInt32 {Name = "MainVersion", Value = result.MainVersion},
                    new DataValueInt32 {Name = "SubVersion", Value = result.SubVersion},
                    new DataValueInt32 {Name = "BuildVersion", Value = result.BuildVersion},
                    new DataValueInt32 {Name = "RevisionVersion", Value = result.RevisionVersion},
                    new DataValueString {Name = "BuildType", Value = result.BuildType},
                    new DataValueString {Name = "BuildDate", Value = result.BuildDate},
                    new DataValueString {Name = "BuildTime", Value = result.BuildTime}
                }
            };
        }

        #endregion
    }
}
