/*
 * Sets up the Valvivia dE settings: C, P and E factor presets with E (all 1.0) as the default
 * preset and sub-method, six angle parameter sets, a single dE mean limit, and a dE pass/fail
 * switch that defaults to true. The nested S-factor settings react to a sub-method change by
 * resetting every angle's S-factor percentage and turning S-factor auto-calculation on. In a
 * group, switching to C or P also clears the auto-calculation flag, S-factor percentages and
 * component fail limits stored for each grouped standard.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEValviviaSettings : DeltaEColorSettings
    {
        /// <summary>
        /// Backing field for the dEmean override; dE total and dSE are not overridden in this
        /// class.
        /// </summary>
        private ScaleSettingsLimit dEMean;

        public DeltaEValviviaSettings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            // Presets: C and E are both 1.0 for every component, while P uses L 2.0, A, B and H
            // 1.2, and C 1.8.
            List<DeltaEToleranceSubMethode.FactorValue> factors = new[] {
                        new DeltaEToleranceSubMethode.FactorValue {
                            EnumValue = ToleranceSubMethodeEnum.C,
                            L = 1.0f,
                            A = 1.0f,
                            B = 1.0f,
                            C = 1.0f,
                            H = 1.0f
                        },
                        new DeltaEToleranceSubMethode.FactorValue {
                            EnumValue = ToleranceSubMethodeEnum.P,
                            L = 2.0f,
                            A = 1.2f,
                            B = 1.2f,
                            C = 1.8f,
                            H = 1.2f
                        },
                        new DeltaEToleranceSubMethode.FactorValue {
                            EnumValue = ToleranceSubMethodeEnum.E,
                            L = 1.0f,
                            A = 1.0f,
                            B = 1.0f,
                            C = 1.0f,
                            H = 1.0f
                        }
                        }.ToList();


            // factors.Last() is the E preset, matching the default sub-method E given to
            // DeltaEToleranceSubMethode below.
            DeltaEToleranceSubMethode.FactorValue defaultfactor = factors.Last();

            AngleMinus15 = Add(new DeltaEValviviaParameterSet(StandardFascade, this, -15, defaultfactor));
            Angle15 = Add(new DeltaEValviviaParameterSet(StandardFascade, this, 15, defaultfactor));
            Angle25 = Add(new DeltaEValviviaParameterSet(StandardFascade, this, 25, defaultfactor));
            Angle45 = Add(new DeltaEValviviaParameterSet(StandardFascade, this, 45, defaultfactor));
            Angle75 = Add(new DeltaEValviviaParameterSet(StandardFascade, this, 75, defaultfactor));
            Angle110 = Add(new DeltaEValviviaParameterSet(StandardFascade, this, 110, defaultfactor));

            // Runs once after the six angles are added, so parameter sets added later would not be
            // collected into AngleChildren.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

            ToleranceSubMethode = AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection, NumberRange.Id_StandardSubToleranceMethode, ToleranceSubMethodeEnum.E, factors));

            // One-sided default of warning 1.4 and fail 1.7, the same levels as each angle's
            // overall dE.
            dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, NumberRange.Id_dEmean,
                    new ScaleTolerance()
                    {
                        MaxFailed = 1.7f,
                        MaxWarning = 1.4f,
                        IsSymmetric = false,
                        Mode = ScaleToleranceMode.Standard
                    }, true));

            // The dE pass/fail switch defaults to true here, and no Lab/Ch pass/fail switch is
            // created.
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, NumberRange.Id_dEPassFail, true));

            SFactorsSettings = Add(new SFactorsSettingsValvivia(StandardFascade, parent: this, StandardFascade.RootCollection));
        }

        public override ScaleSettingsLimit dEmean
        {
            get
            {
                return dEMean;
            }
        }

        /// <summary>
        /// S-factor settings with auto-calculation on by default, plus Valvivia-specific handling
        /// of sub-method changes.
        /// </summary>
        internal class SFactorsSettingsValvivia : SFactorsSettings
        {
            public SFactorsSettingsValvivia(StandardFascade standardFascade, DeltaEColorSettings parent, InheritancePropertyCollection propertyCollection)
                : base(standardFascade, parent, propertyCollection, autoCalcDefault: true)
            {
            }

            /// <summary>
            /// Runs the base handling first, then continues only for a non-null value on a group or
            /// an individual standard; other fascade types stop after the base call.
            /// </summary>
            internal override void OnToleranceSubMethodeChanged(UserTypeValue newValue)
            {
                base.OnToleranceSubMethodeChanged(newValue);

                if (newValue == null
                    || (StandardFascade.StandardFascadeType != StandardFascadeType.Group && StandardFascade.StandardFascadeType != StandardFascadeType.IndividualStandard))
                {
                    return;
                }

                // Each angle's S-factor percentage is put back to its default on every accepted
                // change, before auto-calculation is checked.
                foreach (DeltaEColorParameterSet angle in Parent.Children.OfType<DeltaEColorParameterSet>())
                {
                    if (angle.SFactorPercentage != null)
                    {
                        angle.SFactorPercentage.MakeDefault(angle);
                    }
                }

                // E, C and P all end with auto-calculation switched on, and only C or P on a group
                // also resets the grouped standards. Any other value leaves auto-calculation as it
                // is.
                if (newValue == ToleranceSubMethodeEnum.E)
                {
                    if (!AutoCalcSFactors.Value)
                    {
                        AutoCalcSFactors.Value = true;
                    }
                }
                else if (newValue == ToleranceSubMethodeEnum.C || newValue == ToleranceSubMethodeEnum.P)
                {
                    if (!AutoCalcSFactors.Value)
                    {
                        AutoCalcSFactors.Value = true;
                    }

                    if (StandardFascade.StandardFascadeType == StandardFascadeType.Group)
                    {
                        // StandardFascade is a group, and SFactorSettings has been changed to AutoCalc
                        // => We have to reset the dE-Factors-Value in all grouped Values
                        ResetValuesInStandards();
                    }
                }
            }

            /// <summary>
            /// Walks each descendant standard of the group cursor and clears, for that standard,
            /// the auto-calculation flag, every angle's S-factor percentage, and any fail limit it
            /// holds for dL, da, db, dC or dH.
            /// </summary>
            private void ResetValuesInStandards()
            {
                // The cursor descendants are only walked for groups, so callers must check the
                // fascade type first, as OnToleranceSubMethodeChanged does.
                if (StandardFascade.StandardFascadeType != StandardFascadeType.Group)
                {
                    throw new InvalidOperationException("Only allowed for groups.");
                }

                foreach (Standard subValue in StandardFascade.Cursor.Descendants)
                {
                    AutoCalcSFactors.ClearCurrent(subValue);
                    foreach (DeltaEColorParameterSet deltaColor in Parent.Children.OfType<DeltaEColorParameterSet>())
                    {
                        if (deltaColor.SFactorPercentage != null)
                        {
                            deltaColor.SFactorPercentage.ClearCurrent(subValue);
                        }
                    }

                    // Fail limits are cleared through ColorSettings.AngleChildren, while the
                    // S-factor loop above walks Parent.Children.
                    foreach (var angle in ColorSettings.AngleChildren)
                    {
                        // SetMaxFailed(null, ...) is called only where a current ScaleTolerance
                        // exists for that standard, so standards without a limit of their own are
                        // left untouched.
                        if (angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaL.MaxFailedPropertyIdentifier, subValue) != null)
                        {
                            angle.DeltaL.SetMaxFailed(null, subValue);
                        }

                        if (angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaA.MaxFailedPropertyIdentifier, subValue) != null)
                        {
                            angle.DeltaA.SetMaxFailed(null, subValue);
                        }

                        if (angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaB.MaxFailedPropertyIdentifier, subValue) != null)
                        {
                            angle.DeltaB.SetMaxFailed(null, subValue);
                        }

                        if (angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaC.MaxFailedPropertyIdentifier, subValue) != null)
                        {
                            angle.DeltaC.SetMaxFailed(null, subValue);
                        }

                        if (angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaH.MaxFailedPropertyIdentifier, subValue) != null)
                        {
                            angle.DeltaH.SetMaxFailed(null, subValue);
                        }
                    }
                }
            }
        }
    }
}
