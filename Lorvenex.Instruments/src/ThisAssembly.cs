 /// <summary>
 /// Constants describing the source-control state and build environment of this assembly: branch,
 /// commit identifiers, tags, base and semantic version parts, and build identifiers. Because they
 /// are const, code that references them gets the values copied in when it is compiled, not read at
 /// run time. Every value, flags included, is a string except IsDirty, which is a bool.
 /// </summary>
 internal class ThisAssembly {
  public class Git {
    public const bool IsDirty = false;
    public const string IsDirtyString = "false";
    public const string Branch = "remotes/origin/master";
    public const string Commit = "3bf5224a";
    public const string Sha = "3bf5224af88aa086755b974a68c4fb638a323be1";
    public const string Commits = "114";
    public const string Tag = "legacy-net4x-version-115-g3bf5224a";
    public const string BaseTag = "legacy-net4x-version";
    public class BaseVersion {
      public const string Major = "2";
      public const string Minor = "0";
      public const string Patch = "0";
    }
    public class SemVer {
      public const string Major = "2";
      public const string Minor = "0";
      public const string Patch = "114";
      public const string Label = "";
      public const string DashLabel = "";
      public const string Source = "File";
    }
  }
  public class BuildEnv
  {
      public const string BuildId = "8589";
      public const string BuildNumber = "8589";
      public const string BuildRepositoryClean = "True";
      public const string Username = "BUILD-AGENT-01";
  }
}
