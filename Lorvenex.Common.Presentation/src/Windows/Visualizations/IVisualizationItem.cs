namespace Lorvenex.Windows.Visualizations
{
	/// <summary>
	/// One visualization: its header, its data and the key of the use case that shows it.
	/// </summary>
	public interface IVisualizationItem
	{
		string Header { get; }

		object Data { get; }

		object UseCaseKey { get; }
	}
}
