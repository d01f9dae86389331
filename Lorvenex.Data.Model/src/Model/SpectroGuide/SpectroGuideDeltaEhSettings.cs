/*
 * Builds the DeltaEh settings without an LCh color space toggle. It turns dE pass/fail on and
 * Lab/LCh pass/fail off by default, adds one DeltaEh parameter set for each of the geometries 108,
 * 92 and 4500 and collects them as angle children, then adds a SpectroGuideSFactorsAsyncSettings
 * child.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    using System.Linq;
    using Lorvenex.Data.Model.LorvenexMac;

    public class SpectroGuideDeltaEhSettings : SpectroGuideDeltaEColorSettings
    {
        /// <summary>
        /// Because canLch is false, Lch stays null and MakeStandardForGroup skips it.
        /// </summary>
        public SpectroGuideDeltaEhSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)
            : base(standardFascade, propertyCollection, canLch:false)
        {
            this.PassFaildE = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            this.PassFaildLabCh = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            this.D8Spin =
                this.Add<SpectroGuideDeltaEhParameterSet>(new SpectroGuideDeltaEhParameterSet(this.StandardFascade, this, propertyCollection, 108));
            this.D8Spex =
                this.Add(new SpectroGuideDeltaEhParameterSet(this.StandardFascade, this, propertyCollection, 92));
            this.Dir45To0 = this.Add(new SpectroGuideDeltaEhParameterSet(this.StandardFascade, this, propertyCollection, 4500));

            // This must follow the three Add calls so that CalculateDe iterates all three
            // parameter sets.
            this.AngleChildren.AddRange(this.Children.OfType<DeltaEColorParameterSet>());

            this.SFactorsSettings = this.Add(new SpectroGuideSFactorsAsyncSettings(this.StandardFascade, this, propertyCollection));
        }

    }
}
