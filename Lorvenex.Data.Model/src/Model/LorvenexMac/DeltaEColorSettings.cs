/*
 * Serves as the base for colour settings made of six per-angle parameter sets. It maps scale
 * angles to those sets and lists the enabled ones, and it can derive each set's dE target from its
 * L to H limits. It clears group-shared values when a standard is made for a group. On a
 * sub-method change it first updates the S-factor settings and then raises a general and a
 * property-specific change notification. The dE limit properties are null unless a subclass
 * overrides them.
 */
using System;
using Lorvenex.Data.Model.LorvenexMac;
using System.Collections.Generic;
using Lorvenex.Data.Common;
using Lorvenex.Data.Math;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEColorSettings : DeltaEColorSettingsBase
    {
        public InheritancePropertyEnum ToleranceSubMethode { get; protected set; }
        public DeltaEColorParameterSet AngleMinus15 { get; protected set; }
        public DeltaEColorParameterSet Angle15 { get; protected set; }
        public DeltaEColorParameterSet Angle25 { get; protected set; }
        public DeltaEColorParameterSet Angle45 { get; protected set; }
        public DeltaEColorParameterSet Angle75 { get; protected set; }
        public DeltaEColorParameterSet Angle110 { get; protected set; }
        public SFactorsSettings SFactorsSettings { get; protected set; }

        public DeltaEColorSettings(StandardFascade standardFascade) : base(standardFascade)
        {
        }
        

        /// <summary>
        /// The null-conditional calls in MakeStandardForGroup let subclasses leave these limits
        /// null.
        /// </summary>
        public virtual ScaleSettingsLimit dETotal => null;
        public virtual ScaleSettingsLimit dSE => null;
        public virtual ScaleSettingsLimit dEmean => null;


        /// <summary>
        /// The S-factor settings are updated before the fascade is notified, so listeners see the
        /// new factors. The last call passes the previous value along.
        /// </summary>
        internal virtual void OnToleranceSubMethodeChanged(UserTypeValue newValue, UserTypeValue prevValue)
        {
            SFactorsSettings?.OnToleranceSubMethodeChanged(newValue);
            StandardFascade.OnPropertyChanged(StandardFascadeChangeGuids.ToleranceSubMethodChanged);
            StandardFascade.OnPropertyChanged(this, ToleranceSubMethode?.ParentCollection, nameof(ToleranceSubMethode), prevValue);
        }

		/// <summary>
		///   Merged den Standard in den aktuellen Fassade.
		///   Die Sonderfälle liegendann im aktuellenSatz.
		///   Daher hier kein Clear notwendig.
		/// </summary>
		internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            base.Merge(standard, type, options);

            // Only group merges with automatic S-factor calculation reset the S-factor values,
            // filling them with NaN.
            if (type == StandardFascadeMergeType.Group)
            {
                if (SFactorsSettings != null && SFactorsSettings.AutoCalcSFactors.Value)
                {
                    SFactorsSettings.ClearValues(standard, float.NaN);
                }
            }
        }

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();

            dETotal?.ClearCurrent();
            dSE?.ClearCurrent();
            dEmean?.ClearCurrent();
            ToleranceSubMethode?.ClearCurrent();
        }

        /// <summary>
        /// False by default. CalculateDe does not consult it, so callers must check it first.
        /// </summary>
        public virtual bool CanCalculateDe()
        {
            return false;
        }

		public virtual void CalculateDe()
		{
			// Every entry of AngleChildren must be a DeltaEColorParameterSet with Sigma and all
			// five L to H tolerances set. Unset limits enter the calculation as 0, and a Sigma
			// equal to SigmaLab selects the Lab path.
			foreach (DeltaEColorParameterSet parameterSet in AngleChildren)
			{
				float calcDeltaE = BYKmacMath.Instance.CalculateDe(parameterSet.Sigma.Value == NumberRange.SigmaLab,
					parameterSet.DeltaL.MaxFailed.GetValueOrDefault(), parameterSet.DeltaL.MinFailed.GetValueOrDefault(),
					parameterSet.DeltaA.MaxFailed.GetValueOrDefault(), parameterSet.DeltaA.MinFailed.GetValueOrDefault(),
					parameterSet.DeltaB.MaxFailed.GetValueOrDefault(), parameterSet.DeltaB.MinFailed.GetValueOrDefault(),
					parameterSet.DeltaC.MaxFailed.GetValueOrDefault(), parameterSet.DeltaC.MinFailed.GetValueOrDefault(),
					parameterSet.DeltaH.MaxFailed.GetValueOrDefault(), parameterSet.DeltaH.MinFailed.GetValueOrDefault());
				// The result is rounded to two decimals, so 1.234 becomes target 1.23.
				parameterSet.DeltaE.SetTarget(
					(float)System.Math.Round(calcDeltaE, 2), null);
			}
		}

		/// <summary>
		/// Specular15 belongs to the -15 set. Any other unlisted angle throws.
		/// </summary>
		public override DeltaEColorParameterSet GetParameterSet(ScaleAngle angle)
        {
            switch (angle)
            {
                case ScaleAngle.Specular15:
                    return AngleMinus15;
                case ScaleAngle.Measure15:
                    return Angle15;
                case ScaleAngle.Measure25:
                    return Angle25;
                case ScaleAngle.Measure45:
                    return Angle45;
                case ScaleAngle.Measure75:
                    return Angle75;
                case ScaleAngle.Measure110:
                    return Angle110;
                default:
                    throw new ArgumentOutOfRangeException(nameof(angle), angle, null);
            }
        }

        public override SFactorsSettingsBase SFactorsSettingsBase => SFactorsSettings;

        /// <summary>
        /// Yields only enabled angles, in ascending order from -15 to 110. All six sets must exist.
        /// </summary>
        public IEnumerable<ScaleAngle> GetActiveAngles()
        {
            if (AngleMinus15.IsEnabled)
            {
                yield return ScaleAngle.Specular15;
            }

            if (Angle15.IsEnabled)
            {
                yield return ScaleAngle.Measure15;
            }

            if (Angle25.IsEnabled)
            {
                yield return ScaleAngle.Measure25;
            }

            if (Angle45.IsEnabled)
            {
                yield return ScaleAngle.Measure45;
            }

            if (Angle75.IsEnabled)
            {
                yield return ScaleAngle.Measure75;
            }

            if (Angle110.IsEnabled)
            {
                yield return ScaleAngle.Measure110;
            }
        }
    }
}
