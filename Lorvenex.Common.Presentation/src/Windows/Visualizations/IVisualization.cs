using System.Collections.Generic;

namespace Lorvenex.Windows.Visualizations
{
	/// <summary>
	/// Tells whether it applies to a data item in its context and gives the visualizations for it.
	/// </summary>
	public interface IVisualization
	{
		int Order { get; }

		bool CanVisualize(VisualizationContext context);

		IEnumerable<IVisualizationItem> GetVisualizations(VisualizationContext context);
	}
}
