/*
 * Code-behind of the single-instrument view, which only loads its XAML content.
 */
using System.Windows.Controls;

namespace Lorvenex.Instruments.Diagnostics.Pages;

public partial class SingleInstrumentView : UserControl
{
    public SingleInstrumentView()
    {
        this.InitializeComponent();
    }
}
