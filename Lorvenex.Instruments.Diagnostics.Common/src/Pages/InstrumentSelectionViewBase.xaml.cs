/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using Lorvenex.Instruments.Diagnostics.Common.Model;
using System.Windows.Controls;
using This.Data;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages;

/// <summary>
/// Interaction logic for InstrumentSelectionViewBase.xaml
/// </summary>
public partial class InstrumentSelectionViewBase : UserControl
{
    public InstrumentSelectionViewBase()
    {
        InitializeComponent();
    }
}
