/// <summary>
/// Used for version info
/// </summary>
internal class ThisAssembly 
{ 
    /// <summary>Defines constants related to the Git repository working copy.</summary>
    public class Git
    {
        /// <summary>Indicates whether the repository has uncommitted changes.</summary>
        public const bool IsDirty = false;
        /// <summary>Indicates whether the repository has uncommitted changes.</summary>
        public const string IsDirtyString = "false";
        /// <summary>The name of the current branch.</summary>
        public const string Branch = "remotes/origin/master";
        /// <summary>The SHA of the current commit, abbreviated to 8 characters.</summary>
        public const string Commit = "3bf5224a";
        /// <summary>The SHA of the current commit.</summary>
        public const string Sha = "3bf5224af88aa086755b974a68c4fb638a323be1";
        /// <summary>The number of commits in the history.</summary>
        public const string Commits = "114";
        /// <summary>The full git tag, if available. Will be the empty string if not.</summary>
        public const string Tag = "legacy-net4x-version-115-g3bf5224a";
        /// <summary>The most recent git tag in the history. Will be the empty string if not available.</summary>
        public const string BaseTag = "legacy-net4x-version";

        /// <summary>Contains components of the version, as specified in the base git tag.</summary>
        public class BaseVersion
        {
            /// <summary>The Major version number. This is the same as given in the base tag.</summary>
            public const string Major = "2";
            /// <summary>The Minor version number. This is the same as given in the base tag.</summary>
            public const string Minor = "0";
            /// <summary>The Patch version number. This is the same as given in the base tag.</summary>
            public const string Patch = "0";
        }

        /// <summary>Provides a calculated version number according to SemVer 2.0</summary>
        public class SemVer
        {
            /// <summary>The Major version number property.</summary>
            public const string Major = "2";
            /// <summary>The Minor version number property.</summary>
            public const string Minor = "0";
            /// <summary>The Patch version number property.</summary>
            public const string Patch = "114";
            /// <summary>The v. 2 compatible label to append to the Patch. Will be empty if on a version tag and working copy is clean.</summary>
            public const string Label = "";
            /// <summary>The dashed label to append to the semver. Will be empty if on a version tag and working copy is clean.</summary>
            public const string DashLabel = "";
            /// <summary>The source information that was used to generate this SemVer</summary>
            public const string Source = "File";
        }
    }

    /// <summary>Provides environment-specific meatadata, such as when building in a CI environment.</summary>
    public class BuildEnv
    {
        /// <summary>The TF Build-generated build identifier if running in Team Build, or the username if building locally.</summary>
        /// <remarks>The `+env:BUILD_BUILDID;USERNAME` part of [build unique version](http://semver.org/#spec-item-10) suffix.</remarks>
        public const string BuildId = "8589";
        /// <summary>The TF Build-generated build number if running in Team Build, or 'local' if building locally.</summary>
        public const string BuildNumber = "8589";
        /// <summary>Gets a value indicating whether whether the current branch being built is clean, i.e. no uncommitted changes exist.</summary>
        public const string BuildRepositoryClean = "True";
        /// <summary>Username of the user building.</summary>
        public const string Username = "BUILDAGENT01";
    }

}
