using Lorvenex.Data;

namespace Lorvenex.Instruments.Pelt.Data
{
    /// <summary>
    /// Represents the version of an instrument or service.
    /// </summary>
    /// <remarks>
    /// <para>The version consists of four parts separated by dots. Each part has the following meaning:</para>
    /// <table>
    /// <thead>
    /// <tr>
    /// <th>Part</th>
    /// <th>Meaning</th>
    /// </tr>
    /// </thead>
    /// <tbody>
    /// <tr>
    /// <td>Format</td>
    /// <td>
    /// <para>Describes the format of communication commands</para>
    /// <para>
    /// The version number will be changed if the communication protocol has been changed.
    /// <br/>
    /// E.g. Because the encryption of the communication protocol has been turned on.
    /// </para>
    /// </td>
    /// </tr>
    /// <tr>
    /// <td>Main</td>
    /// <td>Describes the version of the main hardware</td>
    /// </tr>
    /// <tr>
    /// <td>Sub</td>
    /// <td>Describes which software project on which main hardware was compiled
    /// <br/>
    /// Different software projects are required by the individual instruments.
    /// </td>
    /// </tr>
    /// <tr>
    /// <td>Build</td>
    /// <td>
    /// <para>
    /// Describes which software image with which supplement components was compiled. Also which software project is based on. The version number must be increment after every project changes.
    /// </para>
    /// <para>Each part begins at zero.</para>
    /// </td>
    /// </tr>
    /// <tr>
    /// <td>Revision</td>
    /// <td>
    /// Describes software changes with low impact.
    /// </td>
    /// </tr>
    /// </tbody>
    /// </table>
    /// </remarks>
    public class PeltVersionInfo : VersionInfo
    {
        /// <summary>
        /// Plain copy with no validation, so negative parts or null strings are kept as passed. The
        /// five int parameters share one type, so swapping two of them still compiles. Callers such
        /// as GetVersionInfoDescription.ParseResult must pass them in this exact order.
        /// </summary>
        public PeltVersionInfo(string appType, string familyType, string subfamilyType, int formatVersion,
            int mainVersion,
            int subVersion, int buildVersion, int revisionVersion, string buildType, string buildDate, string buildTime)
        {
            AppType = appType;
            FamilyType = familyType;
            SubfamilyType = subfamilyType;
            FormatVersion = formatVersion;
            MainVersion = mainVersion;
            SubVersion = subVersion;
            BuildVersion = buildVersion;
            RevisionVersion = revisionVersion;
            BuildType = buildType;
            BuildDate = buildDate;
            BuildTime = buildTime;
        }
    }
}
