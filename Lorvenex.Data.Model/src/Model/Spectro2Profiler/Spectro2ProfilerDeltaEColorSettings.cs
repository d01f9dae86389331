/*
 * Builds the delta E tolerance settings shared by the Spectro2Profiler variants: optional
 * color-space flags, one parameter set for the zero-degree base angle, and an S-factors object.
 * Derived constructors run this constructor first, then assign Dir45To0, fill AngleChildren and
 * assign SFactorsSettings, so those are still null while it runs. CalculateDe turns each angle
 * set's failure limits into a rounded delta E target.
 */
using System;
using Lorvenex.Data.Common;
using Lorvenex.Data.Math;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEColorSettings : DeltaEColorSettingsBase, ISolidColorDeltaEColorSettings
    {

        public DeltaEColorParameterSet Dir45To0 { get; protected set; }

        /// <summary>
        /// Each of the four color-space flags stays null when its can* argument is false, so every
        /// use goes through a null check.
        /// </summary>
        public InheritancePropertyBool Lab { get; }

        public InheritancePropertyBool Lch { get; }

        public InheritancePropertyBool XYZ { get; }

        public InheritancePropertyBool xyY { get; }


        public Spectro2ProfilerSFactorsSettings SFactorsSettings { get; protected set; }



        /// <summary>
        /// Lab and Lch default to true; XYZ and xyY default to false unless defaultXyz or
        /// defaultXyy supplies a value, e.g. defaultXyz true makes XYZ default to true.
        /// </summary>
        protected Spectro2ProfilerDeltaEColorSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection, bool canLab = true, bool canLch = true, bool canXYZ = true, bool canxyY = true, bool? defaultXyz = null, bool? defaultXyy = null) : base(standardFascade)
        {
            if (canLab)
                Lab = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceLab), true));

            if (canLch)
                Lch = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceLch), true));

            if (canXYZ)
                XYZ = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceXyz), defaultXyz ?? false));

            if (canxyY)
                xyY = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceXyy), defaultXyy ?? false));
        }




        #region Methods

        public DeltaEColorParameterSet ReferenceParameterSet => Dir45To0;

        /// <summary>
        /// Returns false here; derived classes that support the calculation override it.
        /// </summary>
        public virtual bool CanCalculateDe() => false;

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            Lab?.ClearCurrent();
            Lch?.ClearCurrent();
            XYZ?.ClearCurrent();
            xyY?.ClearCurrent();
        }

        public override DeltaEColorParameterSet GetParameterSet(ScaleAngle angle)
        {
            // The angle is first reduced to its base angle, and only the zero-degree base maps to
            // Dir45To0; every other base angle throws.
            angle = angle.GetBaseAngle();
            if (angle == ScaleAngle.ZeroDegree)
            {
                return Dir45To0;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(angle), $"Missing angle '{angle}'");
            }
        }

        public override SFactorsSettingsBase SFactorsSettingsBase => SFactorsSettings;

        public virtual void CalculateDe()
        {
            foreach (DeltaEColorParameterSet parameterSet in AngleChildren)
            {
                // The first argument is true only when the set's Sigma equals SigmaLab, and each
                // null MaxFailed or MinFailed limit is passed as 0.
                float de = BYKmacMath.Instance.CalculateDe(parameterSet.Sigma.Value == NumberRange.SigmaLab,
                    parameterSet.DeltaL.MaxFailed ?? 0,
                    parameterSet.DeltaL.MinFailed ?? 0,
                    parameterSet.DeltaA.MaxFailed ?? 0,
                    parameterSet.DeltaA.MinFailed ?? 0,
                    parameterSet.DeltaB.MaxFailed ?? 0,
                    parameterSet.DeltaB.MinFailed ?? 0,
                    parameterSet.DeltaC.MaxFailed ?? 0,
                    parameterSet.DeltaC.MinFailed ?? 0,
                    parameterSet.DeltaH.MaxFailed ?? 0,
                    parameterSet.DeltaH.MinFailed ?? 0);
                // The result is rounded to two decimals before it is stored, so 1.2345 becomes
                // 1.23.
                parameterSet.DeltaE.SetTarget((float)System.Math.Round(de, 2));
            }
        }

        public bool HasDeToleranceSet()
        {
            // A missing DeltaE and a null Target both fall back to NaN, so the result is true only
            // for a numeric target.
            var target = Dir45To0.DeltaE?.Target;
            return !float.IsNaN(target ?? float.NaN);
        }
        #endregion
    }
}
