/*
 * Assembles the delta E star settings: six angle parameter sets from -15 to 110, pass/fail
 * switches, asynchronous S-factor settings, and the flag deciding whether users enter warning
 * limits directly. That flag is pushed into every angle's dE tolerance once at construction and
 * again on each change. Component tolerances read the same flag to decide whether their warnings
 * follow their failed limits.
 */
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Constains the delta star settings for all available angles
    /// </summary>
    /// <seealso cref="Lorvenex.Data.Model.LorvenexMac.DeltaEColorSettings" />
    public class DeltaEStarSettings : DeltaEColorSettings
    {
        public DeltaEStarSettings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            this.AngleMinus15 = this.Add(new DeltaEStarParameterSet(this.StandardFascade, this, -15));
            this.Angle15 = this.Add(new DeltaEStarParameterSet(this.StandardFascade, this, 15));
            this.Angle25 = this.Add(new DeltaEStarParameterSet(this.StandardFascade, this, 25));
            this.Angle45 = this.Add(new DeltaEStarParameterSet(this.StandardFascade, this, 45));
            this.Angle75 = this.Add(new DeltaEStarParameterSet(this.StandardFascade, this, 75));
            this.Angle110 = this.Add(new DeltaEStarParameterSet(this.StandardFascade, this, 110));
            // add all angle settings to angle list to get a list object to work with the angle settings in the collection: see IDeltaEColorSettings
            this.AngleChildren.AddRange(this.Children.OfType<DeltaEColorParameterSet>());


            ////add general tolerances in model
            this.PassFaildE = AddProp(new InheritancePropertyBool(this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            this.PassFaildLabCh = AddProp(new InheritancePropertyBool(this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            this.SFactorsSettings = this.Add(new SFactorsAsyncSettings(this.StandardFascade, this, this.StandardFascade.RootCollection));
            this.CanUserSetWarningsDirectly = this.AddProp(new InheritancePropertyBool(this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_DirectWarningMode), false));
            // The handler is attached before the initial push, so every later change to the flag
            // goes through the non-initial path.
            this.CanUserSetWarningsDirectly.PropertyChanged += this.HandleDirectWarningChange;
            this.SetDirectWarningChangeInAllAngles(initial: true);
        }


        public InheritancePropertyBool CanUserSetWarningsDirectly { get; protected set; }

        public override bool CanSetDeltaEForAsymmetric => true;

        /// <summary>
        /// This is true once the first angle set exists and has its dL tolerance, which holds after
        /// construction.
        /// </summary>
        public override bool CanCalculateDe() => this.AngleMinus15?.DeltaL != null;

        private void HandleDirectWarningChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.SetDirectWarningChangeInAllAngles();
        }

        private void SetDirectWarningChangeInAllAngles(bool initial = false)
        {
            foreach (var item in this.AngleChildren)
            {
                // The first pass calls InitializeWarningInput, while later changes assign
                // IsDirectWarningInput. Each angle's DeltaE must be a
                // DeltaEStarSyncLabChWarningDeltaEScaleToleranceBase for either call to reach it.
                if (initial)
                {
                    (item.DeltaE as DeltaEStarSyncLabChWarningDeltaEScaleToleranceBase).InitializeWarningInput(this.CanUserSetWarningsDirectly.Value);
                }
                else
                {
                    (item.DeltaE as DeltaEStarSyncLabChWarningDeltaEScaleToleranceBase).IsDirectWarningInput = this.CanUserSetWarningsDirectly.Value;
                }
            }
        }
    }
}
