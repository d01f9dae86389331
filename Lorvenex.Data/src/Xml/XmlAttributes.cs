/*
 * Defines the class attributes used to mark serializer types and to tag them with the format
 * versions they apply to, optionally tied to a top-level type.
 */
using System;

namespace Lorvenex.Data.Xml {

    /// <summary>
    /// Inherited is true, so subclasses of a marked serializer carry the mark too. Only one may be
    /// applied per class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class SerializerAttribute : Attribute {
        public SerializerAttribute() {
        }
    }

    /// <summary>
    /// AllowMultiple is true, so one class can list several version sets, each for a different
    /// top-level type. Subclasses do not inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public sealed class SerializerVersionAttribute : Attribute {
        public Type TopLevelType { get; private set; }
        public int[] Versions { get; private set; }

        public SerializerVersionAttribute(Type topLevelType, int[] versions) {
            this.TopLevelType = topLevelType;
            this.Versions = versions;
        }

        /// <summary>
        /// TopLevelType stays null with this constructor and the next.
        /// </summary>
        public SerializerVersionAttribute(int[] versions) {
            this.Versions = versions;
        }

        /// <summary>
        /// A single version is wrapped in a one-element array, so Versions is always an array,
        /// whichever constructor is used.
        /// </summary>
        public SerializerVersionAttribute(int version) {
            this.Versions = new[] { version };
        }
    }
}
