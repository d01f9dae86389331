/*
 * Code-behind of the single-instrument home view, which only loads its XAML content.
 */
using System.Windows.Controls;

namespace Lorvenex.Instruments.Diagnostics.Pages;

public partial class SingleInstrumentHomeView : UserControl
{
    public SingleInstrumentHomeView()
    {
        this.InitializeComponent();
    }
}
