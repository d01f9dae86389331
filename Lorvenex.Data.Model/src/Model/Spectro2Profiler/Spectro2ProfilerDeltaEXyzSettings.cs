/*
 * Sets up the XYZ delta E settings with all four color-space flags, one 4500 parameter set and
 * asynchronous S-factors settings. It adds its own xyXYZ pass/fail flag, which is cleared with the
 * base flags when the settings become a group standard.
 */
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEXyzSettings : Spectro2ProfilerDeltaEColorSettings
    {
        /// <summary>
        /// Every flag is enabled, and the last two arguments make XYZ and xyY default to true
        /// instead of false.
        /// </summary>
        public Spectro2ProfilerDeltaEXyzSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, true, true, true, true, true)
        {
            // Defaults to false and is stored in the collection passed in.
            PassFaildxyXYZ = AddProp(new InheritancePropertyBool(propertyCollection,
                new PropertyIdentifier(NumberRange.Id_xyXYZPassFail), false));

            Dir45To0 = Add(new Spectro2ProfilerDeltaEXyzParameterSet(StandardFascade, this, propertyCollection, 4500));
            AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());
            SFactorsSettings = Add(new Spectro2ProfilerSFactorsAsyncSettings(StandardFascade, this, propertyCollection));
        }

        public InheritancePropertyBool PassFaildxyXYZ { get; protected set; }

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();

            // Runs after the base reset; the null check is kept even though the constructor always
            // assigns this flag.
            PassFaildxyXYZ?.ClearCurrent();
        }
    }
}
