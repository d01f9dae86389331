/*
 * Version and build details returned by IInstrument.GetVersionInfo. AutoDual makes COM generate a
 * dual class interface from the public members, and the DispIds fix their dispatch ids. The
 * setters are protected internal, so only this assembly or a subclass fills the fields; COM
 * clients and other assemblies can only read them.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("BEAEDE84-4187-46FE-BAC2-6DAF3FCAB879")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class VersionInfo
    {
        [DispId(1)]
        public string AppType { get; protected internal set; }
        [DispId(2)]
        public string FamilyType { get; protected internal set; }
        [DispId(3)]
        public string SubfamilyType { get; protected internal set; }
        [DispId(4)]
        public int FormatVersion { get; protected internal set; }
        /// <summary>
        /// The four version numbers are kept as separate ints, whereas
        /// IInstrument.GetFirmwareVersion returns a single System.Version.
        /// </summary>
        [DispId(5)]
        public int MainVersion { get; protected internal set; }
        [DispId(6)]
        public int SubVersion { get; protected internal set; }
        [DispId(7)]
        public int BuildVersion { get; protected internal set; }
        [DispId(8)]
        public int RevisionVersion { get; protected internal set; }
        [DispId(9)]
        public string BuildType { get; protected internal set; }
        /// <summary>
        /// Build date and build time are stored as unparsed strings, so this class enforces no
        /// format on them.
        /// </summary>
        [DispId(10)]
        public string BuildDate { get; protected internal set; }
        [DispId(11)]
        public string BuildTime { get; protected internal set; }
        [DispId(12)]
        public string Username { get; protected internal set; }
        [DispId(13)]
        public string Configuration { get; protected internal set; }
        [DispId(14)]
        public string CommitId { get; protected internal set; }
        [DispId(15)]
        public string BranchStatus { get; protected internal set; }
        [DispId(16)]
        public string BranchName { get; protected internal set; }
    }
}
