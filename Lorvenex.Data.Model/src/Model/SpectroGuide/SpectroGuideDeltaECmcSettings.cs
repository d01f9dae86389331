/*
 * Builds the CMC settings. It turns dE pass/fail on and Lab/LCh pass/fail off by default, adds one
 * CMC parameter set for each of the geometries 108, 92 and 4500 and collects them as angle
 * children. Finally it adds a SpectroGuideSFactorsSettings child, created with true as its last
 * argument.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    using System.Linq;
    using Lorvenex.Data.Common;
    using Lorvenex.Data.Model.LorvenexMac;

    public class SpectroGuideDeltaECmcSettings : SpectroGuideDeltaEColorSettings
    {
        public SpectroGuideDeltaECmcSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)
            : base(standardFascade, propertyCollection)
        {
            this.PassFaildE = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            this.PassFaildLabCh = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            this.D8Spin =
                this.Add<SpectroGuideDeltaECmcParameterSet>(new SpectroGuideDeltaECmcParameterSet(this.StandardFascade, this, propertyCollection, 108));
            this.D8Spex =
                this.Add<SpectroGuideDeltaECmcParameterSet>(new SpectroGuideDeltaECmcParameterSet(this.StandardFascade, this, propertyCollection, 92));
            this.Dir45To0 =
                this.Add<SpectroGuideDeltaECmcParameterSet>(new SpectroGuideDeltaECmcParameterSet(this.StandardFascade, this, propertyCollection, 4500));

            // This is collected after the three Add calls so that CalculateDe sees all three
            // parameter sets.
            this.AngleChildren.AddRange(this.Children.OfType<DeltaEColorParameterSet>());

            this.SFactorsSettings = this.Add(new SpectroGuideSFactorsSettings(this.StandardFascade, this, propertyCollection, true));
        }
    }
}
