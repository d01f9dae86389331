/*
 * Groups the index tolerance scales: tinting strength at 45 and 75 degrees, IntEmission, VciMipa,
 * Flop, and one metamerism scale per entry of IllObsEnum.Instance.LorvenexMacValues. The
 * constructor adds every scale as a child and subscribes to each index scale's ToleranceChanged.
 * SyncTolerances then copies a changed group's limits onto the other tolerance groups of the same
 * scale. Scale listing is restricted to LorvenexMacColorIndexScaleSettings children. With
 * tolerances enabled, a scale is offered only while it is inactive or still has an unset
 * tolerance.
 */
using System.Collections.Generic;
using System.Linq;

using Lorvenex.Data.Common;
using System;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class LorvenexMacIndicesSettings : ToleranceSettingsFascade
    {
        /// <summary>
        /// Re-entry guard, set while partner tolerances are written, so that change events raised
        /// by those writes do not start another sync.
        /// </summary>
        private bool syncing;

        #region Tintingstrengthindices

        public LorvenexMacScaleAPPTSSettings APPTS45 { get; }

        public LorvenexMacScaleTSMaxSettings TSMax45 { get; }

        public LorvenexMacScaleTSSettings TS45 { get; }

        public LorvenexMacScaleAPPTSSettings APPTS75 { get; }

        public LorvenexMacScaleTSMaxSettings TSMax75 { get; }

        public LorvenexMacScaleTSSettings TS75 { get; }

        #endregion

        #region Classical data

        public LorvenexMacScaleIntEmissionSettings IntEmission { get; }
        public LorvenexMacScaleVciMipaSettings VciMipa { get; }

        #endregion

        public LorvenexMacScaleFlopSettings Flop { get; }

        public LorvenexMacIndicesSettings(InheritanceFascadeRoot root, InheritanceFascadeBase parent,
            InheritancePropertyCollection propertyCollection, bool withTolerances)
            : base(root, parent, propertyCollection, withTolerances)
        {
            APPTS45 = Add(new LorvenexMacScaleAPPTSSettings(this, ScaleAngle.Angle45));
            TSMax45 = Add(new LorvenexMacScaleTSMaxSettings(this, ScaleAngle.Angle45));
            TS45 = Add(new LorvenexMacScaleTSSettings(this, ScaleAngle.Angle45));
            APPTS75 = Add(new LorvenexMacScaleAPPTSSettings(this, ScaleAngle.Angle75));
            TSMax75 = Add(new LorvenexMacScaleTSMaxSettings(this, ScaleAngle.Angle75));
            TS75 = Add(new LorvenexMacScaleTSSettings(this, ScaleAngle.Angle75));
            
            IntEmission = Add(new LorvenexMacScaleIntEmissionSettings(this));
            VciMipa = Add(new LorvenexMacScaleVciMipaSettings(this));
            Flop = Add(new LorvenexMacScaleFlopSettings(this));

            foreach (var value in IllObsEnum.Instance.LorvenexMacValues)
            {
                Add(new LorvenexMacScaleMetamerismIndexSettings(this, value));
            }

            // Runs after all Add calls so every index scale, including the metamerism ones, gets
            // the handler; scales added later would not be subscribed.
            foreach (var scaleBase in Children.OfType<LorvenexMacColorIndexScaleSettings>())
            {
                scaleBase.ToleranceChanged += SyncTolerances;
            }
        }

        /// <summary>
        /// Builds a new list on each call, keeping only the metamerism entries of ScaleSettings.
        /// </summary>
        public List<LorvenexMacScaleMetamerismIndexSettings> GetAllMetamerismSettings()
        {
            return ScaleSettings.OfType<LorvenexMacScaleMetamerismIndexSettings>().ToList();
        }

        /// <summary>
        /// Without tolerances the base list is used unchanged; with them, only index scales passing
        /// IsAvailable are returned, materialised to a list.
        /// </summary>
        protected override IEnumerable<ToleranceScaleSettingsFascade> GetAvailableScaleSettings()
        {
            if (!WithTolerances)
            {
                return base.GetAvailableScaleSettings();
            }

            return Children.OfType<LorvenexMacColorIndexScaleSettings>().Where(IsAvailable).ToList();
        }

        protected override IEnumerable<ToleranceScaleSettingsFascade> GetScaleSettings()
        {
            // Drops any base scale that is not a LorvenexMacColorIndexScaleSettings.
            return base.GetScaleSettings().Where(s => s is LorvenexMacColorIndexScaleSettings);
        }

        private bool IsAvailable(LorvenexMacColorIndexScaleSettings item)
        {
            // If the group is not active, it is always available.
            if (!item.IsActive)
            {
                return true;
            }
            // An active scale stays available only while at least one tolerance property in its
            // group children has no value; with no groups, Any yields false and the scale is not
            // available.
            return item.Children.OfType<LorvenexMacColorIndexScaleGroupSettings>()
                    .SelectMany(i => i.Properties.OfType<InheritancePropertyScaleTolerance>())
                    .Any(t => !t.HasValue);
        }

        private void SyncTolerances(object sender, EventArgs e)
        {
            if (syncing)
            {
                return;
            }
            syncing = true;
            // Only group-level senders are synchronised; any other sender sets and clears the
            // guard and does nothing else.
            var grpSettings = sender as LorvenexMacColorIndexScaleGroupSettings;
            if (grpSettings != null)
            {
                SyncSingleTolerances(grpSettings);
            }
            syncing = false;
        }

        private void SyncSingleTolerances(LorvenexMacColorIndexScaleGroupSettings groupSettings)
        {
            // Parent is cast to the scale type, so the group must belong to a
            // LorvenexMacColorIndexScaleSettings; every sibling group except the sender receives a
            // copy with factor 1.0.
            foreach (var item in ((LorvenexMacColorIndexScaleSettings)groupSettings.Parent).ToleranceGroups.Where(t => t != groupSettings))
            {
                SyncTolerances(groupSettings, item, 1.0f);
            }
        }

        private void SyncTolerances(LorvenexMacColorIndexScaleGroupSettings settings,
            LorvenexMacColorIndexScaleGroupSettings partner, float factor)
        {
            // Nothing is copied when either side has no tolerance or the source has no value, so
            // an unset source never clears a partner.
            if (partner.Tolerance != null && settings.Tolerance != null && settings.Tolerance.HasValue)
            {
                partner.Tolerance.MaxFailed = CalculateValue(settings.Tolerance.MaxFailed, factor);
                partner.Tolerance.MinFailed = CalculateValue(settings.Tolerance.MinFailed, factor);
                partner.Tolerance.MaxWarning = CalculateValue(settings.Tolerance.MaxWarning, factor);
                partner.Tolerance.MinWarning = CalculateValue(settings.Tolerance.MinWarning, factor);
            }
        }

        /// <summary>
        /// Lifted float? multiplication: null stays null, and with factor 1.0 a MaxFailed of 103 is
        /// copied as 103.
        /// </summary>
        private float? CalculateValue(float? value, float factor)
        {
            return value*factor;
        }
    }
}
