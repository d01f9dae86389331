/*
 * Maps a parameter set's angle value to its number-range id, which feeds both the base constructor
 * and the collection identifiers.
 */
using System;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEColorParameterSet : DeltaEColorParameterSet
    {
        public Spectro2ProfilerDeltaEColorParameterSet(StandardFascade standardFascade, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, int angle) : base(standardFascade, parent, propertyCollection, angle, CreateSpectro2ProfilerIdFromAngle(angle))
        {
        }

        internal static PropertyCollectionIdentifier CreateTamIdentifierFromAngle(int angle)
        {
            return new PropertyCollectionIdentifier(CreateSpectro2ProfilerIdFromAngle(angle));
        }

        /// <summary>
        /// Only three values are accepted: the D8 spin, D8 spex and 45-to-0 ids. Any other angle
        /// throws ArgumentException, so a parameter set with an unlisted angle cannot be
        /// constructed.
        /// </summary>
        internal static NumberRange.NumberRangeId CreateSpectro2ProfilerIdFromAngle(int angle)
        {
            if (NumberRange.Id_ColorParameterSetsD8Spin.Id == angle)
                return NumberRange.Id_ColorParameterSetsD8Spin;
            if (NumberRange.Id_ColorParameterSetsD8Spex.Id == angle)
                return NumberRange.Id_ColorParameterSetsD8Spex;
            if (NumberRange.Id_ColorParameterSets45To0.Id == angle)
                return NumberRange.Id_ColorParameterSets45To0;
            throw new ArgumentException("angle");
        }
    }
}
