/*
 * Builds the STLA form of the delta-E color tolerance settings. DeltaEStlaSettings creates one
 * DeltaEStlaParameterSet for each of the angles -15, 15, 25, 45, 75 and 110. Each set creates an
 * absolute dE tolerance, five asymmetric relative tolerances (dL, da, db, dC, dH) with upper
 * failure limits chosen per angle, and a sigma value. The five relative tolerances are
 * DeltaEStlaScaleTolerance, which rejects symmetric mode and models a "negative tendency": the
 * upper limits are mirrored into the lower ones, and the upper side is then pinned to 0.3 failed
 * and 0.1 warning. The nested s-factor settings record each tolerance's tendency before the base
 * s-factor calculation and reapply it to the recalculated values afterwards.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Lorvenex.Data.Common;
    using Lorvenex.Data.Math;

    /// <summary>
    /// One angle's tolerance set; the angle passed in selects the default upper failure limits for
    /// the five relative tolerances.
    /// </summary>
    public class DeltaEStlaParameterSet : DeltaEColorParameterSet
    {
        public DeltaEStlaParameterSet(StandardFascade standardFascade, DeltaEStlaSettings parent, int angle)
            : base(standardFascade, parent, angle)
        {
            // The dE default is an absolute value with failure at 1.0 and warning at 0.7,
            // independent of the angle.
            ScaleTolerance dEDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.AbsoluteValue,
                                                IsSymmetric = false,
                                                MaxFailed = 1.0f,
                                                MaxWarning = 0.7f,
                                            };
            // The five relative defaults start symmetric here, but the code below forces them
            // asymmetric before they are used.
            ScaleTolerance dLDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = true
                                            };
            ScaleTolerance dadDefaultValue = new ScaleTolerance()
                                             {
                                                 Mode = ScaleToleranceMode.RelativeFactor,
                                                 IsSymmetric = true
                                             };
            ScaleTolerance dbDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = true
                                            };
            ScaleTolerance dCDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = true
                                            };
            ScaleTolerance dHDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = true
                                            };

            // At -15 dL, da and db fail at 2.0 while dC and dH fail at 1.0; at 15 only dL gets
            // 2.0; every other listed angle uses 1.0 for all five. An angle outside this list
            // leaves MaxFailed unset.
            switch (angle)
            {
                case -15:
                    dLDefaultValue.MaxFailed = 2.0f;
                    dadDefaultValue.MaxFailed = 2.0f;
                    dbDefaultValue.MaxFailed = 2.0f;
                    dCDefaultValue.MaxFailed = 1.0f;
                    dHDefaultValue.MaxFailed = 1.0f;
                    break;
                case 15:
                    dLDefaultValue.MaxFailed = 2.0f;
                    dadDefaultValue.MaxFailed = 1.0f;
                    dbDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 1.0f;
                    dHDefaultValue.MaxFailed = 1.0f;
                    break;
                case 25:
                    dLDefaultValue.MaxFailed = 1.0f;
                    dadDefaultValue.MaxFailed = 1.0f;
                    dbDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 1.0f;
                    dHDefaultValue.MaxFailed = 1.0f;
                    break;
                case 45:
                    dLDefaultValue.MaxFailed = 1.0f;
                    dadDefaultValue.MaxFailed = 1.0f;
                    dbDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 1.0f;
                    dHDefaultValue.MaxFailed = 1.0f;
                    break;
                case 75:
                    dLDefaultValue.MaxFailed = 1.0f;
                    dadDefaultValue.MaxFailed = 1.0f;
                    dbDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 1.0f;
                    dHDefaultValue.MaxFailed = 1.0f;
                    break;
                case 110:
                    dLDefaultValue.MaxFailed = 1.0f;
                    dadDefaultValue.MaxFailed = 1.0f;
                    dbDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 1.0f;
                    dHDefaultValue.MaxFailed = 1.0f;
                    break;
            }

            // All five relative tolerances use a factor of 1.
            dLDefaultValue.Factor = 1f;
            dadDefaultValue.Factor = 1f;
            dbDefaultValue.Factor = 1f;
            dCDefaultValue.Factor = 1f;
            dHDefaultValue.Factor = 1f;

            // Makes the defaults asymmetric, which matches DeltaEStlaScaleTolerance, whose
            // IsSymmetric setter throws on true.
            dLDefaultValue.IsSymmetric = false;
            dadDefaultValue.IsSymmetric = false;
            dbDefaultValue.IsSymmetric = false;
            dCDefaultValue.IsSymmetric = false;
            dHDefaultValue.IsSymmetric = false;

            // dE uses the general inherited tolerance type, while the five deltas use the STLA
            // subclass bound to this set; both pass the same five flags to the base constructor.
            this.DeltaE = this.AddProp(new InheritancePropertyScaleTolerance(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), dEDefaultValue, true, true, true, true, false));
            this.DeltaL = this.AddProp(new DeltaEStlaScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), dLDefaultValue));
            this.DeltaA = this.AddProp(new DeltaEStlaScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), dadDefaultValue));
            this.DeltaB = this.AddProp(new DeltaEStlaScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), dbDefaultValue));
            this.DeltaC = this.AddProp(new DeltaEStlaScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), dCDefaultValue));
            this.DeltaH = this.AddProp(new DeltaEStlaScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), dHDefaultValue));
            // Sigma is a plain float property whose default comes from NumberRange.SigmaLab.
            this.Sigma = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }

        /// <summary>
        /// STLA sets accept a null delta-E target.
        /// </summary>
        public override bool AllowDeltaETargetNullValue { get => true; }
    }

    /// <summary>
    /// Asymmetric tolerance for one STLA color delta that can flip its tolerance band toward
    /// negative values.
    /// </summary>
    public class DeltaEStlaScaleTolerance : InheritancePropertyScaleTolerance
    {
        /// <summary>
        /// Owning parameter set; its PropertyCollection is what the base constructor registers this
        /// property in.
        /// </summary>
        public DeltaEColorParameterSet ParameterSet { get; }

        public DeltaEStlaScaleTolerance(DeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            this.ParameterSet = parent;
        }

        /// <summary>
        /// The getter passes through to the base. The setter throws on true and otherwise does
        /// nothing, so no value ever reaches the base setter.
        /// </summary>
        public override bool? IsSymmetric
        {
            get
            {
                return base.IsSymmetric;
            }
            set
            {
                if (value == true)
                {
                    throw new NotSupportedException("Symmetric is not supported for STLA");
                }
            }
        }

        /// <summary>
        /// True only when both failed limits are present, not NaN, and the lower limit is larger in
        /// magnitude. For example, MinFailed -1.0 with MaxFailed 0.3 gives true, and MinFailed -0.3
        /// with MaxFailed 1.0 gives false. Equal magnitudes give false.
        /// </summary>
        public bool HasNegativeTendency
        {
            get =>
                this.MinFailed.HasValue && this.MaxFailed.HasValue && !float.IsNaN(this.MinFailed.Value) && !float.IsNaN(this.MaxFailed.Value) && Math.Abs(this.MinFailed.Value) > Math.Abs(this.MaxFailed.Value);

            set
            {
                // Setting the current state is a no-op, so the limits are only mirrored on a real
                // change.
                if (value == this.HasNegativeTendency)
                {
                    return;
                }

                this.SetNegativeTendency(value, true);
            }
        }

        /// <summary>
        /// With isToggle the current limits on one side are mirrored to the other before the fixed
        /// 0.3/0.1 values overwrite the first side. Without it, only the fixed values are written.
        /// Example, toggling to true from MaxFailed 1.0 and MaxWarning 0.7 gives MinFailed -1.0,
        /// MinWarning -0.7, MaxFailed 0.3 and MaxWarning 0.1.
        /// </summary>
        internal void SetNegativeTendency(bool value, bool isToggle)
        {
            if (value == true)
            {
                if (isToggle)
                {
                    // Mirroring must run before the pinning below, because the pinning overwrites
                    // the values it reads.
                    this.MinFailed = -this.MaxFailed;
                    this.MinWarning = -this.MaxWarning;
                }

                this.MaxFailed = 0.3f;
                this.MaxWarning = 0.1f;
            }
            else
            {
                // The reverse direction: lower limits are mirrored up, then the lower side is
                // pinned to -0.3 and -0.1.
                if (isToggle)
                {
                    this.MaxFailed = -this.MinFailed;
                    this.MaxWarning = -this.MinWarning;
                }

                this.MinFailed = -0.3f;
                this.MinWarning = -0.1f;
            }

            // The flag is derived from the limits, so listeners are told explicitly that it
            // changed.
            this.RaisePropertyChanged(nameof(this.HasNegativeTendency));
        }

        /// <summary>
        /// Any general change notification also refreshes the derived HasNegativeTendency flag.
        /// </summary>
        public override void RaisePropertyChanged()
        {
            base.RaisePropertyChanged();

            this.RaisePropertyChanged(nameof(this.HasNegativeTendency));
        }
    }

    /// <summary>
    /// STLA color settings: the six angle sets, tolerance sub-method factors, a Lab/LCh pass/fail
    /// flag and STLA-specific s-factor handling.
    /// </summary>
    public class DeltaEStlaSettings : DeltaEColorSettings
    {

        public DeltaEStlaSettings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            // Sub-method C uses 1.0 for every component; P and E share L 2.0, C 1.8, and 1.2 for
            // H, A and B. C is passed as the default below.
            List<DeltaEToleranceSubMethode.FactorValue> factors = new List<DeltaEToleranceSubMethode.FactorValue>(3)
                                                                  {
                                                                      new DeltaEToleranceSubMethode.FactorValue() { EnumValue = ToleranceSubMethodeEnum.C, L = 1.0f, C = 1.0f, H = 1.0f, A = 1.0f, B = 1.0f },
                                                                      new DeltaEToleranceSubMethode.FactorValue() { EnumValue = ToleranceSubMethodeEnum.P, L = 2.0f, C = 1.8f, H = 1.2f, A = 1.2f, B = 1.2f },
                                                                      new DeltaEToleranceSubMethode.FactorValue() { EnumValue = ToleranceSubMethodeEnum.E, L = 2.0f, C = 1.8f, H = 1.2f, A = 1.2f, B = 1.2f }
                                                                  };
            // The angle sets must be added before AngleChildren is filled, because it is built
            // from the Children present at that point.
            this.AngleMinus15 = this.Add(new DeltaEStlaParameterSet(this.StandardFascade, this, -15));
            this.Angle15 = this.Add(new DeltaEStlaParameterSet(this.StandardFascade, this, 15));
            this.Angle25 = this.Add(new DeltaEStlaParameterSet(this.StandardFascade, this, 25));
            this.Angle45 = this.Add(new DeltaEStlaParameterSet(this.StandardFascade, this, 45));
            this.Angle75 = this.Add(new DeltaEStlaParameterSet(this.StandardFascade, this, 75));
            this.Angle110 = this.Add(new DeltaEStlaParameterSet(this.StandardFascade, this, 110));

            this.ToleranceSubMethode = this.AddProp(new DeltaEToleranceSubMethode(this, this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.C, factors));
            this.AngleChildren.AddRange(this.Children.OfType<DeltaEColorParameterSet>());

            // The Lab/LCh pass/fail flag lives in the root collection and defaults to true.
            this.PassFaildLabCh = this.AddProp(new InheritancePropertyBool(this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), true));
            this.SFactorsSettings = this.Add(new DeltaEStlaSFactorSettings(this.StandardFascade, this, this.StandardFascade.RootCollection));
        }

        /// <summary>
        /// STLA allows dE to be set while the tolerances are asymmetric.
        /// </summary>
        public override bool CanSetDeltaEForAsymmetric { get => true; }

        /// <summary>
        /// Returns true only when the -15 set exists and has a DeltaL; a missing set yields false
        /// through the null-conditional instead of throwing.
        /// </summary>
        public override bool CanCalculateDe()
        {
            return this.AngleMinus15?.DeltaL != null;
        }

        /// <summary>
        /// S-factor settings that keep each STLA tolerance's negative tendency across the base
        /// s-factor recalculation.
        /// </summary>
        private class DeltaEStlaSFactorSettings : SFactorsSettings
        {
            public DeltaEStlaSFactorSettings(StandardFascade standardFascade, DeltaEColorSettings parent, InheritancePropertyCollection propertyCollection)
                : base(standardFascade, parent, propertyCollection, true)
            { }

            /// <summary>
            /// Runs three steps in order: record each angle/delta pair's tendency, let the base
            /// recalculate the s-factors, then reapply the recorded tendencies to the new limits.
            /// </summary>
            public override void CalcSFactors(Standard standard, MeasureValue value)
            {
                // Keyed by angle and delta, so the second loop can look up the state that was
                // recorded before recalculation.
                Dictionary<ValueTuple<ScaleAngle, ScaleMeasureValue>, bool> prevTendency = new Dictionary<ValueTuple<ScaleAngle, ScaleMeasureValue>, bool>();

                foreach (ScaleAngle scaleAngle in ScaleAngleHelper.GetAllColorAngles())
                {
                    foreach (ScaleMeasureValue scaleMeasureValue in new List<ScaleMeasureValue>() {
                                        ScaleMeasureValue.DL,
                                        ScaleMeasureValue.Da,
                                        ScaleMeasureValue.Db,
                                        ScaleMeasureValue.DC,
                                        ScaleMeasureValue.DH})
                    {
                        var rawColorParameter = this.GetScaleTolerance(scaleAngle, scaleMeasureValue, standard);

                        var scaleTolerance = rawColorParameter.Item1;
                        // Same test as HasNegativeTendency, applied to the current ScaleTolerance
                        // value rather than to the property.
                        bool isToleranceOrientationNegative = scaleTolerance.MinFailed != null
                                                              && scaleTolerance.MaxFailed != null
                                                              && !float.IsNaN(scaleTolerance.MinFailed.Value)
                                                              && !float.IsNaN(scaleTolerance.MaxFailed.Value)
                                                              && Math.Abs(scaleTolerance.MinFailed.Value) > Math.Abs(scaleTolerance.MaxFailed.Value);
                        prevTendency[ValueTuple.Create<ScaleAngle, ScaleMeasureValue>(scaleAngle, scaleMeasureValue)] = isToleranceOrientationNegative;
                    }
                }

                // The base recalculation runs between the two loops, so the limits read below are
                // the recalculated ones.
                base.CalcSFactors(standard, value);

                foreach (ScaleAngle scaleAngle in ScaleAngleHelper.GetAllColorAngles())
                {
                    foreach (ScaleMeasureValue scaleMeasureValue in new List<ScaleMeasureValue>() {
                                        ScaleMeasureValue.DL,
                                        ScaleMeasureValue.Da,
                                        ScaleMeasureValue.Db,
                                        ScaleMeasureValue.DC,
                                        ScaleMeasureValue.DH })
                    {
                        var rawColorParameter = this.GetScaleTolerance(scaleAngle, scaleMeasureValue, standard);
                        var scaleTolerance = rawColorParameter.Item1;
                        var colorParameterSpecification = rawColorParameter.Item2;

                        // For pairs that were negative, the new upper limits are mirrored downward
                        // and the upper side is pinned. For example, a base result of MaxFailed
                        // 1.2 and MaxWarning 0.8 becomes MinFailed -1.2, MinWarning -0.8,
                        // MaxFailed 0.3 and MaxWarning 0.1. Other pairs keep the base values.
                        if (prevTendency[ValueTuple.Create<ScaleAngle, ScaleMeasureValue>(scaleAngle, scaleMeasureValue)])
                        {
                            scaleTolerance.MinFailed = -scaleTolerance.MaxFailed;
                            scaleTolerance.MinWarning = -scaleTolerance.MaxWarning;
                            scaleTolerance.MaxFailed = 0.3f;
                            scaleTolerance.MaxWarning = 0.1f;
                        }

                        // Notifies every pair, changed or not; for STLA tolerances this also
                        // refreshes HasNegativeTendency.
                        colorParameterSpecification.RaisePropertyChanged();
                    }
                }
            }

            /// <summary>
            /// Resolves the angle's parameter set and the delta's property, then gets or creates
            /// its current ScaleTolerance in the parent collection. The lookup is scoped to the
            /// given standard, or made without one when standard is null. Returns both the value
            /// and the property so callers can edit the value and then raise notifications on the
            /// property.
            /// </summary>
            private ValueTuple<ScaleTolerance, InheritancePropertyScaleTolerance> GetScaleTolerance(ScaleAngle scaleAngle, ScaleMeasureValue scaleMeasureValue, Standard standard)
            {
                InheritancePropertyScaleTolerance colorParameterSpecification = this.ColorSettings.GetParameterSet(scaleAngle).GetColorDelta(scaleMeasureValue);
                ScaleTolerance scaleTolerance = standard == null ?
                    colorParameterSpecification.ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(colorParameterSpecification, colorParameterSpecification.Identifier) :
                    colorParameterSpecification.ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(colorParameterSpecification, colorParameterSpecification.Identifier, standard);
                return new ValueTuple<ScaleTolerance, InheritancePropertyScaleTolerance>(scaleTolerance, colorParameterSpecification);
            }
        }
    }
}
