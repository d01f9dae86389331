namespace Lorvenex.Security.Diagnostics
{
	using System.Windows.Controls;

	/// <summary>
	/// The security diagnostics view.
	/// </summary>
	public partial class SecurityDiagnosticsView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SecurityDiagnosticsView"/> class.
		/// </summary>
		public SecurityDiagnosticsView()
		{
			// Loads the XAML markup, which declares no child content for this view.
			this.InitializeComponent();
		}
	}
}
