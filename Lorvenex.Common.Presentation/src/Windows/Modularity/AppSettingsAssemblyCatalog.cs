using Lorvenex;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using This;
using This.Internal;

namespace Lorvenex.Windows.Modularity
{
    /// <summary>
    /// Catalog of assemblies that are referenced in app settings.
    /// </summary>
    /// <example><code>
    ///  &lt;add key="PLUGIN.1" value="TestExE.exe"/&gt;
    ///  &lt;add key="PLUGIN.MAIL" value="MailPlugin.dll"/&gt;
    /// </code></example>
    public class AppSettingsAssemblyCatalog : AssemblyCatalog
    {
        /// <summary>
        /// Defines the starting name of keys that plugin assemblies are registered with.
        /// </summary>
        private readonly string startName;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSettingsAssemblyCatalog"/> class.
        /// Uses to "PLUGIN" as key.
        /// </summary>
        public AppSettingsAssemblyCatalog()
        {
            this.startName = "PLUGIN";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSettingsAssemblyCatalog"/> class.
        /// </summary>
        /// <param name="key">The key to get the plugin assemblies from.</param>
        public AppSettingsAssemblyCatalog(string key)
        {
            Guard.ThrowArgumentNullException(key);

            if (String.IsNullOrEmpty(key))
            {
                throw new ArgumentException();
            }

            this.startName = key;
        }

        /// <summary>
        /// Keys starting with the prefix are read first, then keys starting with "RELEASE." plus
        /// the prefix.
        /// </summary>
        public override IEnumerable<string> GetAssemblyPaths()
        {
            var flowClient = this.GetConfigPluginNames(startName);
            // With the default prefix this matches keys such as "RELEASE.PLUGIN.MAIL".
            var release = this.GetConfigPluginNames($"RELEASE.{startName}");
            return flowClient.Concat(release);
        }



        /// <summary>
        /// Key matching is a case-insensitive prefix test, so "PLUGIN" also matches "PLUGINS.X".
        /// Values are resolved against the application base directory, and entries whose file does
        /// not exist are dropped here.
        /// </summary>
        private IEnumerable<string> GetConfigPluginNames(string startName)
        {
            return from n in ConfigurationManager.AppSettings.AllKeys
                   where n.StartsWith(startName, StringComparison.InvariantCultureIgnoreCase)
                   select ConfigurationManager.AppSettings[n] into f
                   select Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f) into localfilePath
                   where File.Exists(localfilePath)
                   select localfilePath;
        }
    }
}
