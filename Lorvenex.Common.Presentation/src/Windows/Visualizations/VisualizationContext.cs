/*
 * Holds the data being visualized and its surrounding data context; both are set once in the
 * constructor.
 */
namespace Lorvenex.Windows.Visualizations
{
	public class VisualizationContext
	{
		public object Data { get; private set; }

		public object DataContext { get; private set; }

		public VisualizationContext(object dataContext, object data)
		{
			this.Data = data;
			this.DataContext = dataContext;
		}
	}
}
