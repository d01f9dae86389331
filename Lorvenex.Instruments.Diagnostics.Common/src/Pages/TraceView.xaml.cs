/*
 * Code-behind for the trace view control; its constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    /// <summary>
    /// Interaction logic for TraceView.xaml
    /// </summary>
    public partial class TraceView : UserControl
    {
        public TraceView()
        {
            InitializeComponent();
        }
    }
}
