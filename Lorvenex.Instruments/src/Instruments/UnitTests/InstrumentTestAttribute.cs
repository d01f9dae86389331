/*
 * Marks a test class with the instrument family, and optionally subfamily, it targets; several may
 * be stacked, and derived classes inherit them.
 */
namespace Lorvenex.Instruments.UnitTests
{
    using System;

    using Lorvenex.Data.Communication;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class InstrumentTestAttribute : Attribute
    {
        public int? FamilyId { get; private set; }

        /// <summary>
        /// Null when the one-argument constructor is used.
        /// </summary>
        public int? SubFamilyId { get; private set; }

        public InstrumentTestAttribute(int familyId)
        {
            this.FamilyId = familyId;
        }

        public InstrumentTestAttribute(int familyId, int subFamilyId)
        {
            this.FamilyId = familyId;
            this.SubFamilyId = subFamilyId;
        }
    }
}
