using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    internal class DeStarSFactorsAsyncSettings : SFactorsSettings
    {
        public DeStarSFactorsAsyncSettings(StandardFascade standardFascade, DeltaEColorSettings parent, InheritancePropertyCollection propertyCollection) : base(standardFascade, parent, propertyCollection, false)
        {
        }

        /// <summary>
        /// Reassigning MaxFailed to itself runs the setter, so the warning derived as Failed times
        /// the ratio is written back.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);

            // Because of the operator use in de star Warning = Failed * FailedPercent, we must not use the original values.
            this.ColorSettings.AngleMinus15.DeltaE.MaxFailed = this.ColorSettings.AngleMinus15.DeltaE.MaxFailed;
        }

        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);

            // We clean this here so that we are using the default values
            // Because of the operator use in de star Warning = Failed * FailedPercent, we must not use the original values.
            ((DeltaEStarSettings)this.ColorSettings).CanUserSetWarningsDirectly.ClearCurrent();
            // Clearing current values on the mode and on each angle makes them fall back to their
            // defaults after editing.
            this.ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => c.ClearCurrent());
        }
    }
}
