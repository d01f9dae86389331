/*
 * Tracks at most one pinned instrument entry and derives IsReady and IsBusy from it together with
 * a settable flag. Pin and Unpin change the entry, raise notifications for both derived
 * properties, and only then fire Pinned or Unpinned. Pin throws if an entry is already pinned.
 */
using This.ViewModels;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Internal;
using System;
using System.Linq.Expressions;

namespace Lorvenex.Instruments.Diagnostics.Common.Services
{
    public class InstrumentEnableService : NotificationObject
    {
		public event EventHandler<InstrumentEntryEventArgs> Pinned;
		public event EventHandler<InstrumentEntryEventArgs> Unpinned;

		public bool IsReady
        {
            // IsReady is false whenever an entry is pinned, whatever isReady holds. Setting
            // IsReady to true during a pin still reads back as false.
            get => PinnedInstrumentEntry == null && isReady;
            set 
            { 
                SetProperty(value, ref isReady, () => IsReady); 
                // IsBusy has no backing field, so its change is raised by hand whenever one of
                // IsReady's inputs changes.
                RaisePropertyChanged(() => IsBusy); 
            }
        }
        public bool IsBusy
        {
            get => !IsReady;
        }

        public InstrumentEntry PinnedInstrumentEntry
        {
            get => pinnedEntry;
            set => SetProperty(value, ref pinnedEntry, () => PinnedInstrumentEntry);
        }

        public void Pin(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);

            if (PinnedInstrumentEntry != null)
                throw new InvalidOperationException("Instrument already pinned");

            PinnedInstrumentEntry = entry;
            RaisePropertyChanged(() => IsReady);
            RaisePropertyChanged(() => IsBusy);
            Pinned?.Invoke(this, new InstrumentEntryEventArgs(PinnedInstrumentEntry));
        }

        public void Unpin()
        {
            // Calling Unpin with nothing pinned does nothing and raises no event.
            if (pinnedEntry == null)
                return;

            // The entry is captured before it is cleared, so Unpinned receives the entry that was
            // pinned rather than null.
            var pinned = PinnedInstrumentEntry;
            PinnedInstrumentEntry = null;
            RaisePropertyChanged(() => IsReady);
            RaisePropertyChanged(() => IsBusy);
            Unpinned?.Invoke(this, new InstrumentEntryEventArgs(pinned));
        }

        /// <summary>
        /// Starting at true means a new service reads as ready until something sets the flag to
        /// false or pins an entry.
        /// </summary>
        private bool isReady = true;
        private InstrumentEntry pinnedEntry;
    }
}
