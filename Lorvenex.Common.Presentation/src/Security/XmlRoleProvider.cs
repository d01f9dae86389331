namespace Lorvenex.Security
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Linq;
	using Microsoft.Extensions.Logging;
    using System.Xml.Linq;
    using This.Internal;
    using Lorvenex.Logging;
    using Lorvenex.Security.Cryptography;

    /// <summary>
    /// Configuration sections:
    /// <code>
    /// <configSections>
    ///   <section name="LorvenexSecurity" type="Lorvenex.Configuration.XmlConfigurationSectionHandler, Lorvenex.Common" />
    /// </configSections>
    /// 
    /// <LorvenexSecurity>
    ///   <Roles>
    ///     <Role Name="Administrator" IsAdmin="true" Password="XYZ">
    ///       <Capability Name="Shift" />
    ///       <Capability Name="Delete Models" />
    ///       <Capability Name="Load Models" />
    ///       <Capability Name="Save Models" />
    ///       <Capability Name="Read Models" />
    ///       <Capability Name="Read Curves" />
    ///       <Capability Name="Read/Update Model Default Values" />
    ///       <Capability Name="Read/Update OP Credit Configuration" />
    ///       <Capability Name="Import/Export" />
    ///       <Capability Name="Export Excel Reports" />
    ///       <Capability Name="PEV Model" />
    ///       <Capability Name="Run Simulations" />
    ///       <Capability Name="Reference Simulations" />
    ///       <Capability Name="Instrument Selection" />
    ///       <Capability Name="Modify Tenor Table Point Labels" />
    ///       <Capability Name="Tenor Editor " />
    ///       <Capability Name="Delete Tenor Groups" />
    ///       <Capability Name="Save Tenor Groups" />
    ///       <Capability Name="Load Tenor Groups/Scenarios" />
    ///       <Capability Name="Save Scenarios" />
    ///       <Capability Name="Delete Scenarios" />
    ///       <Capability Name="Scenario Tool" />
    ///       <Capability Name="Scenario Tool-Keyboard Shortcuts" />
    ///       <Capability Name="Realtime Simulation" />
    ///       <Capability Name="Swap Rate " />
    ///       <Capability Name="Names DB Export/Import" />
    ///       <Capability Name="Load ISINs" />
    ///       <Capability Name="Edit ISINs" />
    ///       <Capability Name="Save ISINs" />
    ///       <Capability Name="Load Index" />
    ///       <Capability Name="Edit Index" />
    ///       <Capability Name="Save Index" />
    ///       <Capability Name="Account Options" />
    ///       <Capability Name="Markit Settings" />
    ///       <Capability Name="Convert Scenario to SEOL" />
    ///       <Capability Name="Canc+Taux Recalc" />
    ///       <Capability Name="Stop file Generation" />
    ///       <Capability Name="Nombre decimale affiches" />
    ///       <Capability Name="Model Generator" />
    ///       <Capability Name="Change Time" />
    ///       <Capability Name="Change Date" />
    ///       <Capability Name="Change Date Period Combo Box" />
    ///       <Capability Name="Calibration" />
    ///       <Capability Name="Swap Rate Calibration" />
    ///       <Capability Name="Caplet Stripper" />
    ///       <Capability Name="Decaller une courbe" />
    ///       <Capability Name="Edit Calibration" />
    ///       <Capability Name="Calibration Results" />
    ///       <Capability Name="Credit Curve Calibration" />
    ///       <Capability Name="Clone Curve" />
    ///       <Capability Name="Set Curve Value To Zero" />
    ///       <Capability Name="Increase Curve" />
    ///       <Capability Name="Increase Credit Curve" />
    ///       <Capability Name="InputCalibration Module - Tenor Points" />
    ///       <Capability Name="InputCalibration Module - Market Data" />
    ///       <Capability Name="Solve Market Makers" />
    ///       <Capability Name="Modify Swap Rate Attribute" />
    ///       <Capability Name="Modify Futures Price Attribute" />
    ///       <Capability Name="Calibration Output Folder" />
    ///       <Capability Name="Change Tenor Table" />
    ///       <Capability Name="Change Risk Factor Mapping Version Date" />
    ///       <Capability Name="Change Risk Factor Mapping" />
    ///       <Capability Name="Calibrate Market Maker Data " />
    ///       <Capability Name="Force Caplet Vol Calibration" />
    ///       <Capability Name="Validate Data Structure" />
    ///       <Capability Name="Import Swap Rate" />
    ///       <Capability Name="Export Swap Rate" />
    ///       <Capability Name="Import Ir Default Values" />
    ///       <Capability Name="Export Credit Session" />
    ///       <Capability Name="Export Credit Forward" />
    ///       <Capability Name="Export Credit Forward Factor" />
    ///       <Capability Name="Export Credit Volatility" />
    ///       <Capability Name="Export Credit Correlation" />
    ///       <Capability Name="IR Model Creation" />
    ///       <Capability Name="Settings.ini Creation" />
    ///       <Capability Name="FXInputs.ini" />
    ///       <Capability Name="InputDefaultValue.ini" />
    ///       <Capability Name="Riskfactor Mapping.ini" />
    ///       <Capability Name="tenor.ini" />
    ///       <Capability Name="Input Files Generation" />
    ///       <Capability Name="Display Git update" />
    ///       <Capability Name="Modifications Manager" />
    ///       <Capability Name="Input Files Overwrite" />
    ///       <Capability Name="Allow Manual Models Update From Database" />
    ///       <Capability Name="Edit Date" />
    ///       <Capability Name="saveAdmin" />
    ///       <Capability Name="loadModels" />
    ///       <Capability Name="saveModels" />
    ///       <Capability Name="loadGroups" />
    ///       <Capability Name="saveTenorTables" />
    ///       <Capability Name="saveScenario" />
    ///       <Capability Name="settings" />
    ///       <Capability Name="shift" />
    ///       <Capability Name="other" />
    ///       <Capability Name="UltimatePreProcess" />
    ///       <Capability Name="Edit Markets" />
    ///       <Capability Name="Edit Markets Update" />
    ///       <Capability Name="Edit Markets Deactivate" />
    ///       <Capability Name="Edit Markets Activate" />
    ///       <Capability Name="Edit Markets Force Market" />
    ///       <Capability Name="Edit Markets Demote Market" />
    ///       <Capability Name="Edit Markets History" />
    ///       <Capability Name="Edit FX" />
    ///       <Capability Name="Edit FX Update" />
    ///       <Capability Name="Edit FX Deactivate" />
    ///       <Capability Name="Edit FX Activate" />
    ///       <Capability Name="Import FX from flat file" />
    ///     </Role>
    ///     <Role Name="Risk Quant Computation" IsAdmin="false" IsDefault="false" Password="">
    ///       <Capability Name="Modify Swap Rate Attribute" />
    ///       <Capability Name="Modify Futures Price Attribute" />
    ///       <Capability Name="Execute Code" />
    ///       <Capability Name="Launch Server Python Scripts" />
    ///       <Capability Name="Risk Quant Computation" />
    ///       <Capability Name="Import Node XRR Curves" />
    ///       <Capability Name="Results Reporting" />
    ///       <Capability Name="Recalc Capabilities" />
    ///       <Capability Name="Launch Server Calibration" />
    ///       <Capability Name="Launch Matlab Calibration" />
    ///       <Capability Name="API para Fábrica" />
    ///       <Capability Name="API REST para Fábrica" />
    ///       <Capability Name="Import FX TENORS curves" />
    ///       <Capability Name="Import FX XRR curves" />
    ///       <Capability Name="Cancelacion" />
    ///       <Capability Name="IR Model Creation" />
    ///       <Capability Name="AdvancedUser" />
    ///       <Capability Name="BackendDeveloper" />
    ///     </Role>
    ///   </Roles>
    /// </LorvenexSecurity>
    /// </code>
    /// </summary>
    public static class XmlRoleProvider
    {
        #region CONSTANTS

        /// <summary>
        /// The name of the root element.
        /// </summary>
        private const string RootElementName = "Roles";

        #endregion
        #region FIELDS

        /// <summary>
        /// A logger for tracing purposes.
        /// </summary>
        private static ILogger logger;

        #endregion
        #region CONSTRUCTORS

        /// <summary>
        /// Initializes the static members of the <see cref="XmlRoleProvider" /> class.
        /// </summary>
        static XmlRoleProvider()
        {
            // The static constructor runs before any static member is used, so every method can
            // log through this shared logger without a null check.
            logger = LoggerManager.CreateLogger(typeof(XmlRoleProvider));
        }

        #endregion
        #region METHODS

        /// <summary>
        /// Loads roles from the given xml file.
        /// </summary>
        /// <param name="manager">The role manager.</param>
        /// <param name="filePath">The xml file.</param>
        /// <param name="elementName">The element name to find from the xml root.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="manager" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// or
        /// <paramref name="filePath" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// or
        /// <paramref name="elementName" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        public static void AddRoles(RoleManager manager, string filePath, string elementName)
        {
            // The argument checks sit outside the try block, so a null argument is thrown without
            // being logged as an xml exception.
            Guard.ThrowArgumentNullException(manager);
            Guard.ThrowArgumentNullException(filePath);
            Guard.ThrowArgumentNullException(elementName);

            // Failures are logged at debug level and rethrown with "throw;", which keeps the
            // original exception type and stack trace for the caller.
            try
            {
                // XDocument.Load throws on a missing file or malformed XML, and in that case no
                // roles are added to the manager.
                var document = XDocument.Load(filePath);
                AddRoles(manager, document, elementName);
            }
            catch (Exception exception)
            {
                logger.LogDebug(exception, "Exception reading xml.");
                throw;
            }
        }

        /// <summary>
        /// Loads roles from the given xml file.
        /// </summary>
        /// <param name="manager">The role manager.</param>
        /// <param name="filePath">The xml file.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="manager" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// or
        /// <paramref name="filePath" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        public static void LoadRoles(RoleManager manager, string filePath)
        {
            // The "Roles" element may be the document root or nested anywhere below it, because
            // the lookup uses DescendantsAndSelf.
            AddRoles(manager, filePath, RootElementName);
        }

        /// <summary>
        /// Saves the roles to the given xml file.
        /// </summary>
        /// <param name="manager">The role manager.</param>
        /// <param name="filePath">The xml file.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="manager" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// or
        /// <paramref name="filePath" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        public static void SaveRoles(RoleManager manager, string filePath)
        {
            // As in AddRoles, null arguments are rejected before the try block and are not logged.
            Guard.ThrowArgumentNullException(manager);
            Guard.ThrowArgumentNullException(filePath);

            try
            {
                // GetDirectoryName returns an empty string for a bare name such as "roles.xml". No
                // folder is created then, and the file is written relative to the current
                // directory.
                var directory = Path.GetDirectoryName(filePath);

                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                var document = new XDocument();

                // The root is always "Roles", so LoadRoles can read this file back. Roles and
                // capabilities with blank names are left out, as AddRoles would skip them on
                // reload. A null password is written as an empty attribute, so it reads back as ""
                // rather than null. IsDefault is written as "true" or "false", which the bool?
                // cast in IsDefaultRole accepts.
                document.Add(new XElement(RootElementName,
                    manager.Roles.Where(
                        r => !string.IsNullOrWhiteSpace(r.Name)).Select(r => new XElement("Role",
                            new XAttribute("Name", r.Name),
                            new XAttribute("IsAdmin", r.IsAdmin),
                            new XAttribute("IsDefault", r.IsDefault),
                            new XAttribute("Password", r.Password ?? string.Empty),
                            r.Capabilities.Where(c => !string.IsNullOrWhiteSpace(c)).Select(c =>
                                new XElement("Capability", new XAttribute("Name", c)))))));

                // Save replaces any existing file at filePath.
                document.Save(filePath);
            }
            catch (Exception exception)
            {
                logger.LogDebug(exception, "Exception reading xml.");
                throw;
            }
        }

        /// <summary>
        /// Loads roles from configuration section.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static void AddRolesFromConfiguration(RoleManager manager)
        {
            // A missing, unparsable or undecryptable section comes back as null and is treated as
            // having no roles, not as an error.
            var document = GetConfigurationSection();

            // No security configuration section
            if (document == null)
            {
                return;
            }

            AddRoles(manager, document, RootElementName);
        }

        /// <summary>
        /// Loads roles from configuration section.
        /// </summary>
        /// <param name="manager">The role manager.</param>
        /// <param name="adminCapabilities">The admin capabilities assigned to admin roles.</param>
        public static void AddRolesFromConfiguration(RoleManager manager, string[] adminCapabilities)
        {
            // Admin capabilities are applied only when a section was found. Without one, this
            // overload returns before touching the manager.
            var document = GetConfigurationSection();

            // No security configuration section
            if (document == null)
            {
                return;
            }

            // Roles must be added first so that admin roles from this section exist when
            // capabilities are assigned below.
            AddRoles(manager, document, RootElementName);

            // adminCapabilities must not be null. An empty array leaves admin roles with only the
            // capabilities read from the XML.
            if (0 < adminCapabilities.Length)
            {
                // ToList is needed for List.ForEach. Every role flagged IsAdmin in the manager
                // receives this array, including roles added by earlier calls.
                manager.Roles.Where(r => r.IsAdmin).ToList().ForEach(r => r.SetCapabilities(adminCapabilities));
            }
        }

        /// <summary>
        /// Loads roles from the given xml document.
        /// </summary>
        /// <param name="manager">The role manager.</param>
        /// <param name="document">The xml document.</param>
        /// <param name="elementName">The element name that contains the roles.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="manager" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// or
        /// <paramref name="document" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// or
        /// <paramref name="elementName" /> is a null reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        public static void AddRoles(RoleManager manager, XDocument document, string elementName)
        {
            Guard.ThrowArgumentNullException(manager);
            Guard.ThrowArgumentNullException(document);
            Guard.ThrowArgumentNullException(elementName);

            // An empty or whitespace element name adds nothing and logs nothing.
            if (string.IsNullOrWhiteSpace(elementName) || string.IsNullOrEmpty(elementName))
            {
                return;
            }

            // Only the first match in document order is used, and it may be the root itself. A
            // later "Roles" element elsewhere in the document is ignored.
            var rolesElement = document.Root.DescendantsAndSelf(elementName).FirstOrDefault();

            if (rolesElement == null)
            {
                // A missing element is a warning rather than an exception, so the caller gets no
                // roles and no error.
                logger.LogWarning("Element '" + elementName + "' not found in the given xml document");
                return;
            }

            AddRoles(manager, rolesElement);
        }

        /// <summary>
        /// Loads roles from the given xml root element.
        /// </summary>
        /// <param name="manager">The role manager.</param>
        /// <param name="root">The xml root element that contains the roles.</param>
        /// <exception cref="ArgumentNullException"><para><paramref name="manager" /> is a null reference (<c>Nothing</c> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="root" /> is a null reference (<c>Nothing</c> in Visual Basic).</para></exception>
        public static void AddRoles(RoleManager manager, XElement root)
        {
            Guard.ThrowArgumentNullException(manager);
            Guard.ThrowArgumentNullException(root);

            // Each Select wraps the previous anonymous object, so "a.a.a.a.roleName" reaches back
            // four levels. These chains must be adjusted if a step is added or removed. The filter
            // comes after the attribute reads, so a role without a name still logs its warning in
            // GetRole. Malformed IsDefault or IsAdmin text throws during enumeration, even on a
            // role that is later filtered out.
            var roles = root.Elements("Role")
                            .Select(r => new { r, roleName = GetRole(r) })          // A role must have a name
                            .Select(a => new { a, isDefault = IsDefaultRole(a.r) }) // IsDefault is optional, default = false
                            .Select(a => new { a, isAdmin = IsAdminRole(a.a.r) })   // IsAdmin is optional, default = false
                            .Select(a => new { a, password = GetPassword(a.a.a.r) })  // Password is optional, default = null
                            .Where(a => a.a.a.a.roleName != null)
                            .Select(a => new { a, capabilities = GetCapabilities(a.a.a.a.roleName, a.a.a.a.r.Elements("Capability")) }) // foreach role with a name, get the capabilities
                            .Select(a => new Role(a.a.a.a.a.roleName, a.capabilities) { IsDefault = a.a.a.a.isDefault, IsAdmin = a.a.a.isAdmin, Password = a.a.password });           // create the role

            // The query is deferred, so attributes are read and warnings are logged only when
            // manager.AddRoles enumerates it.
            manager.AddRoles(roles);
        }

        /// <summary>
        /// Gets the configuration section.
        /// </summary>
        /// <returns>Returns the section; otherwise, <c>null</c>.</returns>
        [ExecutionAccess]
        private static XDocument GetConfigurationSection()
        {
            // The section is an XDocument only when it is declared with
            // XmlConfigurationSectionHandler. Any other handler result becomes null through "as",
            // which means no roles.
            var document = ConfigurationManager.GetSection("LorvenexSecurity") as XDocument;

            if (document == null || document.Root == null)
            {
                return null;
            }

            // Check whether the 'LorvenexSecurity' section was configured
            var root = document.Root.Descendants(RootElementName);

            // Descendants excludes the section root itself, so plain XML is recognised only when
            // "Roles" sits beneath the "LorvenexSecurity" element.
            if (root.Any())
            {
                return document;
            }

            // Check whether the 'LorvenexSecurity' section has an encrypted value
            if (string.IsNullOrWhiteSpace(document.Root.Value))
            {
                return null;
            }

            // Check whether the 'LorvenexSecurity' section is a valid xml value
            var value = document.Root.Value.Trim();

            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            try
            {
                // The trimmed text content of the section is decrypted and parsed as a new
                // document. It must contain a "Roles" element, or AddRoles only logs a warning.
                return XDocument.Parse(Crypter.Decrypt(value));
            }
            catch
            {
                // Any decryption or parse failure yields null, so the section is treated as absent
                // and nothing is logged here.
                return null;
            }
        }

        /// <summary>
        /// Gets the role from the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The role name; otherwise, <c>null</c> if the element does not contain a valid 'Name' attribute or the element is <c>null</c>.</returns>
        private static string GetRole(XElement element)
        {
            if (element == null)
            {
                return null;
            }

            // The name is used verbatim, not trimmed, so " Admin" and "Admin" are different roles.
            var nameAttribute = element.Attribute("Name")?.Value;

            if (string.IsNullOrEmpty(nameAttribute) || string.IsNullOrWhiteSpace(nameAttribute))
            {
                logger.LogWarning("Ignore role: missing attribute 'Name'.");
                return null;
            }

            return nameAttribute;
        }

        /// <summary>
        /// Determines whether the element represents role that is the default one when application is restarted.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <returns>
        ///   <c>true</c> if the specified element is the default role; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsDefaultRole(XElement element)
        {
            if (element == null)
            {
                return false;
            }

            // A missing attribute gives false. The cast accepts "true", "false", "1" or "0" in any
            // case and throws FormatException for any other text.
            return (bool?)element.Attribute("IsDefault") ?? false;
        }

        /// <summary>
        /// Determines whether the element represents the admin role.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <returns><c>true</c> if the specified element is the admin role; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsAdminRole(XElement element)
        {
            // Same parsing rules as IsDefault: missing means false, and unrecognised text throws.
            return element != null && ((bool?)element.Attribute("IsAdmin") ?? false);
        }

        /// <summary>
        /// Gets the password for element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The password attribute if it is present, <c>null</c> otherwise or if the element is <c>null</c>.</returns>
        private static string GetPassword(XElement element)
        {
            // An empty Password attribute yields "", which differs from a missing attribute, which
            // yields null.
            return element?.Attribute("Password")?.Value;
        }

        /// <summary>
        /// Gets the list of capabilities from the collection of elements.
        /// </summary>
        /// <param name="roleName">The role whose capabilities are loaded.</param>
        /// <param name="capabilities">The list of capabilities.</param>
        /// <returns>The list of capabilities from the given collection.</returns>
        private static IEnumerable<string> GetCapabilities(string roleName, IEnumerable<XElement> capabilities)
        {
            // Because this is an iterator, the null check runs on the first MoveNext, and a null
            // input gives an empty sequence.
            if (capabilities == null)
            {
                yield break;
            }

            foreach (var item in capabilities)
            {
                // Capability names are also kept verbatim, so "Swap Rate " with a trailing space
                // is not the same capability as "Swap Rate".
                var capabilityName = item.Attribute("Name")?.Value;

                if (string.IsNullOrEmpty(capabilityName) || string.IsNullOrWhiteSpace(capabilityName))
                {
                    // A nameless capability is skipped with a warning, and the remaining
                    // capabilities of the role are still returned.
                    logger.LogWarning("Ignore capability for role '" + roleName + "': missing attribute 'Name'.");
                }
                else
                {
                    yield return capabilityName;
                }
            }
        }

        #endregion
    }
}
