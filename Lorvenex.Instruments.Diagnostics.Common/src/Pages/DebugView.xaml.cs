using System.Windows.Controls;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages;

/// <summary>
/// Interaction logic for DebugView.xaml
/// </summary>
public partial class DebugView : UserControl
{
    /// <summary>
    /// Code-behind holds no logic; the view model drives the content.
    /// </summary>
    public DebugView()
    {
        InitializeComponent();

    }
}
