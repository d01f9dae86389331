/*
 * Keeps a group's Standard and MeasureSeries as entries in the inherited Items collection, picking
 * each out by type; the Standard is the first Standard item found.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

namespace Lorvenex.Data
{
    public class MeasureSeriesGroup : DataValueCollection
    {
        public MeasureSeriesGroup()
        {
        }

        public MeasureSeriesGroup(Standard standard)
        {
            this.Standard = standard;
        }

        /// <summary>
        /// The standard used for this group
        /// </summary>
        public Standard Standard
        {
            get
            {
                return Items.OfType<Standard>().FirstOrDefault();
            }
            set
            {
                // Replacing removes the first existing Standard before adding the new one, and
                // assigning null only removes it.
                var std = Items.OfType<Standard>().FirstOrDefault();
                if (std != null)
                    Remove(std);
                if(value != null)
                    Items.Add(value);
                RaisePropertyChanged();
            }
        }

        public IEnumerable<MeasureSeries> MeasureSeries => Items.OfType<MeasureSeries>();

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // MeasureSeries is computed from Items, so any item change must also announce it as
            // changed.
            RaisePropertyChanged(nameof(MeasureSeries));
        }
    }
}
