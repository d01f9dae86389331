using System.Windows.Controls;

namespace Lorvenex.Windows.Controls
{
    /// <summary>
    /// Interaction logic for ErrorDetailView.xaml
    /// </summary>
    public partial class ErrorDetailView : UserControl
    {
        /// <summary>
        /// Builds the control from its XAML.
        /// </summary>
        public ErrorDetailView()
        {
            InitializeComponent();
        }
    }
}
