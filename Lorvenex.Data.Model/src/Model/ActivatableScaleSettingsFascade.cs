/*
 * Wraps a block of scale settings that can be switched on and off. IsActive needs at least one
 * ancestor collection holding current values plus the enabled flag, and Merge does nothing while
 * inactive. Activate writes defaults, runs the OnActivate hook and then notifies the root.
 * Deactivate clears current values, runs OnDeactivate and then notifies the root.
 */
using System.Linq;

namespace Lorvenex.Data.Model
{
    public class ActivatableScaleSettingsFascade : ScaleSettingsFascade
    {
        public ActivatableScaleSettingsFascade(InheritanceFascadeRoot root, InheritanceFascadeBase parent, InheritancePropertyCollection parentCollection, PropertyCollectionIdentifier identifier, bool defaultEnabled = true)
            : base(root, parent, parentCollection, identifier, defaultEnabled)
        {
        }

        /// <summary>
        /// Does nothing, so defaults are written only when ActivateInternal calls the base
        /// implementation directly.
        /// </summary>
        internal override void MakeDefault()
        {
        }

        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            if (!IsActive)
            {
                return;
            }

            base.Merge(standard, type, options);
        }

        public bool IsActive
        {
            get
            {
                // With no ancestor collection holding current values, the settings count as
                // inactive whatever IsEnabled says.
                if (!PropertyCollection.AncestorWithCurrentCollections.Any())
                {
                    return false;
                }

                return IsEnabled;
            }
        }

        public void Activate()
        {
            if (IsActive)
            {
                return;
            }

            // Defaults are in place before the hook runs and before the root is told that the
            // collection changed.
            ActivateInternal();
            OnActivate();
            Root.OnCollectionChanged(this, PropertyCollection);
        }

        protected void ActivateInternal()
        {
            if (IsActive)
            {
                return;
            }

            base.MakeDefault();
        }

        protected virtual void OnActivate()
        {
        }

        public void Deactivate()
        {
            if (!IsActive)
            {
                return;
            }

            DeactivateInternal();
            OnDeactivate();
            Root.OnCollectionChanged(this, PropertyCollection);
        }

        protected void DeactivateInternal()
        {
            PropertyCollection.ClearDescendantsWithCurrent(this);
        }

        protected virtual void OnDeactivate()
        {
        }
    }
}
