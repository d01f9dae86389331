/*
 * Collects the loaded, non-dynamic assemblies whose full name does not start with "cef" in any
 * case, and gathers their public types. An assembly whose GetExportedTypes throws is skipped.
 */
using Lorvenex.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorvenex.Windows.Modularity
{
    public static class AssemblyUtils
    {

        public static IEnumerable<Assembly> GetAssemblies()
        {

            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic &&
                                    (!a.FullName.ToLower().StartsWith("cef")));
        }

        public static IEnumerable<Type> GetExportedTypes(IEnumerable<Assembly> assemblies)
        {
            var types = new List<Type>();

            foreach (var assembly in assemblies)
            {
                // The same filter is applied again, so assemblies passed in from any source are
                // screened.
                if (!assembly.IsDynamic &&
                    !assembly.FullName.ToLower().StartsWith("cef"))
                {
                    // One assembly that fails to list its types does not stop the rest.
                    try
                    {
                        var assemblyTypes = assembly.GetExportedTypes();

                        types.AddRange(assemblyTypes);
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }

            return types;
        }

    }
}
