/*
 * Exposes one inheritable MeasureValue collection on a fascade and copies that value into a
 * Standard during a merge. The constructor registers the collection under one NumberRange id.
 * IsCollection decides whether an existing collection matches, and CreateCollection builds a new
 * one when needed. Merge reads the value back through GetReferencedMeasureValue and adds it to the
 * standard's SpectroProfiler device-family settings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

using Lorvenex.Data;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.Spectro2Profiler;

using Lorvenex.Properties;

using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerMasterImageSource : InheritanceFascadeBase
    {
        public InheritancePropertyCollection PropertyCollection { get; protected set; }

        public Spectro2ProfilerMasterImageSource(StandardFascade root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection)
            : base(parent)
        {
            // AddCollection registers the collection with this fascade, and the result is kept so
            // GetReferencedMeasureValue and Merge can reach it later.
            this.PropertyCollection = this.AddCollection(new InheritancePropertyCollection(root, propertyCollection, new PropertyCollectionIdentifier(NumberRange.Id_StandardSpectro2ProfilerMasterImageSource, IsCollection, CreateCollection), this));
        }

        public MeasureValue GetReferencedMeasureValue()
        {
            return this.PropertyCollection.GetCurrentCollection<MeasureValue>();
        }

        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            base.Merge(standard, type, options);

            var measureValue = this.GetReferencedMeasureValue();
            // Merge treats a null result as "no referenced value", and in that case nothing is
            // added to the standard.
            if (measureValue != null)
            {
                // Single throws if the standard holds no DeviceFamilySettings for the
                // SpectroProfiler family, or more than one, so a merge here needs exactly one such
                // entry.
                var sdata = standard.Items.OfType<DeviceFamilySettings>().Single(d => d.IsForFamily(DeviceFamily.SpectroProfilerFamily.Id));

                // The value is passed through MeasureValueOperations.Copy before being added,
                // rather than adding the instance held by PropertyCollection.
                sdata.Items.Add(MeasureValueOperations.Copy(measureValue, false));
            }
        }

        bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            // Both tests must pass. A collection with the right id but a type other than
            // MeasureValue is rejected, and so is a MeasureValue with another id.
            if (collection.Id != NumberRange.Id_StandardSpectro2ProfilerMasterImageSource.Id)
                return false;
            if (!(collection is MeasureValue))
                return false;
            return true;
        }

        DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return new MeasureValue();
        }
    }
}
