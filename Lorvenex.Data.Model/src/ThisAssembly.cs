internal partial class ThisAssembly {
	public partial class Git {
		/// <summary>
		/// Source-control facts for the build, compiled in as constants.
		/// </summary>
		public const string Branch = "remotes/origin/master";
		public const string Commit = "3bf5224a";
		/// <summary>
		/// Full form of the shortened Commit value above.
		/// </summary>
		public const string Sha = "3bf5224af88aa086755b974a68c4fb638a323be1";
		public const string Commits = "13";
		public const string Tag = "legacy-net4x-version-115-g3bf5224a";
		public const string BaseTag = "legacy-net4x-version";
		public const bool IsDirty = false;
		/// <summary>
		/// Text form of IsDirty.
		/// </summary>
		public const string IsDirtyString = "false";

		public partial class BaseVersion {
			public const string Major = "7";
			public const string Minor = "1";
			public const string Patch = "100";
		}

		public partial class SemVer {
			public const string Major = "7";
			public const string Minor = "1";
			/// <summary>
			/// Equals BaseVersion.Patch 100 plus Commits 13.
			/// </summary>
			public const string Patch = "113";
			public const string Label = "";
			public const string DashLabel = "";
			public const string Source = "File";
		}
	}

	public partial class BuildEnv {
		/// <summary>
		/// Holds the same value as BuildNumber.
		/// </summary>
		public const string BuildId = "8589";
		public const string BuildNumber = "8589";
		public const string BuildRepositoryClean = "True";
		public const string Username = "build-agent-01";
	}
}
