/*
 * Base view model for pages that work on all instruments at once. On activation it builds an
 * Instrument for every entry the instrument service holds, publishes the list through Instruments
 * and passes it to a subclass hook. It then asks WPF to query command states again. It copies the
 * busy state into the enable service and cannot be deactivated while busy, here without a message.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Instruments.Diagnostics.Common.Modularity;
using Lorvenex.Instruments.Diagnostics.Common.Services;
using Lorvenex.Internal;
using Lorvenex.Windows;
using Lorvenex.Windows.Modularity;
using Lorvenex.Windows.ViewModels;
using This;
using This.Data;
using This.Modularity;
using This.ServiceLocation;

using System.Collections.Generic;
using System.Windows.Input;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    public class InstrumentsViewModel : CommonViewModel
    {
        private List<Instrument> instruments;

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

        public List<Instrument> Instruments
        {
            get
            {
                return instruments;
            }
            set
            {
                SetProperty(value, ref instruments, () => Instruments);
            }
        }

        public InstrumentsViewModel()
        {
            InstrumentManager = ServiceLocator.Current.GetInstance<InstrumentManager>();
            InstrumentService = ServiceLocator.Current.GetInstance<InstrumentService>();
            InstrumentEnableService = ServiceLocator.Current.GetInstance<InstrumentEnableService>();
            State.IsBusyChanged += (s, a) => InstrumentEnableService.IsReady = State.IsReady;
        }

        /// <summary>
        /// Sealed, so subclasses extend OnActivate(List&lt;Instrument&gt;) instead. The list is
        /// built anew on each activation, and the same list object is stored and handed to the
        /// hook.
        /// </summary>
        protected sealed override void OnActivate(UseCasePart part)
        {
            base.OnActivate(part);
            var instruments = new List<Instrument>();
            InstrumentService.InstrumentEntries.ForEach(t => instruments.Add(InstrumentService.GetInstrument(t)));
            Instruments = instruments;
            OnActivate(instruments);

            // InvalidateRequerySuggested makes WPF run CanExecute again on bound commands, so
            // their enabled state reflects the new instrument list.
            CommandManager.InvalidateRequerySuggested();
            OnRefreshCommands();
        }

        protected virtual void OnActivate(List<Instrument> instruments)
        {

        }

        protected override bool OnCanDeactivate(UseCasePart part)
        {
            if (State.IsBusy)
                return false;

            return base.OnCanDeactivate(part);
        }

        protected override void OnDeactivate(UseCasePart part)
        {
            base.OnDeactivate(part);
        }
    }
}
