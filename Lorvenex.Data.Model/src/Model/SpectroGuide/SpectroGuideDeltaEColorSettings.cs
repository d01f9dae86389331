/*
 * Serves as the shared base for the SpectroGuide DeltaE settings variants. It owns the three
 * per-geometry parameter sets that subclasses assign, the optional color space toggles and the
 * S-factor settings, and it maps a scale angle to the matching set. CalculateDe derives each angle
 * child's dE target from its component failure limits. HasDeToleranceSet reports whether a dE
 * target relevant to the current standard type is set.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    using System;
    using Lorvenex.Data.Common;

    public class SpectroGuideDeltaEColorSettings : DeltaEColorSettingsBase, ISolidColorDeltaEColorSettings
    {
        public LorvenexMac.DeltaEColorParameterSet D8Spin { get; protected set; }
        public LorvenexMac.DeltaEColorParameterSet D8Spex { get; protected set; }
        public LorvenexMac.DeltaEColorParameterSet Dir45To0 { get; protected set; }

        public InheritancePropertyBool Lab { get; }
        public InheritancePropertyBool Lch { get; }
        public InheritancePropertyBool XYZ { get; }
        public InheritancePropertyBool xyY { get; }

        /// <summary>
        /// Falls back to the 45-to-0 set when no D8Spin set exists.
        /// </summary>
        public LorvenexMac.DeltaEColorParameterSet ReferenceParameterSet
        {
            get
            {
                return this.D8Spin ?? this.Dir45To0;
            }
        }

        public SpectroGuideSFactorsSettings SFactorsSettings { get; protected set; }

        /// <summary>
        /// Each can flag decides whether that toggle is created at all. A toggle left out stays
        /// null, which MakeStandardForGroup checks for.
        /// </summary>
        protected SpectroGuideDeltaEColorSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection, bool canLab = true, bool canLch = true, bool canXYZ = true, bool canxyY = true, bool? defaultXyz = null, bool? defaultXyy = null)
            : base(standardFascade)
        {
            if (canLab)
            {
                this.Lab = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceLab), true));
            }

            if (canLch)
            {
                this.Lch = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceLch), true));
            }

            if (canXYZ)
            {
                // A null default becomes false through GetValueOrDefault, so XYZ and xyY start off
                // unless a subclass passes true. Lab and LCh, when created, always start on.
                this.XYZ = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceXyz), defaultXyz.GetValueOrDefault()));
            }

            if (canxyY)
            {
                this.xyY = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceXyy), defaultXyy.GetValueOrDefault()));
            }
        }

        /// <summary>
        /// Returns false in this class. It is virtual, so a derived settings type can answer
        /// differently.
        /// </summary>
        public virtual bool CanCalculateDe()
        {
            return false;
        }

        /// <summary>
        /// After the base reset, this clears the current value of each toggle that was created.
        /// </summary>
        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            if (this.Lab != null)
            {
                this.Lab.ClearCurrent();
            }

            if (this.Lch != null)
            {
                this.Lch.ClearCurrent();
            }

            if (this.XYZ != null)
            {
                this.XYZ.ClearCurrent();
            }

            if (this.xyY != null)
            {
                this.xyY.ClearCurrent();
            }
        }

        public override LorvenexMac.DeltaEColorParameterSet GetParameterSet(ScaleAngle angle)
        {
            // The angle is first reduced to its base angle, so any angle that GetBaseAngle maps
            // onto one of the three geometries reaches that set; any other result throws
            // ArgumentOutOfRangeException.
            angle = ScaleAngleHelper.GetBaseAngle(angle);

            switch (angle)
            {
                case ScaleAngle.D8Spin:
                    return this.D8Spin;
                case ScaleAngle.D8Spex:
                    return this.D8Spex;
                case ScaleAngle.Dir45To0:
                    return this.Dir45To0;
                default:
                    throw new ArgumentOutOfRangeException("angle");
            }
        }

        public override SFactorsSettingsBase SFactorsSettingsBase
        {
            get
            {
                return this.SFactorsSettings;
            }
        }

        public virtual void CalculateDe()
        {
            foreach (var angleChild in this.AngleChildren)
            {
                // The first argument is true only when the set's Sigma equals the Lab value. Null
                // limits are passed as 0.
                var de = Lorvenex.Data.Math.BYKmacMath.Instance.CalculateDe(angleChild.Sigma.Value == NumberRange.SigmaLab,
                    angleChild.DeltaL.MaxFailed.GetValueOrDefault(), angleChild.DeltaL.MinFailed.GetValueOrDefault(),
                    angleChild.DeltaA.MaxFailed.GetValueOrDefault(), angleChild.DeltaA.MinFailed.GetValueOrDefault(),
                    angleChild.DeltaB.MaxFailed.GetValueOrDefault(), angleChild.DeltaB.MinFailed.GetValueOrDefault(),
                    angleChild.DeltaC.MaxFailed.GetValueOrDefault(), angleChild.DeltaC.MinFailed.GetValueOrDefault(),
                    angleChild.DeltaH.MaxFailed.GetValueOrDefault(), angleChild.DeltaH.MinFailed.GetValueOrDefault());
                // The result is rounded to two decimals before it becomes the dE target; for
                // example, 1.236 gives 1.24.
                angleChild.DeltaE.SetTarget((float)System.Math.Round(de, 2), null);
            }
        }

        public bool HasDeToleranceSet()
        {
            // For a D8 standard, this is true when either the D8Spex or the D8Spin dE target is a
            // number. A missing dE or a null target counts as NaN, meaning not set. For example, a
            // Spin target of 1.5 with a null Spex target gives true.
            if (!this.StandardFascade.SpectroGuideSettings.Is45To0Standard.Value)
            {
                return !float.IsNaN(this.D8Spex.DeltaE?.Target ?? float.NaN) ||
                       !float.IsNaN(this.D8Spin.DeltaE?.Target ?? float.NaN);
            }
            else
            {
                // For a 45-to-0 standard, only the Dir45To0 set is checked.
                return !float.IsNaN(this.Dir45To0.DeltaE?.Target ?? float.NaN);
            }
        }
    }
}
