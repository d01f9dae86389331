/*
 * Identifies a board by a numeric id and a name. Equality and hashing use only the id, so two
 * instances with id 11 but different names are equal. The static constructor creates one shared
 * Mainboard instance with id 11.
 */
using System;
using Lorvenex.Internal;

namespace Lorvenex.Data
{
    public class SlaveBoardInfo : IEquatable<SlaveBoardInfo>
    {

        public string Name { get; private set; }
        public int Id { get; private set; }

        public static SlaveBoardInfo Mainboard { get; private set; }

        public SlaveBoardInfo(int id, string name)
        {
            Guard.ThrowArgumentNullException(name);

            Name = name;
            Id = id;
        }


        static SlaveBoardInfo()
        {
            Mainboard = new SlaveBoardInfo(11, "Mainboard");
        }

        public bool Equals(SlaveBoardInfo other)
        {
            if (other == null)
                return false;

            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            // Null, or any object that is not a SlaveBoardInfo, becomes null through the as cast
            // and compares unequal.
            return Equals(obj as SlaveBoardInfo);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }


        public override string ToString()
        {
            return $"{GetType()} {{Id={Id};Name={Name ?? string.Empty}}}";
        }
    }
}
