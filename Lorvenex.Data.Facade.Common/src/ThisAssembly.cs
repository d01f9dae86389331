/*
 * Holds build and source-control details as constants: commit identifiers, branch and tag names,
 * version parts and build identifiers, all as strings except IsDirty.
 */
#pragma warning disable
internal class ThisAssembly
{
    public class Git
    {
        /// <summary>
        /// Same flag as IsDirtyString, once as bool and once as text.
        /// </summary>
        public const bool IsDirty = false;

        public const string IsDirtyString = "false";

        public const string Branch = "remotes/origin/master";

        public const string Commit = "3bf5224a";

        public const string Sha = "3bf5224af88aa086755b974a68c4fb638a323be1";

        public const string Commits = "114";

        public const string Tag = "legacy-net4x-version-115-g3bf5224a";

        public const string BaseTag = "legacy-net4x-version";

        public class BaseVersion
        {
            public const string Major = "2";

            public const string Minor = "0";

            public const string Patch = "0";

        }

        public class SemVer
        {
            public const string Major = "2";

            public const string Minor = "0";

            /// <summary>
            /// Matches Commits, while BaseVersion.Patch stays "0".
            /// </summary>
            public const string Patch = "114";

            public const string Label = "";

            public const string DashLabel = "";

            public const string Source = "File";
        }
    }

    public class BuildEnv
    {
        /// <summary>
        /// BuildId and BuildNumber carry the same value here.
        /// </summary>
        public const string BuildId = "8589";

        public const string BuildNumber = "8589";

        public const string BuildRepositoryClean = "True";

        public const string Username = "BUILDAGENT01";
    }
}
#pragma warning restore
