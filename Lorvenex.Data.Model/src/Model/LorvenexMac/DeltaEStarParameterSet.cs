/*
 * Builds the per-angle tolerances used for delta E star. The constructor picks fixed limits by
 * measuring angle and snapshots the component limits as defaults for new entries. It then derives
 * each component's warning limit from the overall dE warning-to-failed ratio and registers all
 * tolerances plus a sigma value on the set. DeltaEStarSettings creates one instance for each of
 * its six angles. Later edits go through DeltaEStarScaleTolerance, which keeps the same warning
 * ratio while sync is active.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Represents a parameter Set for a specific angle. Only used in the delta star calculation for batch measuring and profiles.
    /// </summary>
    public class DeltaEStarParameterSet : DeltaEColorParameterSet
    {
        public DeltaEStarParameterSet(StandardFascade standardFascade, DeltaEStarSettings parent, int angle)
            : base(standardFascade, parent, angle)
        {
            // The overall dE tolerance is asymmetric with MaxFailed 1.0 and MaxWarning 0.7, and
            // that 0.7/1.0 ratio is what every component warning below is scaled by.
            ScaleTolerance tolDeltaE_Lab = new ScaleTolerance() { Mode = ScaleToleranceMode.Both, IsSymmetric = false, MaxFailed = 1.0f, MaxWarning = 0.7f };
            // Components L, a, b, C and H start symmetric, and only their MaxFailed is set per
            // angle below.
            ScaleTolerance tolDeltaE_LabL = new ScaleTolerance() { Mode = ScaleToleranceMode.Symmetric, IsSymmetric = true };
            ScaleTolerance tolDeltaE_A = new ScaleTolerance() { Mode = ScaleToleranceMode.Symmetric, IsSymmetric = true };
            ScaleTolerance tolDeltaE_B = new ScaleTolerance() { Mode = ScaleToleranceMode.Symmetric, IsSymmetric = true };
            ScaleTolerance tolDeltaE_C = new ScaleTolerance() { Mode = ScaleToleranceMode.Symmetric, IsSymmetric = true };
            ScaleTolerance tolDeltaE_H = new ScaleTolerance() { Mode = ScaleToleranceMode.Symmetric, IsSymmetric = true };

            /// set tolerance values for Standard ASTM E2539 dE*
            switch (angle)
            {
                case -15:
                    tolDeltaE_Lab.Target = 2.0f;
                    tolDeltaE_LabL.MaxFailed = 2.0f;
                    tolDeltaE_A.MaxFailed = 2.0f;
                    tolDeltaE_B.MaxFailed = 2.0f;
                    tolDeltaE_C.MaxFailed = 1.0f;
                    tolDeltaE_H.MaxFailed = 1.0f;
                    break;
                case 15:
                    tolDeltaE_Lab.Target = 2.0f;
                    tolDeltaE_LabL.MaxFailed = 2.0f;
                    tolDeltaE_A.MaxFailed = 1.0f;
                    tolDeltaE_B.MaxFailed = 1.0f;
                    tolDeltaE_C.MaxFailed = 1.0f;
                    tolDeltaE_H.MaxFailed = 1.0f;
                    break;
                case 25:
                    tolDeltaE_Lab.Target = 1.5f;
                    tolDeltaE_LabL.MaxFailed = 1.0f;
                    tolDeltaE_A.MaxFailed = 1.0f;
                    tolDeltaE_B.MaxFailed = 1.0f;
                    tolDeltaE_C.MaxFailed = 1.0f;
                    tolDeltaE_H.MaxFailed = 1.0f;
                    break;
                case 45:
                    tolDeltaE_Lab.Target = 1.5f;
                    tolDeltaE_LabL.MaxFailed = 1.0f;
                    tolDeltaE_A.MaxFailed = 1.0f;
                    tolDeltaE_B.MaxFailed = 1.0f;
                    tolDeltaE_C.MaxFailed = 1.0f;
                    tolDeltaE_H.MaxFailed = 1.0f;
                    break;
                case 75:
                    tolDeltaE_Lab.Target = 1.5f;
                    tolDeltaE_LabL.MaxFailed = 1.0f;
                    tolDeltaE_A.MaxFailed = 1.0f;
                    tolDeltaE_B.MaxFailed = 1.0f;
                    tolDeltaE_C.MaxFailed = 1.0f;
                    tolDeltaE_H.MaxFailed = 1.0f;
                    break;
                case 110:
                    tolDeltaE_Lab.Target = 1.5f;
                    tolDeltaE_LabL.MaxFailed = 1.0f;
                    tolDeltaE_A.MaxFailed = 1.0f;
                    tolDeltaE_B.MaxFailed = 1.0f;
                    tolDeltaE_C.MaxFailed = 1.0f;
                    tolDeltaE_H.MaxFailed = 1.0f;
                    break;
            }


            // The copies are taken before warnings and factors are assigned, so each component's
            // ReturnDefaultValue holds the angle's MaxFailed without the derived MaxWarning or the
            // factor of 1.
            ScaleTolerance DefaultValuesForNewDL = new ScaleTolerance();
            ScaleTolerance DefaultValuesForNewDA = new ScaleTolerance();
            ScaleTolerance DefaultValuesForNewDB = new ScaleTolerance();
            ScaleTolerance DefaultValuesForNewDC = new ScaleTolerance();
            ScaleTolerance DefaultValuesForNewDH = new ScaleTolerance();

            InheritancePropertyScaleTolerance.Copy(tolDeltaE_LabL, DefaultValuesForNewDL, false);
            InheritancePropertyScaleTolerance.Copy(tolDeltaE_A, DefaultValuesForNewDA, false);
            InheritancePropertyScaleTolerance.Copy(tolDeltaE_B, DefaultValuesForNewDB, false);
            InheritancePropertyScaleTolerance.Copy(tolDeltaE_C, DefaultValuesForNewDC, false);
            InheritancePropertyScaleTolerance.Copy(tolDeltaE_H, DefaultValuesForNewDH, false);

            // Warning = Failed × dE warning, and with dE MaxFailed at 1.0 the dE MaxWarning of 0.7
            // acts as the ratio. For example, at -15 a dL MaxFailed of 2.0 gives MaxWarning 1.4,
            // and a dC MaxFailed of 1.0 gives 0.7.
            tolDeltaE_LabL.MaxWarning = tolDeltaE_LabL.MaxFailed * tolDeltaE_Lab.MaxWarning;
            tolDeltaE_A.MaxWarning = tolDeltaE_A.MaxFailed * tolDeltaE_Lab.MaxWarning;
            tolDeltaE_B.MaxWarning = tolDeltaE_B.MaxFailed * tolDeltaE_Lab.MaxWarning;
            tolDeltaE_C.MaxWarning = tolDeltaE_C.MaxFailed * tolDeltaE_Lab.MaxWarning;
            tolDeltaE_H.MaxWarning = tolDeltaE_H.MaxFailed * tolDeltaE_Lab.MaxWarning;

            // All factors start at 1, and DeltaEToleranceSubMethode overwrites them whenever its
            // selected method changes.
            tolDeltaE_LabL.Factor = 1.0f;
            tolDeltaE_A.Factor = 1.0f;
            tolDeltaE_B.Factor = 1.0f;
            tolDeltaE_C.Factor = 1.0f;
            tolDeltaE_H.Factor = 1.0f;


            // dE uses a sync-aware tolerance type, which DeltaEStarSettings relies on when it
            // pushes the direct-warning mode into each angle. The components use
            // DeltaEStarScaleTolerance, which reads this DeltaE back to rescale their warnings.
            this.DeltaE = AddProp(new LorvenexMacDeltaEStarSyncLabChWarningDeltaEScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), tolDeltaE_Lab));
            DeltaL = AddProp(new DeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), tolDeltaE_LabL) { ReturnDefaultValue = DefaultValuesForNewDL });
            DeltaA = AddProp(new DeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), tolDeltaE_A) { ReturnDefaultValue = DefaultValuesForNewDA });
            DeltaB = AddProp(new DeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), tolDeltaE_B) { ReturnDefaultValue = DefaultValuesForNewDB });
            DeltaC = AddProp(new DeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), tolDeltaE_C) { ReturnDefaultValue = DefaultValuesForNewDC });
            DeltaH = AddProp(new DeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), tolDeltaE_H) { ReturnDefaultValue = DefaultValuesForNewDH });
            // Sigma is added to this set's own property collection with NumberRange.SigmaLab as
            // its default.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }
}
