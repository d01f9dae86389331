/// <summary>
/// Every value here is a const, so compilers copy it into any assembly that references it.
/// Consumers report the values from when they were compiled, not from a newer build of this
/// library.
/// </summary>
internal class ThisAssembly
{
  public ThisAssembly()
  {
  }
  
  /// <summary>
  /// Tag has the form BaseTag, a commit count, then "g" followed by the short Commit hash.
  /// </summary>
  public class Git
  {
    
    // Indicates if the repository had pending changes at the time of the build.
    public const bool IsDirty = false;
    
    // Indicates if the repository had pending changes at the time of the build.
    public const string IsDirtyString = "false";
    
    // Name of the current branch when the assembly was built.
    public const string Branch = "remotes/origin/master";
    
    // Latest commit hash when the assembly was built.
    public const string Commit = "3bf5224a";
    
    // Latest full commit hash when the assembly was built.
    public const string Sha = "3bf5224af88aa086755b974a68c4fb638a323be1";
    
    // Total number of commits as specified in the build.
    public const string Commits = "114";
    
    // Git tag when the assembly was built.
    public const string Tag = "legacy-net4x-version-115-g3bf5224a";

    // Base Git tag when the assembly was built.
    public const string BaseTag = "legacy-net4x-version";

    public Git()
    {
    }

    /// <summary>
    /// All version parts are strings, so numeric comparison needs parsing first; for example, "114"
    /// sorts before "2" as text.
    /// </summary>
    public class BaseVersion
    {
        
      // Git repository MAJOR version when the assembly was built.
      public const string Major = "2";
        
      // Git repository MINOR version when the assembly was built.
      public const string Minor = "0";
        
      // Git repository PATCH version when the assembly was built.
      public const string Patch = "0";

      public BaseVersion()
      {
      }
    }

    /// <summary>
    /// Patch here matches Git.Commits, both "114", whereas BaseVersion.Patch stays "0".
    /// </summary>
    public class SemVer
    {
        
      // SemVer MAJOR version when the assembly was built.
      public const string Major = "2";
        
      // SemVer MINOR version when the assembly was built.
      public const string Minor = "0";
        
      // SemVer PATCH version when the assembly was built.
      public const string Patch = "114";
    
      // SemVer label when the assembly was built.
      public const string Label = "";
    
      // SemVer label including the leading hyphen when the assembly was built.
      public const string DashLabel = "";

      // Semantic version source
      public const string Source = "File";
    
      public SemVer()
      {
      }
    }
  }
  
  /// <summary>
  /// BuildRepositoryClean holds "True" with a capital letter, while Git.IsDirtyString holds
  /// lowercase "false".
  /// </summary>
  public class BuildEnv
  {
    
    // Build id.
    public const string BuildId = "8589";
    
    // Build number.
    public const string BuildNumber = "8589";
    
    // Indicates if the repository was on a clean state when the assembly was built.
    public const string BuildRepositoryClean = "True";
    

    // The user that built the assembly.
    public const string Username = "BUILDAGENT01";
    
    public BuildEnv()
    {
    }
  }
}
