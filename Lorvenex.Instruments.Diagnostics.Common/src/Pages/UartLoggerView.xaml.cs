/*
 * Closes the generic ObjectExtension base over the diagnostics types (single forms, instruments,
 * instrument entries and events, plus a list or observable collections of them) as named
 * non-generic classes. It also declares the code-behind of the UART logger user control, whose
 * constructor only loads its markup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using This.Data;

using Lorvenex.Instruments;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    /// <summary>
    /// Wrapper for binding FormModel to ObjectExtension
    /// </summary>
    public class FormUI : ObjectExtension<TraceViewModel.FormModel>
    {
        /// <summary>
        /// The explicit public parameterless constructor, repeated in each wrapper, lets XAML
        /// create the type as an object element.
        /// </summary>
        public FormUI() : base() { }
    }

    public class FormsUI : ObjectExtension<List<TraceViewModel.FormModel>>
    {
        public FormsUI() : base() { }
    }

    public class InstrumentUI : ObjectExtension<Instrument>
    {
        public InstrumentUI() : base() { }
    }

    public class InstrumentEntryUI : ObjectExtension<Lorvenex.Data.Communication.InstrumentEntry>
    {
        public InstrumentEntryUI() : base() { }
    }

    /// <summary>
    /// The header variants wrap observable collections, so the wrapped value can raise
    /// collection-change notifications, unlike the plain List in FormsUI.
    /// </summary>
    public class InstrumentHeaderUI : ObjectExtension<ObservableCollection<Instrument>>
    {
        public InstrumentHeaderUI() : base() { }
    }
    public class InstrumentEntryHeaderUI : ObjectExtension<ObservableCollection<Lorvenex.Data.Communication.InstrumentEntry>>
    {
        public InstrumentEntryHeaderUI() : base() { }
    }
    public class EventHeaderUI : ObjectExtension<ObservableCollection<Lorvenex.Instruments.Diagnostics.Common.Services.InstrumentEventItem>>
    {
        public EventHeaderUI() : base() { }
    }

    public class EventUI : ObjectExtension<Lorvenex.Instruments.Diagnostics.Common.Services.InstrumentEventItem>
    {
        public EventUI() : base() { }
    }

    public partial class UartLoggerView : System.Windows.Controls.UserControl
    {
        public UartLoggerView()
        {
            // Builds the control tree from this partial class's XAML; elements named in the markup
            // are null until this call.
            InitializeComponent();
        }
    }
}
