/*
 * Opens resources embedded in the assembly that declares EmbeddedResources, either through a
 * Stream and StreamReader property pair per resource or through GetStream and GetReader extension
 * methods on three enums. The extension methods first call the matching GetResourceName overload,
 * whose switch turns an enum member into the full manifest name. Nothing is cached: every property
 * read or method call opens a new stream, which the caller owns and disposes. Each manifest name
 * is written out in a property pair and again in one or two switch cases, so renaming a resource
 * means editing every copy.
 */
using System;
using System.IO;
using System.Reflection;

// ReSharper disable once CheckNamespace
namespace Lorvenex
{
    /// <summary>
    /// Embedded Resources helper class.
    /// </summary>
    public static class EmbeddedResources
    {
        // Notes:
        // With C# 6.0 we would be able to use expression bodies for the following properties.
        // For the time being, C# does not accept statement lambda, that is why we have to use
        // old style code.

        public static Stream Assets_TrafoData_S2PToCm2500c_bin_Stream
        {
            // Each read of this getter opens a separate stream, so two reads give two independent
            // positions, and each stream must be disposed on its own.
            get
            {
                // Using typeof(EmbeddedResources).Assembly ties the lookup to the assembly that
                // contains this class, not to the calling or entry assembly, so the result does
                // not depend on who calls.
                var assembly = typeof(EmbeddedResources).Assembly;
                // Manifest resource names are matched exactly, including case, so this literal
                // must equal the name the build gave the resource and the string returned for it
                // in GetResourceName.
                string resourceName = "Lorvenex.Assets.TrafoData.S2PToCm2500c.bin";
                // GetManifestResourceStream returns null rather than throwing when no resource has
                // this name, so a caller of a Stream property has to test for null.
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        /// <summary>
        /// Wraps the same resource as the Stream property above; the reader takes over the stream,
        /// so disposing the reader also closes the stream.
        /// </summary>
        public static StreamReader Assets_TrafoData_S2PToCm2500c_bin_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Assets.TrafoData.S2PToCm2500c.bin";
                // When the manifest lookup yields null, the StreamReader constructor throws
                // ArgumentNullException, so a Reader property fails at once where its Stream twin
                // returns null.
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        /// <summary>
        /// The second TrafoData resource follows the same pattern; only the manifest name differs
        /// from the pair above.
        /// </summary>
        public static Stream Assets_TrafoData_S2PToCm25cg_bin_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Assets.TrafoData.S2PToCm25cg.bin";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Assets_TrafoData_S2PToCm25cg_bin_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Assets.TrafoData.S2PToCm25cg.bin";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        /// <summary>
        /// A name ending in .resx is read as the embedded bytes stored under that name, the XML of
        /// the resx file, not through a ResourceManager lookup of single entries.
        /// </summary>
        public static Stream Properties_NumberRangeResources_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.NumberRangeResources.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_NumberRangeResources_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.NumberRangeResources.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        /// <summary>
        /// The neutral Resources.resx and each culture file are separate manifest entries; reading
        /// one culture never falls back to the neutral file or to a parent culture.
        /// </summary>
        public static Stream Properties_Resources_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        /// <summary>
        /// Culture-specific pair for de; the culture pairs below differ only in the culture part of
        /// the name.
        /// </summary>
        public static Stream Properties_Resources_de_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.de.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_de_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.de.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        public static Stream Properties_Resources_es_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.es.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_es_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.es.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        public static Stream Properties_Resources_fr_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.fr.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_fr_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.fr.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        public static Stream Properties_Resources_it_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.it.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_it_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.it.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        public static Stream Properties_Resources_ja_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.ja.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_ja_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.ja.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        public static Stream Properties_Resources_ru_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.ru.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_ru_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.ru.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        /// <summary>
        /// The manifest name keeps the hyphen in zh-CN, while the property name uses an underscore
        /// because a hyphen cannot appear in a C# identifier.
        /// </summary>
        public static Stream Properties_Resources_zh_CN_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.zh-CN.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_zh_CN_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.zh-CN.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        /// <summary>
        /// zh and zh-CN are distinct entries, so code that wants the zh-CN text must ask for it by
        /// that name; the zh pair does not return it.
        /// </summary>
        public static Stream Properties_Resources_zh_resx_Stream
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.zh.resx";
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        public static StreamReader Properties_Resources_zh_resx_Reader
        {
            get
            {
                var assembly = typeof(EmbeddedResources).Assembly;
                string resourceName = "Lorvenex.Properties.Resources.zh.resx";
                return new StreamReader(assembly.GetManifestResourceStream(resourceName));
            }
        }

        /// <summary>
        /// The enum member is resolved to a name first, so a value without a case throws
        /// InvalidOperationException before any stream is opened; a known name that is not embedded
        /// yields null.
        /// </summary>
        public static Stream GetStream(this EmbeddedResource resource)
        {
            return typeof(EmbeddedResources).Assembly.GetManifestResourceStream(GetResourceName(resource));
        }

        /// <summary>
        /// Same lookup as GetStream, wrapped in a reader; a missing resource makes the StreamReader
        /// constructor throw ArgumentNullException instead of returning null.
        /// </summary>
        public static StreamReader GetReader(this EmbeddedResource resource)
        {
            return new StreamReader(typeof(EmbeddedResources).Assembly.GetManifestResourceStream(GetResourceName(resource)));
        }

        /// <summary>
        /// Each case returns the same literal as the property pair for that resource, so the enum
        /// and property routes open the same entry; for example, Properties_Resources_de_resx gives
        /// "Lorvenex.Properties.Resources.de.resx".
        /// </summary>
        public static string GetResourceName(this EmbeddedResource resource)
        {
            switch (resource)
            {
                case EmbeddedResource.Assets_TrafoData_S2PToCm2500c_bin:
                    return "Lorvenex.Assets.TrafoData.S2PToCm2500c.bin";
                case EmbeddedResource.Assets_TrafoData_S2PToCm25cg_bin:
                    return "Lorvenex.Assets.TrafoData.S2PToCm25cg.bin";
                case EmbeddedResource.Properties_NumberRangeResources_resx:
                    return "Lorvenex.Properties.NumberRangeResources.resx";
                case EmbeddedResource.Properties_Resources_resx:
                    return "Lorvenex.Properties.Resources.resx";
                case EmbeddedResource.Properties_Resources_de_resx:
                    return "Lorvenex.Properties.Resources.de.resx";
                case EmbeddedResource.Properties_Resources_es_resx:
                    return "Lorvenex.Properties.Resources.es.resx";
                case EmbeddedResource.Properties_Resources_fr_resx:
                    return "Lorvenex.Properties.Resources.fr.resx";
                case EmbeddedResource.Properties_Resources_it_resx:
                    return "Lorvenex.Properties.Resources.it.resx";
                case EmbeddedResource.Properties_Resources_ja_resx:
                    return "Lorvenex.Properties.Resources.ja.resx";
                case EmbeddedResource.Properties_Resources_ru_resx:
                    return "Lorvenex.Properties.Resources.ru.resx";
                case EmbeddedResource.Properties_Resources_zh_CN_resx:
                    return "Lorvenex.Properties.Resources.zh-CN.resx";
                case EmbeddedResource.Properties_Resources_zh_resx:
                    return "Lorvenex.Properties.Resources.zh.resx";
            }
            // Reached by any value that no case matches, such as an int cast to EmbeddedResource
            // or a member added to the enum without a case here; the switch has no default branch.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// EmbeddedResourceAssetsTrafoData covers only the two TrafoData files, with shorter member
        /// names, and resolves them to the same manifest names as the matching EmbeddedResource
        /// members.
        /// </summary>
        public static Stream GetStream(this EmbeddedResourceAssetsTrafoData resource)
        {
            return typeof(EmbeddedResources).Assembly.GetManifestResourceStream(GetResourceName(resource));
        }

        public static StreamReader GetReader(this EmbeddedResourceAssetsTrafoData resource)
        {
            return new StreamReader(typeof(EmbeddedResources).Assembly.GetManifestResourceStream(GetResourceName(resource)));
        }

        /// <summary>
        /// For example, S2PToCm25cg_bin gives "Lorvenex.Assets.TrafoData.S2PToCm25cg.bin", which is
        /// the same string that EmbeddedResource.Assets_TrafoData_S2PToCm25cg_bin gives.
        /// </summary>
        public static string GetResourceName(this EmbeddedResourceAssetsTrafoData resource)
        {
            switch (resource)
            {
                case EmbeddedResourceAssetsTrafoData.S2PToCm2500c_bin:
                    return "Lorvenex.Assets.TrafoData.S2PToCm2500c.bin";
                case EmbeddedResourceAssetsTrafoData.S2PToCm25cg_bin:
                    return "Lorvenex.Assets.TrafoData.S2PToCm25cg.bin";
            }
            // Any value other than the two cased members ends here, so the method returns a name
            // or throws and never returns null.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// EmbeddedResourceProperties covers the Properties resources, the number-range file plus
        /// the neutral and culture Resources files, and routes through its own GetResourceName
        /// overload.
        /// </summary>
        public static Stream GetStream(this EmbeddedResourceProperties resource)
        {
            return typeof(EmbeddedResources).Assembly.GetManifestResourceStream(GetResourceName(resource));
        }

        public static StreamReader GetReader(this EmbeddedResourceProperties resource)
        {
            return new StreamReader(typeof(EmbeddedResources).Assembly.GetManifestResourceStream(GetResourceName(resource)));
        }

        /// <summary>
        /// For example, Resources_zh_CN_resx gives "Lorvenex.Properties.Resources.zh-CN.resx", with
        /// the hyphen restored from the underscore in the member name.
        /// </summary>
        public static string GetResourceName(this EmbeddedResourceProperties resource)
        {
            switch (resource)
            {
                case EmbeddedResourceProperties.NumberRangeResources_resx:
                    return "Lorvenex.Properties.NumberRangeResources.resx";
                case EmbeddedResourceProperties.Resources_resx:
                    return "Lorvenex.Properties.Resources.resx";
                case EmbeddedResourceProperties.Resources_de_resx:
                    return "Lorvenex.Properties.Resources.de.resx";
                case EmbeddedResourceProperties.Resources_es_resx:
                    return "Lorvenex.Properties.Resources.es.resx";
                case EmbeddedResourceProperties.Resources_fr_resx:
                    return "Lorvenex.Properties.Resources.fr.resx";
                case EmbeddedResourceProperties.Resources_it_resx:
                    return "Lorvenex.Properties.Resources.it.resx";
                case EmbeddedResourceProperties.Resources_ja_resx:
                    return "Lorvenex.Properties.Resources.ja.resx";
                case EmbeddedResourceProperties.Resources_ru_resx:
                    return "Lorvenex.Properties.Resources.ru.resx";
                case EmbeddedResourceProperties.Resources_zh_CN_resx:
                    return "Lorvenex.Properties.Resources.zh-CN.resx";
                case EmbeddedResourceProperties.Resources_zh_resx:
                    return "Lorvenex.Properties.Resources.zh.resx";
            }
            // As in the other overloads, an unmatched value throws here, so a member added to
            // EmbeddedResourceProperties needs a case before it can be used.
            throw new InvalidOperationException();
        }
    }
}
