/*
 * WPF user control whose constructor builds its markup-defined content through
 * InitializeComponent.
 */
#pragma warning disable CS1591
namespace This.Modularity.Diagnostics
{
    using System.Windows.Controls;

    /// <summary>
    /// ActivationDiagnosticsView
    /// </summary>
    public partial class ActivationDiagnosticsView : UserControl
    {
        public ActivationDiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
#pragma warning restore CS1591
