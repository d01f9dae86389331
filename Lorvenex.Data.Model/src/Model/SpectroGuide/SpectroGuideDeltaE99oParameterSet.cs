/*
 * Builds the per-angle tolerances for the 99o variant. Six default ScaleTolerance objects are made
 * for dE, dL, da, db, dC and dH; all of them except dE are symmetric and absolute. A switch on the
 * angle code then fills in the dE target and the component failure limits. The five component
 * tolerances are wrapped in SpectroGuideDeltaE99oScaleTolerance, which spreads symmetry changes to
 * sibling sets. dE uses its own sync type, and Sigma uses the Lab range.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaE99oParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        public SpectroGuideDeltaE99oParameterSet(StandardFascade standardFascade, SpectroGuideDeltaE99oSettings parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // Unlike the 2000 variant, no target is set here; the angle switch below supplies it.
            var tolDE = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AL,
                IsSymmetric = false,
                MaxFailed = 1.0f,
                MaxWarning = 0.7f,
            };
            var tolL = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true,
            };
            var tolA = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true,
            };
            var tolB = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true,
            };
            var tolC = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true,
            };
            var tolH = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true,
            };

            // The three codes match those passed by SpectroGuideDeltaE99oSettings. For example,
            // angle 108 gives a dE target of 1.5 and a MaxFailed of 1.0 for each of L, a, b, C and
            // H. Any other angle leaves the target and the MaxFailed values at what ScaleTolerance
            // provides by default.
            switch (angle)
            {
                case 108: //D8/Spin
                case 92: //D8/Spex
                case 4500: // 45/0
                    tolDE.Target = 1.5f;    //Nominal
                    tolL.MaxFailed = 1.0f;
                    tolA.MaxFailed = 1.0f;
                    tolB.MaxFailed = 1.0f;
                    tolC.MaxFailed = 1.0f;
                    tolH.MaxFailed = 1.0f;
                    break;
            }

            // dE must use DeltaESyncDeltaEWithSymmetricScaleTolerance because the component
            // IsSymmetric setter casts DeltaE to this type and calls ChangeTargetFromSyncValue on
            // it.
            DeltaE = AddProp(new DeltaESyncDeltaEWithSymmetricScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), tolDE));
            // All five component properties must be SpectroGuideDeltaE99oScaleTolerance, because
            // its IsSymmetric setter casts each sibling's DeltaL through DeltaH to that type.
            DeltaL = AddProp(new SpectroGuideDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), tolL));
            DeltaA = AddProp(new SpectroGuideDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), tolA));
            DeltaB = AddProp(new SpectroGuideDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), tolB));
            DeltaC = AddProp(new SpectroGuideDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), tolC));
            DeltaH = AddProp(new SpectroGuideDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), tolH));
            // Sigma uses NumberRange.SigmaLab, where the 2000 variant uses SigmaLCH.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }
}
