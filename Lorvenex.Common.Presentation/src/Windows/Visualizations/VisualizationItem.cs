/*
 * Holds the header, data and use-case key of a single visualization entry; all three are set only
 * through the constructor.
 */
namespace Lorvenex.Windows.Visualizations
{
	public class VisualizationItem : IVisualizationItem
	{
		public string Header { get; private set; }

		public object Data { get; private set; }

		public object UseCaseKey { get; private set; }

		public VisualizationItem(string header, object data, object useCaseKey)
		{
			this.Header = header;
			this.Data = data;
			this.UseCaseKey = useCaseKey;
		}
	}
}
