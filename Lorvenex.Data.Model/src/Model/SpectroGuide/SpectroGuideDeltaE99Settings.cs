/*
 * Builds the DeltaE 99 settings. It turns dE pass/fail on and Lab/LCh pass/fail off by default,
 * adds one DeltaE 99 parameter set for each of the geometries 108, 92 and 4500, collects them as
 * angle children, and then adds a SpectroGuideSFactorsAsyncSettings child.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    using System.Linq;
    using Lorvenex.Data.Model.LorvenexMac;


    public class SpectroGuideDeltaE99Settings : SpectroGuideDeltaEColorSettings
    {
        public SpectroGuideDeltaE99Settings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)
            : base(standardFascade, propertyCollection)
        {
            this.PassFaildE = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            this.PassFaildLabCh = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            this.D8Spin =
                this.Add<SpectroGuideDeltaE99ParameterSet>(new SpectroGuideDeltaE99ParameterSet(this.StandardFascade, this, propertyCollection, 108));
            this.D8Spex =
                this.Add(new SpectroGuideDeltaE99ParameterSet(this.StandardFascade, this, propertyCollection, 92));
            this.Dir45To0 = this.Add(new SpectroGuideDeltaE99ParameterSet(this.StandardFascade, this, propertyCollection, 4500));

            // This runs after the three Add calls so that AngleChildren, which CalculateDe
            // iterates, holds the parameter sets just created; children added later are not picked
            // up here.
            this.AngleChildren.AddRange(this.Children.OfType<DeltaEColorParameterSet>());

            this.SFactorsSettings = this.Add(new SpectroGuideSFactorsAsyncSettings(this.StandardFascade, this, propertyCollection));
        }

    }
}
