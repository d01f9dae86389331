/*
 * Serves as the base for the SpectroGuide DeltaE parameter sets. It turns the geometry number into
 * the matching property-collection id and allows a null dE target. An angle that matches none of
 * the three known collection ids throws before any derived constructor body runs.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    using System;
    using Lorvenex.Data.Common;
    using Lorvenex.Data.Model.LorvenexMac;

    public class SpectroGuideDeltaEColorParameterSet : LorvenexMac.DeltaEColorParameterSet
    {
        /// <summary>
        /// The last base argument is false only for geometry 4500 and true for every other angle.
        /// </summary>
        public SpectroGuideDeltaEColorParameterSet(StandardFascade standardFascade, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade, parent, propertyCollection, angle, CreateSpectroGuideIdFromAngle(angle), angle != 4500)
        {
        }

        public override bool AllowDeltaETargetNullValue
        {
            get { return true; }
        }

        internal static PropertyCollectionIdentifier CreateSpectroGuideIdentifierFromAngle(int angle)
        {
            return new PropertyCollectionIdentifier(CreateSpectroGuideIdFromAngle(angle));
        }

        /// <summary>
        /// Compares the angle with the Id of the D8Spin, D8Spex and 45-to-0 collection ids in that
        /// order and returns the first match.
        /// </summary>
        internal static NumberRange.NumberRangeId CreateSpectroGuideIdFromAngle(int angle)
        {
            if (NumberRange.Id_ColorParameterSetsD8Spin.Id == angle)
            {
                return NumberRange.Id_ColorParameterSetsD8Spin;
            }

            if (NumberRange.Id_ColorParameterSetsD8Spex.Id == angle)
            {
                return NumberRange.Id_ColorParameterSetsD8Spex;
            }

            if (NumberRange.Id_ColorParameterSets45To0.Id == angle)
            {
                return NumberRange.Id_ColorParameterSets45To0;
            }

            // Any other angle throws, which stops construction of the parameter set inside its
            // base constructor.
            throw new ArgumentException("angle");
        }
    }
}
