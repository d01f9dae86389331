/*
 * Builds the tolerance properties for one viewing angle of the Lorvitra method. The constructor
 * creates the scale tolerances, picks the L, C and H fail limits by angle, and registers each as a
 * property through AddProp. The L, C and H properties are wired to HandleRefresh, so any change to
 * them re-announces DeltaEx, DeltaEy and DeltaEz. Those three values are read from the C, H and L
 * limits on demand: C is scaled by Coo, H by its own factor, and L by Loo. Their setters divide
 * back to update the underlying limit.
 */
using System.ComponentModel;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Per-angle tolerance set for the Lorvitra method: L, C and H limits per viewing angle, an
    /// overall dE limit, and rotated-coordinate values (DeltaEx/y/z) derived from the C, H and L
    /// limits.
    /// </summary>
    public class DeltaELorvitraParameterSet : DeltaEColorParameterSet
    {

        public DeltaELorvitraParameterSet(StandardFascade standardFascade, DeltaELorvitraSettings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor) : base(standardFascade, parent, angle)
        {
            // default L, C, H limits
            //    -15,  le:2.5 | Ce:1.5 | He:1.0
            //    +15,  le:2,0 | Ce:1.0 | He:0.7
            //    +25,   le:1 | Ce: 0.7 | He: 0.5
            //    +45,   le:1 | Ce: 0.7 | He: 0.5
            //    +75,   le:1 | Ce: 0.7 | He: 0.5
            //    +110,  le:1 | Ce: 0.7 | He: 0.5

            var deltaETolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = false, MaxFailed = 1.4f, MaxWarning = 1.0f };
            // Each Factor comes from the defaultFactor passed in. The matching MaxFailed is set by
            // the switch below.
            var deltaLTolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = true, Factor = defaultFactor.L};
            var deltaCTolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = true,Factor=defaultFactor.C};
            var deltaHTolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = true, Factor = defaultFactor.H }; // HINWEIS: wir verwenden hier keine QuadranteOption

            // An angle not listed skips the switch, so L, C and H keep whatever MaxFailed a new
            // ScaleTolerance starts with.
            switch (angle)
            {
                case -15:
                    deltaLTolerance.MaxFailed = 2.5f;
                    deltaCTolerance.MaxFailed = 1.5f;
                    deltaHTolerance.MaxFailed = 1.0f;
                    break;
                case 15:
                    deltaLTolerance.MaxFailed = 2.0f;
                    deltaCTolerance.MaxFailed = 1.0f;
                    deltaHTolerance.MaxFailed = 0.7f;
                    break;
                case 25:
                case 45:
                case 75:
                case 110:
                    deltaLTolerance.MaxFailed = 1.0f;
                    deltaCTolerance.MaxFailed = 0.7f;
                    deltaHTolerance.MaxFailed = 0.5f;
                    break;
            }

            // No refresh handler is attached to dE, because none of the derived values read it.
            var deltaETol = new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaETolerance);
            DeltaE = AddProp(deltaETol);

            // The handler is needed because DeltaEz reads DeltaL.MaxFailed. Without it, a bound
            // view would keep a stale DeltaEz after the L limit changes.
            var deltaLTol = new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), deltaLTolerance, true);
            deltaLTol.PropertyChanged += HandleRefresh;
            DeltaL = AddProp(deltaLTol);
            var deltaCTol = new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC),
                deltaCTolerance, true);
            deltaCTol.PropertyChanged += HandleRefresh;
            DeltaC = AddProp(deltaCTol);
            var deltaHTol = new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH),
                deltaHTolerance, true);
            deltaHTol.PropertyChanged += HandleRefresh;
            DeltaH = AddProp(deltaHTol);
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma),NumberRange.SigmaLab));
            RotationAngle = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_RotationAngle), 0, -90, 90)
                {Caption=Lorvenex.Properties.Resources.CaptionLorvitraRotationAngle});
            // Coo and Loo start at 0, so DeltaEx and DeltaEz read as 0 until these are set, as
            // long as a fail limit exists.
            Coo = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Coo), 0));
            Loo = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Loo), 0));
            SFactorPercentage = AddProp(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
        }

        /// <summary>
        /// All three names are raised whichever property changed, because the sender and event args
        /// are not inspected.
        /// </summary>
        private void HandleRefresh( object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("DeltaEx");
            RaisePropertyChanged("DeltaEy");
            RaisePropertyChanged("DeltaEz");
        }

        public float? DeltaEx
        {
            get
            {
                // Example: at +15 the C fail limit is 1.0. With Coo at 1.5, DeltaEx is 1.0 * 1.5 =
                // 1.5.
                var maxFailed = DeltaC.MaxFailed;
                var coo = this.Coo.Value;

                // A missing fail limit gives null, while a Coo of 0 gives 0. The two cases stay
                // distinguishable.
                if (!maxFailed.HasValue) return null;

                return maxFailed.GetValueOrDefault()*coo;
            }
            set
            {
                // This is the inverse of the getter: setting 1.5 with Coo at 1.5 stores 1.0 again,
                // and null clears the limit. With Coo at 0 this is a float division by zero, which
                // yields infinity or NaN and does not throw.
                DeltaC.MaxFailed = value!=null ? value / this.Coo.Value : null;
            }
        }

        public float? DeltaEy
        {
            get
            {
                // Unlike DeltaEx and DeltaEz, the scale here is the H tolerance's own Factor, so
                // both values must be present. Example: at +15 with factor 1.2, this gives 0.7 *
                // 1.2 = 0.84.
                var maxFailed = DeltaH.MaxFailed;
                var factor = DeltaH.Factor;

                if (!maxFailed.HasValue || !factor.HasValue) return null;

                return maxFailed.GetValueOrDefault()*factor.GetValueOrDefault();
            }
            set
            {
                // If DeltaH has no Factor, even a non-null value clears the H fail limit instead
                // of being stored.
                DeltaH.MaxFailed =value!=null && DeltaH.Factor.HasValue? value / DeltaH.Factor.GetValueOrDefault() : null;
            }
        }

        public float? DeltaEz
        {
            get
            {
                // This follows the same pattern as DeltaEx, on L and Loo. Example: at -15 with Loo
                // at 2, this gives 2.5 * 2 = 5.
                var maxFailed = DeltaL.MaxFailed;
                var loo = this.Loo.Value;

                if (!maxFailed.HasValue) return null;
                
                return maxFailed.GetValueOrDefault()*loo;
            }
            set
            {
                DeltaL.MaxFailed = value!=null? value / this.Loo.Value : null;
            }
        }
    }
}
