/*
 * Mutable pair of a Version and a Type for the top-level element.
 */
using System;

namespace Lorvenex.Data.Xml
{
    public class XmlSerializerContext
    {
        public Version TopLevelVersion { get; set; }
        public Type TopLevelElement { get; set; }
    }
}
