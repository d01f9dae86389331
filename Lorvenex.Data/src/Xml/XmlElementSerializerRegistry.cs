using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// A repository for serializers that can be used for de-/serialzing xml data.
    /// </summary>
    /// <remarks>
    /// Serializers are registered based on the type they can deserialize and the element name they
    /// should be handling. Only one serializer can be registered for each pair of element name and 
    /// data type.
    /// </remarks>
    /// <example>
    /// Normally, you don't have to deal with the registry alltogether, as the <see cref="XmlElementWriter"/>
    /// defaults to the <see cref="CompleteRegistry"/> which contains all available serializers in this project.
    /// </example>
    public class XmlElementSerializerRegistry
    {
        private static XmlElementSerializerRegistry completeRegistry;

        /// <summary>
        /// Gets or sets the default serializers indexed by the type they can deserialize.
        /// </summary>
        /// <remarks>
        /// This property exists in order to be able to easily test the type-based dictionary
        /// in separation of the element-names-based dictionary and the version support.
        /// </remarks>
        private Dictionary<Type, XmlElementSerializer> SerializersByType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a struct that combines top level element type, element name and file version major for easier dictionary lookup.
        /// </summary>
        private Dictionary<ResponsibilityElementKey, XmlElementSerializer> SerializerByElement
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a tuple that combines element name, file version major as well as if the lookup ist allowed to default to highest existing version.
        /// </summary>
        Dictionary<Tuple<string, int, bool>, XmlElementSerializer> SerializerByElementName
        {
            get;
            set;
        }

        private object myLock = new object();

        static object myStaticLock = new object();

        /// <summary>
        /// Creates a new instance of the <see cref="XmlElementSerializerRegistry"/> class.
        /// </summary>
        public XmlElementSerializerRegistry()
        {
            this.SerializersByType = new Dictionary<Type, XmlElementSerializer>();
            this.SerializerByElement = new Dictionary<ResponsibilityElementKey, XmlElementSerializer>();
            this.SerializerByElementName = new Dictionary<Tuple<string, int, bool>, XmlElementSerializer>();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="XmlElementSerializerRegistry"/> class.
        /// </summary>
        /// <param name="serializer">
        /// The initial set of serializers (see <see cref="Add"/>) - may be <see langword="null"/>.
        /// </param>
        public XmlElementSerializerRegistry(IEnumerable<XmlElementSerializer> serializer) : this()
        {
            if (serializer != null)
            {
                foreach (var s in serializer)
                {
                    this.Add(s);
                }

                CheckRegistryIntegrity(this);
            }
        }

        /// <summary>
        /// Returns a list of all <see cref="XmlElementSerializer"/>s included in this 
        /// <see cref="XmlElementSerializerRegistry"/>.
        /// </summary>
        /// <returns>A list of all added <see cref="XmlElementSerializer"/>s.</returns>
        public IEnumerable<XmlElementSerializer> GetAllSerializer()
        {
            // Each serializer can sit under several keys (one per version or top-level type), so
            // Distinct() keeps each instance once.
            return this.SerializerByElement.Values.Distinct();
        }

        /// <summary>
        /// Finds a serializer which is capable of serializing <paramref name="element"/>.
        /// </summary>
        /// <param name="element">The element to find a serializer for.</param>
        /// <returns>A capable <see cref="XmlElementSerializer"/>, or <see langword="null"/>.</returns>
        public XmlElementSerializer FindSerializer(object element)
        {
            if (element == null)
            {
                return null;
            }
            else
            {
                return this.FindSerializer(element.GetType());
            }
        }

        /// <summary>
        /// Finds a serializer which is capable of serializing <paramref name="type"/>.
        /// </summary>
        /// <param name="type">The element to find a serializer for.</param>
        /// <returns>A capable <see cref="XmlElementSerializer"/>, or <see langword="null"/>.</returns>
        public XmlElementSerializer FindSerializer(Type type)
        {
            if (type == null)
            {
                return null;
            }

            // Only exact type keys are checked here; derived types are found through the recursion
            // below.
            var serializer = this.SerializersByType.ContainsKey(type) ? this.SerializersByType[type] : null;
            if (serializer == null)
            {
                // Walks up the base-type chain until a registered type is found; at object the
                // base type is null, so an unregistered type ends with null.
                serializer = this.FindSerializer(type.BaseType);
            }

            return serializer;
        }

        /// <summary>
        /// Find the deserializer responsible for <paramref name="element"/>.
        /// </summary>
        /// <param name="element">The element to find a serializer for.</param>
        /// <param name="defaultToHighest">Defaults to highest element version serializer when correct element version not found.</param>
        /// <returns>A capable <see cref="XmlElementSerializer"/>, or <see langword="null"/>.</returns>
        public XmlElementSerializer FindDeserializer(XElement element, bool defaultToHighest = false)
        {
            // The lock guards the lookup cache, which FindDeserializer fills on a miss; Dictionary
            // is not safe for concurrent writes.
            lock (myLock)
            {
                if (element == null)
                {
                    return null;
                }

                // Without an ambient context a fresh one is used, so TopLevelElement and
                // TopLevelVersion are null and only name-only keys can match.
                var context = Lorvenex.Internal.Scope<XmlSerializerContext>.Current ?? new XmlSerializerContext();

                string name = element.Name.LocalName;

                // The cache key combines the element name with the top-level type and whether a
                // version is set, so lookups under different contexts keep separate cache entries.
                var cacheName = name + "|" + (context.TopLevelElement != null ? context.TopLevelElement.AssemblyQualifiedName : string.Empty) + "|" + (context.TopLevelVersion != null ? "v" : string.Empty);
                var cacheKey = new Tuple<string, int, bool>(cacheName, context.TopLevelVersion != null ? context.TopLevelVersion.Major : 1, defaultToHighest);
                XmlElementSerializer deserializer;
                if (this.SerializerByElementName.TryGetValue(cacheKey, out deserializer))
                {
                    return deserializer;
                }

                // Candidate order sets precedence: top-level type plus version, top-level type
                // without version, any type plus version, then any type without version.
                var candidateKeys = new List<ResponsibilityElementKey>();

                // Test all combinations (topLevel x name) x (major, null), handling special cases:
                // In a first step ("semi-sloppy version matching") we do search for exact type match whether or not a version has been set.
                // If nothing found this way, in a second step we will search for any type match.
                if (context.TopLevelElement != null)
                {
                    // Go for strict version match where possible...
                    candidateKeys.Add(new ResponsibilityElementKey(context.TopLevelElement, name, context.TopLevelVersion == null ? (int?)null : context.TopLevelVersion.Major));
                    if (context.TopLevelVersion != null)
                    {
                        // ...but accept no specific version as a last resort.
                        candidateKeys.Add(new ResponsibilityElementKey(context.TopLevelElement, name, null));
                    }
                }
                // Go for strict version match where possible...
                candidateKeys.Add(new ResponsibilityElementKey(null, name, context.TopLevelVersion == null ? (int?)null : context.TopLevelVersion.Major));

                if (context.TopLevelVersion != null)
                {
                    // ...but accept no specific version as a last resort.
                    candidateKeys.Add(new ResponsibilityElementKey(null, name, null));
                }

                // find the first (e.g. most specific) candidate-serializer
                var key = candidateKeys.FirstOrDefault(k => this.SerializerByElement.ContainsKey(k));

                // test whether the xml element version came up, in case none of the above matched:
                if (key == ResponsibilityElementKey.EmptyKey)
                {
                    if (defaultToHighest)
                    {
                        // What if no serializer of the desired version exists?

                        // Find the highest version of the deserializer that could process this element:
                        var highest = this.SerializerByElement.Keys.Where(k => k.elementName == name && k.topLevelType == null).OrderByDescending(k => k.version).FirstOrDefault();
                        if (highest == ResponsibilityElementKey.EmptyKey)
                        {
                            return null;
                        }
                        key = highest;
                    }
                    else
                    {
                        // A miss is not cached, so later calls for the same element search again.
                        return null;
                    }
                }

                deserializer = this.SerializerByElement[key];
                // Add, not the indexer: this is only reached after a failed TryGetValue under the
                // same lock, so the key cannot already exist.
                this.SerializerByElementName.Add(cacheKey, deserializer);
                return deserializer;
            }
        }

        /// <summary>
        /// Gets all top level deserializer ordered by version that can parse this element.
        /// </summary>
        /// <param name="fromVersion">The start version to get deserializer from.</param>
        /// <param name="element">The element to find a serializer for.</param>
        /// <returns>Top level deserializer for the given element ordered by their versions.</returns>
        public IEnumerable<XmlElementSerializer> GetAllTopLevelDeserializer(int fromVersion, XElement element)
        {
            // This is an iterator, so the lock is taken on the first MoveNext, held between
            // yields, and released only when enumeration ends or is disposed.
            lock (myLock)
            {
                // Yields consecutive versions starting at fromVersion and stops at the first gap,
                // e.g. fromVersion 2 with versions 1 to 4 registered yields 2, 3 and 4.
                var version = fromVersion;
                var key = new ResponsibilityElementKey(null, element.Name.LocalName, version);

                while (this.SerializerByElement.ContainsKey(key))
                {
                    yield return this.SerializerByElement[key];
                    version++;
                    key = new ResponsibilityElementKey(null, element.Name.LocalName, version);
                }
            }
        }

        /// <summary>
        /// Gets a shared (and lazy loaded) instance of a registry containing all the serializers we are aware of.
        /// </summary>
        public static XmlElementSerializerRegistry CompleteRegistry
        {
            get
            {
                // Lazy creation under a static lock, so concurrent first calls build the registry
                // only once.
                lock (myStaticLock)
                {
                    if (completeRegistry == null)
                    {
                        completeRegistry = new XmlElementSerializerRegistry();
                        // Scans only this assembly, and only types carrying SerializerAttribute
                        // directly, since inherit is false.
                        var types = from t in typeof(XmlElementSerializerRegistry).Assembly.GetTypes()
                                    let attributes = t.GetCustomAttributes(typeof(SerializerAttribute), false)
                                    where attributes != null && attributes.Length > 0
                                    select t;
                        var requiredBaseType = typeof(XmlElementSerializer);
                        foreach (var t in types)
                        {
                            // Make sure that we are using only XmlSerializer classes for Serializer attributes in order to get meaningful exception messages
                            if (!requiredBaseType.IsAssignableFrom(t))
                            {
                                throw new InvalidOperationException("The serializer '" + t.FullName + "' is not derived from '" + requiredBaseType.FullName + "'. ");
                            }

                            // Every attributed serializer needs a public parameterless
                            // constructor, or Activator throws here.
                            var element = (XmlElementSerializer)Activator.CreateInstance(t);
                            completeRegistry.Add(element);
                        }

                        // Runs only after all types are added, since a gap check on a half-filled
                        // registry would fail.
                        CheckRegistryIntegrity(completeRegistry);
                    }

                    return completeRegistry;
                }
            }
        }

        /// <summary>
        /// Adds another element serializer to this registry.
        /// </summary>
        /// <param name="serializer">The serializer to be added.</param>
        /// <exception cref="InvalidOperationException">Another <see cref="XmlElementSerializer"/> has already been registered.</exception>
        protected void Add(XmlElementSerializer serializer)
        {
            this.CheckSerializerValidity(serializer);

            IList<SerializerVersionAttribute> versionAttributes;
            int? existingMax;
            int? newMax;

            // Type lookups keep one serializer per type: the one with the highest version wins,
            // and on a tie or null version the first one added stays.
            if (this.SerializersByType.ContainsKey(serializer.ElementType))
            {
                // Overwrite deserializer to ensure highest version deserializer stays in cache for most their target type.
                existingMax = this.GetMaxSupportedVersion(this.SerializersByType[serializer.ElementType]);
                newMax = this.GetMaxSupportedVersion(serializer);

                if (existingMax < newMax)
                {
                    this.SerializersByType[serializer.ElementType] = serializer;
                }
            }
            else
            {
                this.SerializersByType.Add(serializer.ElementType, serializer);
            }

            versionAttributes = GetSerializerVersionAttributes(serializer);

            // When no version attribute is set for serializer just add to dictionary by element name (e.g. sub elements which are identical in all versions).
            if (!versionAttributes.Any())
            {
                // Dictionary.Add throws on a duplicate key, so two unversioned serializers with
                // the same element name cannot both be registered.
                this.SerializerByElement.Add(new ResponsibilityElementKey(null, serializer.ElementName, null), serializer);
                return;
            }

            // When one or more version attribute is applied:
            // Assert each version mentioned to the dictionary by element name and version along with its target type.
            foreach (var versionAttribute in versionAttributes)
            {
                // Without explicit specified versions
                if (versionAttribute.Versions == null || !versionAttribute.Versions.Any())
                {
                    // A null or empty version list registers the serializer for every version of
                    // its top-level type (or of any type when that is null).
                    this.SerializerByElement.Add(new ResponsibilityElementKey(versionAttribute.TopLevelType, serializer.ElementName, null), serializer);
                }
                // With explicit versions.
                else
                {
                    foreach (var v in versionAttribute.Versions)
                    {
                        this.SerializerByElement.Add(new ResponsibilityElementKey(versionAttribute.TopLevelType, serializer.ElementName, v), serializer);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the serializer validity.
        /// </summary>
        /// <param name="serializer">The xml serializer.</param>
        /// <exception cref="System.InvalidOperationException">
        /// The serializer ' + serializer.GetType().FullName + ' is a top level serializer for a type that is not implementing 'IVersioned'. Implement that interface on top level types.
        /// or
        /// The serializer ' + serializer.GetType().FullName + ' is a top level serializer without the mandatory SerializerVersionAttribute, please add one.
        /// or
        /// The serializer ' + serializer.GetType().FullName + ' is a top level serializer with a SerializerVersionAttribute for all versions. Only specific versions are allowed on a top level serializer.
        /// or
        /// The serializer ' + serializer.GetType().FullName + ' is a top level serializer with a SerializerVersionAttribute for a specific type. Only all types are allowed on a top level serializer.
        /// </exception>
        private void CheckSerializerValidity(XmlElementSerializer serializer)
        {
            // Make sure that each top level has the mandatory version attribute 
            if (serializer.IsTopLevelParser)
            {
                // Only interfaces declared on the element type or its bases count; top-level types
                // must implement IVersioned.
                if (!serializer.ElementType.GetInterfaces().Contains(typeof(IVersioned)))
                {
                    throw new InvalidOperationException(string.Format("The serializer {0} is a top level serializer for a type that is not implementing 'IVersioned'. Implement that interface on top level types.", serializer.GetType().FullName));
                }

                var versionAttributes = GetSerializerVersionAttributes(serializer);

                if (!versionAttributes.Any())
                {
                    throw new InvalidOperationException(string.Format("The serializer {0} is a top level serializer without the mandatory SerializerVersionAttribute, please add one.", serializer.GetType().FullName));
                }

                foreach (var attribute in versionAttributes)
                {
                    // Top-level serializers must list explicit versions and must not name a
                    // top-level type, so they always register under (null, name, version) keys,
                    // which the version chain and GetAllTopLevelDeserializer use.
                    if (attribute.Versions == null || !attribute.Versions.Any())
                    {
                        throw new InvalidOperationException(string.Format("The serializer {0} is a top level serializer with a SerializerVersionAttribute for all versions. Only specific versions are allowed on a top level serializer.", serializer.GetType().FullName));
                    }

                    if (attribute.TopLevelType != null)
                    {
                        throw new InvalidOperationException(string.Format("The serializer {0} is a top level serializer with a SerializerVersionAttribute for a specific type. Only all types are allowed on a top level serializer.", serializer.GetType().FullName));
                    }
                }
            }
        }

        /// <summary>
        /// Checks the registry integrity.
        /// </summary>
        /// <param name="registry">The registry to check.</param>
        /// <exception cref="System.InvalidOperationException">
        /// The serializer-chain of a top level element has a version gap.
        /// </exception>
        private static void CheckRegistryIntegrity(XmlElementSerializerRegistry registry)
        {
            // Make sure that serializer chain for all top level elements is continues (e.g. no versions gap)
            var topLevelElements = from s in registry.SerializerByElement
                                   where s.Value.IsTopLevelParser
                                   group s by s.Key.elementName;

            foreach (var topLevelElement in topLevelElements)
            {
                // Versions must run 1, 2, 3 with no gaps: with versions 1, 2 and 4 the third entry
                // expects 3 and throws.
                var version = 0;

                foreach (var s in topLevelElement.OrderBy(s => s.Key.version))
                {
                    version++;

                    if (s.Key.version != version)
                    {
                        throw new InvalidOperationException(string.Format("The serializer-chain for the element {0} is broken because no serializer exists for version {1}.", topLevelElement.Key, version));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the serializer version attributes.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>The serializer version attributes.</returns>
        private static IList<SerializerVersionAttribute> GetSerializerVersionAttributes(XmlElementSerializer serializer)
        {
            // Attribute.GetCustomAttributes includes inherited attributes, so a serializer also
            // takes on version attributes declared on its base classes.
            return ((SerializerVersionAttribute[])Attribute.GetCustomAttributes(serializer.GetType(), typeof(SerializerVersionAttribute))).ToList();
        }

        /// <summary>
        /// Gets the maximum supported version for the given serializer.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>The maximum supported version of the serializer.</returns>
        private int? GetMaxSupportedVersion(XmlElementSerializer serializer)
        {
            var attributes = GetSerializerVersionAttributes(serializer);

            if (attributes == null || !attributes.Any())
            {
                return null;
            }
            
            // Attributes without versions add nothing; if no versions are listed at all,
            // DefaultIfEmpty gives null as the maximum.
            return attributes.SelectMany(a => a.Versions.Cast<int?>()).DefaultIfEmpty().Max();
        }

        /// <summary>
        /// Dictionary key made of top-level type, element name and version; a null in the type or
        /// version means any type or any version.
        /// </summary>
        private struct ResponsibilityElementKey
        {
            /// <summary>
            /// Gets the element name.
            /// </summary>
            public readonly string elementName;

            /// <summary>
            /// Gets the top level type.
            /// </summary>
            public readonly Type topLevelType;

            /// <summary>
            /// Gets the version.
            /// </summary>
            public readonly int? version;

            public ResponsibilityElementKey(Type topLevelType, string elementName, int? version)
            {
                this.topLevelType = topLevelType;
                this.elementName = elementName;
                this.version = version;
            }

            /// <summary>
            /// Returns a value that indicates whether this instance is equal to a specified object.
            /// </summary>
            /// <param name="other">An object to compare with this instance.</param>
            /// <returns>
            /// The return value has the following meanings: Value Meaning true
            /// <paramref name="other" /> is an instance of the same type as this instance and has the same value as this
            /// instance. false <paramref name="other" /> is not the same type as this instance or does not have the same
            /// value.
            /// </returns>
            public bool Equals(ResponsibilityElementKey other)
            {
                return object.Equals(this.topLevelType, other.topLevelType) && string.Equals(this.elementName, other.elementName) && this.version == other.version;
            }

            /// <summary>
            /// Returns a value that indicates whether this instance is equal to a specified object.
            /// </summary>
            /// <param name="obj">An object to compare with this instance.</param>
            /// <returns>
            /// The return value has the following meanings: Value Meaning true
            /// <paramref name="obj" /> is an instance of the same type as this instance and has the same value as this
            /// instance. false <paramref name="obj" /> is not the same type as this instance or does not have the same value.
            /// </returns>
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                return obj is ResponsibilityElementKey && Equals((ResponsibilityElementKey)obj);
            }

            /// <summary>
            /// Returns the hash code for this instance.
            /// </summary>
            /// <returns>
            /// A 32-bit signed integer that is the hash code for this instance.
            /// </returns>
            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines the three fields with the factor 397; null fields hash to 0, so
                    // EmptyKey hashes to 0.
                    return (((this.topLevelType != null ? this.topLevelType.GetHashCode() : 0) * 397) ^ (this.elementName != null ? this.elementName.GetHashCode() : 0)) * 397 ^ this.version.GetHashCode();
                }
            }

            public static bool operator ==(ResponsibilityElementKey left, ResponsibilityElementKey right)
            {
                return left.Equals(right);
            }

            public static bool operator !=(ResponsibilityElementKey left, ResponsibilityElementKey right)
            {
                return !left.Equals(right);
            }

            public override string ToString()
            {
                if (EmptyKey == this)
                {
                    return "EmptyKey";
                }

                return string.Format("{0}: ({1}, {2})", this.elementName, this.topLevelType == null ? "*" : this.topLevelType.Name, this.version.HasValue ? this.version.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : "*");
            }

            /// <summary>
            /// Empty key is returned when key not found in dictionary.
            /// </summary>
            public static readonly ResponsibilityElementKey EmptyKey = new ResponsibilityElementKey(null, null, null);
        }
    }
}
