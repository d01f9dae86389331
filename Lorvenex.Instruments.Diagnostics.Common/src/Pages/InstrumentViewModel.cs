/*
 * Base view model for a page bound to one instrument of type T. It gets the instrument services
 * from the service locator, copies the busy state into the enable service's ready flag, and
 * refuses deactivation with a message while busy. It clears Instrument when deactivated.
 */
using Lorvenex.Instruments;
using Lorvenex.Instruments.Diagnostics.Common.Modularity;
using Lorvenex.Instruments.Diagnostics.Common.Services;
using Lorvenex.Windows;
using Lorvenex.Windows.ViewModels;
using This.Modularity;
using This.ServiceLocation;

using System.Windows;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    public class InstrumentViewModel<T> : CommonViewModel where T : Instrument
    {
        private T instrument;

        protected InstrumentManager InstrumentManager
        {
            get; private set;
        }
        protected InstrumentService InstrumentService
        {
            get; private set;
        }
        protected InstrumentEnableService InstrumentEnableService
        {
            get; private set;
        }

        public T Instrument
        {
            get { return instrument; }
            set
            {
                SetProperty(value, ref instrument, () => Instrument);
            }
        }

        public InstrumentViewModel()
        {
            InstrumentManager = ServiceLocator.Current.GetInstance<InstrumentManager>();
            InstrumentService = ServiceLocator.Current.GetInstance<InstrumentService>();
            InstrumentEnableService = ServiceLocator.Current.GetInstance<InstrumentEnableService>();
            // Each busy change sets IsReady from State.IsReady, so the enable service follows this
            // page's work.
            State.IsBusyChanged += (s, a) => InstrumentEnableService.IsReady = State.IsReady;
        }

        /// <summary>
        /// Empty hook for subclasses; this class does not call it.
        /// </summary>
        protected virtual void OnActivate(T instrument)
        {

        }

        protected override bool OnCanDeactivate(UseCasePart part)
        {
            if (State.IsBusy)
            {
                MessageBox.Show("Instrument is already running.", MainApplication.AppTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            return base.OnCanDeactivate(part);
        }

        protected override void OnDeactivate(UseCasePart part)
        {
            // Clearing Instrument raises its change notification before the base deactivation
            // runs.
            this.Instrument = null;
            base.OnDeactivate(part);
        }
    }
}
