/*
 * Sets up one ΔE* parameter set. ΔE is a real tolerance with failure and warning limits, while ΔL,
 * Δa, Δb, ΔC and ΔH start as symmetric, info-only values. Each component is wrapped in a property
 * class that keeps symmetry in step across sibling sets and derives warning limits from ΔE's.
 * Sigma takes its default from the Lab sigma constant.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEStarParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        public SpectroGuideDeltaEStarParameterSet(StandardFascade standardFascade, SpectroGuideDeltaEStarSettings parent, InheritancePropertyCollection propertyCollection, int angle) : base(standardFascade, parent, propertyCollection, angle)
        {

            var defaultDeltaE = new ScaleTolerance { Mode = ScaleToleranceMode.Tolerance, IsSymmetric = false, MaxFailed = 1, MaxWarning = 0.7f };
            var defaultDeltaL = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };
            var defaultDeltaA = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };
            var defaultDeltaB = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };
            var defaultDeltaC = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };
            var defaultDeltaH = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };

            // Target is assigned after the initializer, so ΔE defaults to target 1.5, warning 0.7
            // and failure 1.
            defaultDeltaE.Target = 1.5f;
            defaultDeltaL.MaxFailed = 1;
            defaultDeltaA.MaxFailed = 1;
            defaultDeltaB.MaxFailed = 1;
            defaultDeltaC.MaxFailed = 1;
            defaultDeltaH.MaxFailed = 1;

            // Copying ΔE's warning of 0.7 onto components whose failure is 1 gives them the same
            // 0.7 warning-to-failure ratio. SpectroGuideDeltaEStarScaleTolerance reapplies that
            // ratio whenever a failure limit is later changed.
            defaultDeltaL.MaxWarning = defaultDeltaE.MaxWarning;
            defaultDeltaA.MaxWarning = defaultDeltaE.MaxWarning;
            defaultDeltaB.MaxWarning = defaultDeltaE.MaxWarning;
            defaultDeltaC.MaxWarning = defaultDeltaE.MaxWarning;
            defaultDeltaH.MaxWarning = defaultDeltaE.MaxWarning;


            // ΔE uses the sync tolerance type, whose settings lookup goes to the SpectroGuide
            // tolerance settings.
            DeltaE = AddProp(new SpectroGuideDeltaEStarSyncLabChWarningDeltaEScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaE));

            // Each component tolerance spreads a symmetry change to every ΔE* parameter set under
            // the same settings.
            DeltaL = AddProp(new SpectroGuideDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), defaultDeltaL));
            DeltaA = AddProp(new SpectroGuideDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), defaultDeltaA));
            DeltaB = AddProp(new SpectroGuideDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), defaultDeltaB));
            DeltaC = AddProp(new SpectroGuideDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), defaultDeltaC));
            DeltaH = AddProp(new SpectroGuideDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), defaultDeltaH));

            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }
}
