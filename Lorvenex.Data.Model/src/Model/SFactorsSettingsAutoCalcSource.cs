/*
 * Exposes an inheritance collection, keyed by the auto-calc S-factors source id, whose current
 * item is a MeasureValue, and adds a copy of that value to a Standard during merge. The collection
 * identifier uses IsCollection to recognise existing entries and CreateCollection to make an empty
 * MeasureValue when one is needed.
 */
namespace Lorvenex.Data.Model
{
	public class SFactorsSettingsAutoCalcSource : InheritanceFascadeBase
	{
		public InheritancePropertyCollection PropertyCollection { get; protected set; }

		public SFactorsSettingsAutoCalcSource(StandardFascade root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection)
			: base(parent)
		{
			PropertyCollection = AddCollection(new InheritancePropertyCollection(root, propertyCollection, new PropertyCollectionIdentifier(
				NumberRange.Id_AutoCalcSFactorsSource,
				IsCollection,
CreateCollection), this));
		}

		public MeasureValue GetReferencedMeasureValue()
		{
			return PropertyCollection.GetCurrentCollection<MeasureValue>(false);
		}

		internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
		{
			base.Merge(standard, type, options);

			{
				var val = GetReferencedMeasureValue();

				if (val != null)
				{
					var col = standard.Items;

					var copy = MeasureValueOperations.Copy(val, false);
					// The id is reassigned from the source so the copy carries the id that
					// IsCollection checks.
					copy.Id = val.Id;

					col.Add(copy);
				}
			}
		}

		private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
		{
			if (collection.Id !=
				NumberRange.Id_AutoCalcSFactorsSource.Id)
				return false;

			// Both the id and the MeasureValue type must match; a collection with the right id but
			// another type is rejected.
			if (!(collection is MeasureValue))
				return false;

			return true;
		}

		private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
		{
			return new MeasureValue();
		}
	}
}
