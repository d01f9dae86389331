using System;
using System.Linq;
using System.Reflection;

namespace Lorvenex.Security
{
    /// <summary>
    /// Guards the process against assemblies that are not the application's own. Members marked
    /// <see cref="ExecutionAccessAttribute"/> (stored credentials, the decrypted security section,
    /// starting the instrument providers) are reachable from any code loaded into the process, so
    /// where ApplicationAssemblyLoader is told to check its assemblies, a plugin must be signed with
    /// the same strong-name key as this library.
    /// </summary>
    public static class ExecutionSecurity
    {
        /// <summary>
        /// True if the assembly carries the same non-empty public key token as this library. An
        /// unsigned assembly, or any assembly while this library is unsigned, cannot be shown to
        /// be the application's own and fails.
        /// </summary>
        public static bool TryCheckAssembly(Assembly assembly)
        {
            if (assembly == null)
            {
                return false;
            }

            try
            {
                var ownToken = typeof(ExecutionSecurity).Assembly.GetName().GetPublicKeyToken();
                var token = assembly.GetName().GetPublicKeyToken();

                return ownToken != null && ownToken.Length > 0 && token != null && ownToken.SequenceEqual(token);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
