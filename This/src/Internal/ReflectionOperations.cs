/*
 * Collects types from assemblies. It skips dynamic assemblies and any assembly whose full name
 * starts with "cef" in any letter case. The public GetTypes overloads return exported types only,
 * and the private ones can also return non-public types. A load failure is logged through the
 * optional logger and makes that assembly's result null, which the multi-assembly overload skips.
 * CheckExportedTypes builds both lists for an attribute type T and warns about attributed types
 * that are not exported. GetExportedTypes applies the same filter without any logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using This.Logging;
using System.Diagnostics;

namespace This.Internal {
    internal static class ReflectionOperations {
        /// <summary>
        /// Conditional("DEBUG") removes calls from callers compiled without DEBUG. Warnings are
        /// written only when the two set counts differ, one for each attributed type missing from
        /// the exported set. Example: three attributed types with one internal give counts 2 and 3,
        /// which produces one warning.
        /// </summary>
        [Conditional("DEBUG")]
        internal static void CheckExportedTypes<T>(ILoggerFacade logger, IEnumerable<Assembly> assemblies) {
            var testTypes = new HashSet<Type>(
                GetTypes(logger, assemblies).
                Select(t => new { t = t, attributes = t.GetCustomAttributes(typeof(T), true) }).
                Where(a => a.attributes != null && a.attributes.Length > 0).
                Select(a => a.t));

            var types = new HashSet<Type>(
                GetTypes(logger, assemblies, false).
                Select(t => new { t = t, attributes = t.GetCustomAttributes(typeof(T), true) }).
                Where(a => a.attributes != null && a.attributes.Length > 0).
                Select(a => a.t));

            if (testTypes.Count != types.Count) {
                foreach (var t in types.Where(t => !testTypes.Contains(t)).ToList()) {
                    if (logger != null) {
                        logger.Warning($@"Type '{t}' is not public but registered as part of UseCases.");
                    }
                }
            }
        }

        public static IEnumerable<Type> GetTypes(ILoggerFacade logger, IEnumerable<Assembly> assemblies) {
            return GetTypes(logger, assemblies, true);
        }

        private static IEnumerable<Type> GetTypes(ILoggerFacade logger, IEnumerable<Assembly> assemblies, bool onlyExported) {
            List<Type> result = new List<Type>();
            // A null sequence gives an empty list rather than null, so callers can enumerate the
            // result directly.
            if (assemblies == null) {
                return result;
            }
            foreach (Assembly assembly in assemblies.Where(a => !a.IsDynamic && !a.FullName.ToLower().StartsWith("cef"))) {
                IEnumerable<Type> types = GetTypes(logger, assembly, onlyExported);
                if (types != null) {
                    result.AddRange(types);
                }
            }
            return result;
        }

        public static IEnumerable<Type> GetTypes(ILoggerFacade logger, Assembly assembly) {
            return GetTypes(logger, assembly, true);
        }

        private static IEnumerable<Type> GetTypes(ILoggerFacade logger, Assembly assembly, bool onlyExported) {
            // Applies the same skip rules as the multi-assembly overload, but reports a skipped
            // assembly as null.
            if (assembly == null || assembly.IsDynamic || assembly.FullName.ToLower().StartsWith("cef")) {
                return null;
            }
            try {
                return onlyExported
                     ? assembly.GetExportedTypes()
                     : assembly.GetTypes();
            } catch (ReflectionTypeLoadException exception) {
                if (logger != null) {
                    logger.Error(exception, "GetExportedTypes failed.");
                }

                if (exception.LoaderExceptions != null) {
                    foreach (var loadException in exception.LoaderExceptions) {
                        if (logger != null) {
                            logger.Error(loadException, "LoaderExceptions for GetExportedTypes.");
                        }
                    }
                }
            } catch (Exception exception) {
                if (logger != null) {
                    logger.Error(exception, "GetExportedTypes failed.");
                }
            }
            return null;
        }

        /// <summary>
        /// Any exception from one assembly is swallowed, so the other assemblies still contribute.
        /// The assemblies argument itself must not be null, because foreach over null throws.
        /// </summary>
        public static IEnumerable<Type> GetExportedTypes(IEnumerable<Assembly> assemblies) {
            List<Type> result = new List<Type>();
            foreach (var assembly in assemblies) {
                if (!assembly.IsDynamic && !assembly.FullName.ToLower().StartsWith("cef")) {
                    try {
                        System.Type[] types = assembly.GetExportedTypes();
                        result.AddRange(types);
                    } catch {
                    }
                }
            }
            return result;
        }

    }
}
