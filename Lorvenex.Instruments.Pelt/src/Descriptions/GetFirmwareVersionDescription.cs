/*
 * Maps the firmware-version reply, four named Int32 values, to a System.Version and back again.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    class GetFirmwareVersionDescription : ClassicCommandDescription<Version, DataValueInt32Collection>
    {
        public GetFirmwareVersionDescription()
            : base((int)InstrumentControlCommands.BYKCMD_GET_FIRMWARE_VERSION, "GetFirmwareVersion")
        {
        }

        /// <summary>
        /// The four parts are looked up by name, not position; a negative build or revision part
        /// is treated as unset.
        /// </summary>
        public override Version ParseResult(InstrumentCommand command, DataValueInt32Collection data)
        {
            int major = data.GetItem("MainVersion").Value;
            int minor = data.GetItem("SubVersion").Value;
            int build = data.GetItem("BuildVersion").Value;
            int revision = data.GetItem("RevisionVersion").Value;
            // A negative build drops the revision too, even when it is set: build -1 with revision
            // 7 gives a two-part Version such as 2.5. Negative major or minor values make the
            // Version constructor throw ArgumentOutOfRangeException.
            if (build < 0)
                return new Version(major, minor);
            if (revision < 0)
                return new Version(major, minor, build);
            return new Version(major, minor, build, revision);
        }

        /// <summary>
        /// System.Version reports an undefined Build or Revision as -1, so Version(2, 5) is written
        /// as 2, 5, -1, -1, which ParseResult turns back into the two-part 2.5.
        /// </summary>
        protected override DataValueInt32Collection GetResultData(Version result)
        {
            var dvc = new DataValueInt32Collection();
            dvc.Items.Add(new DataValueInt32() {Name = "MainVersion", Value = result.Major});
            dvc.Items.Add(new DataValueInt32() { Name = "SubVersion", Value = result.Minor });
            dvc.Items.Add(new DataValueInt32() { Name = "BuildVersion", Value = result.Build });
            dvc.Items.Add(new DataValueInt32() { Name = "RevisionVersion", Value = result.Revision });
            return dvc;
        }
    }
}
