/*
 * Observable list of IObjectExtension nodes that keeps the ObjectExtensionCollection passed at
 * construction.
 */
namespace This.Data
{
	using System.Collections.ObjectModel;

	public class TreeNodeCollection : ObservableCollection<IObjectExtension>
	{
		public ObjectExtensionCollection Collection { get; private set; }

		public TreeNodeCollection(ObjectExtensionCollection collection)
		{
			Collection = collection;
		}
	}
}
