/*
 * Manages which measure values of a ValueToleranceGroup act as master and trafo source, and
 * spreads the force-compensated setting across them. Trafo mode is not stored on the group: it is
 * on exactly when some measure value has IsTrafoSource equal to true. Removal and master
 * definition edit group.Items, while the queries read group.MeasureValues. Every public method
 * first rejects a null group through CheckThis.
 */
using System;
using System.Linq;

namespace Lorvenex.Data
{
    public static class ValueToleranceGroupExtensions
    {
        public static void SetIsTrafoMode(this ValueToleranceGroup group, bool value)
        {
            CheckThis(group);

            // Returning early keeps an already chosen trafo source when the mode is set on again.
            if (group.GetIsTrafoMode() == value)
            {
                return;
            }

            if (value)
            {
                // OrderBy is stable, so masters with equal device group order keep their list
                // order, and the first master is chosen. With no master, nothing is marked and the
                // mode stays off.
                var values = group.MeasureValues.OrderBy(m => m.GetDeviceGroupOrder()).Where(m => m.IsMaster == true);

                if (values.Any())
                {
                    values.First().IsTrafoSource = true;
                }
            }
            else
            {

                // Flags are reset to null, not false; both count as off in GetIsTrafoMode.
                group.MeasureValues.ForEach(m => m.IsTrafoSource = null);
            }

        }

        public static bool GetIsTrafoMode(this ValueToleranceGroup group)
        {
            CheckThis(group);
            return group.MeasureValues.Any(m => m.IsTrafoSource == true);
        }

        public static bool GetCanTrafoMode(this ValueToleranceGroup group)
        {
            CheckThis(group);
            // Needs at least two masters, so a single master gives false.
            return group.MeasureValues.Where(m => m.IsMaster == true).Count() > 1;
        }

        public static void ToggleTrafoMode(this ValueToleranceGroup group)
        {
            CheckThis(group);

            group.SetIsTrafoMode(!group.GetIsTrafoMode());
        }

        public static void SetForceCompensated(this ValueToleranceGroup group, bool value)
        {
            CheckThis(group);
            group.MeasureValues.ForEach(m => m.SetForceCompensated(value));

            group.RaisePropertyChanged();
        }

        public static bool GetForceCompensated(this ValueToleranceGroup group)
        {
            CheckThis(group);

            return group.MeasureValues.Any(m => m.ForceCompensatedOrIsCompensated());
        }

        public static bool GetCanToUncompensated(this ValueToleranceGroup group)
        {
            CheckThis(group);

            return group.MeasureValues.Any(m => m.CanToUncompensated());
        }

        public static void RemoveMeasureValueWithTrafoMode(this ValueToleranceGroup group, MeasureValue value)
        {
            CheckThis(group);

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            group.Items.Remove(value);

            var trafoValue = group.MeasureValues.FirstOrDefault(m => m.IsTrafoSource.HasValue && m.IsTrafoSource.Value);

            if (trafoValue == null)
            {
                group.SetIsTrafoMode(false);
            }

            // With a single value left, its trafo-source flag is cleared, so a lone value never
            // stays marked.
            if (group.MeasureValues.Count() == 1)
            {
                group.MeasureValues.ForEach(m => m.IsTrafoSource = null);
                group.SetIsTrafoMode(false);
            }
        }

        public static void DefineAsMaster(this ValueToleranceGroup group, MeasureValue value)
        {
            CheckThis(group);

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var valueGroup = value.GetDeviceGroup();

            if (valueGroup != null)
            {

                // ToList collects the matches first so that Items is not changed while the
                // MeasureValues query is still enumerating. IsMaster is then set even when the
                // value has no device group.
                group.MeasureValues.Where(m => m != value && m.GetDeviceGroup() == valueGroup)
                                   .ToList()
                                   .ForEach(m => group.Items.Remove(m));
            }

            value.IsMaster = true;
        }

        public static void DefineAsTrafoSource(this ValueToleranceGroup group, MeasureValue value)
        {
            CheckThis(group);

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (value.GetDeviceGroup() == null)
            {
                return;
            }

            // Clearing every flag before marking this value leaves at most one true flag in the
            // group.
            group.MeasureValues.ForEach(m => m.IsTrafoSource = null);
            value.IsTrafoSource = true;
        }

        public static MeasureValue GetSingleOrTrafoSource(this ValueToleranceGroup group)
        {
            CheckThis(group);

            var values = group.MeasureValues.ToList();

            // Zero values give null, and a single value is returned whatever its flag. With two or
            // more values, only the marked trafo source is returned, or null if none is marked.
            if (values.Count <= 1)
            {
                return values.FirstOrDefault();
            }

            return values.FirstOrDefault(m => m.IsTrafoSource == true);
        }

        private static void CheckThis(ValueToleranceGroup value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("ValueToleranceGroup is null.");
            }
        }
    }
}
