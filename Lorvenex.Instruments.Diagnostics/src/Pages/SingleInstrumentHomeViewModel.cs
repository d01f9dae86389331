/*
 * Drives the diagnostics home page for one instrument. On activation it reads its context,
 * activates the SingleInstrument child path without an entry, adopts an already known matching
 * entry, and then starts the local USB provider on a background task. Instrument manager add and
 * remove events keep one current entry: the first entry that passes the family filter is taken,
 * and if the current one is removed, another matching entry replaces it or the child is cleared.
 * Changes to the current entry and the child use case go through State.Synchronization.Send, and
 * the connect hint shows whenever no entry is current.
 */
using System;
using System.Linq;
using System.Windows;
using Lorvenex.Configuration;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Diagnostics.Common;
using Lorvenex.Instruments.Diagnostics.Common.Pages;
using Lorvenex.Instruments.Diagnostics.Model;
using Lorvenex.Internal;
using Lorvenex.Windows.Modularity;
using Lorvenex.Windows.ViewModels;
using This.Data;
using This.Modularity;
using This.Tasks;

namespace Lorvenex.Instruments.Diagnostics.Pages;

[UseCasePart(UseCaseKey.SingleInstrumentHome, RegionKey.ShellRegion, typeof(SingleInstrumentHomeView))]
public class SingleInstrumentHomeViewModel : CommonViewModel
{
    private SingleInstrumentHomeContext context;
    private UseCaseManager manager;
    private InstrumentManager instrumentManager;
    private InstrumentEntry currentInstrumentEntry;
    private Visibility connectInstrumentHintVisibility;
    private IObjectExtension<InstrumentEntry> instrumentEntryExtension;
    private ObjectExtensionDescriptor<InstrumentEntry> instrumentEntryType;

    public LocalInstrumentProvider ProviderLocal { get; }

    public SingleInstrumentHomeViewModel(UseCaseManager manager, LocalInstrumentProvider providerLocal, InstrumentManager instrumentManager)
    {
        this.instrumentManager = instrumentManager;
        this.ProviderLocal = providerLocal;
        this.manager = manager;
        this.ConnectInstrumentHintVisibility = Visibility.Collapsed;

        instrumentEntryType = new ObjectExtensionDescriptor<InstrumentEntry>();

        // Gives each extension object built from an entry a FamilyName property, and GetFamilyName
        // turns a null family name into an empty string.
        instrumentEntryType.ExtendsWithProperty("FamilyName", GetFamilyName);

        // register InstrumentEntryEvent handler
        this.instrumentManager.InstrumentEntryAdded += OnInstrumentEntryAdded;
        // Both handlers ignore events while CurrentPart is null, so entries found while the page
        // is inactive are picked up only by the search in OnActivate.
        this.instrumentManager.InstrumentEntryRemoved += OnInstrumentEntryRemoved;
    }

    /// <summary>
    /// Set on every activation from the use case parameter, and the provider start, the credentials
    /// and the family filter all read it.
    /// </summary>
    public SingleInstrumentHomeContext Context
    {
        get => context;
        set => SetProperty(value, ref context, () => Context);
    }

    /// <summary>
    /// The currently entry used by the children use case
    /// </summary>
    public IObjectExtension<InstrumentEntry> CurrentInstrumentEntryExtension
    {
        get => instrumentEntryExtension;
        private set => SetProperty(value, ref instrumentEntryExtension, () => CurrentInstrumentEntryExtension);
    }

    /// <summary>
    /// The currently entry used by the children use case
    /// </summary>
    public InstrumentEntry CurrentInstrumentEntry
    {
        get => currentInstrumentEntry;
        // Besides storing the entry, the setter rebuilds the extension wrapper (null for a null
        // entry) and makes the connect hint visible only when no entry is set.
        set
        {
            SetProperty(value, ref currentInstrumentEntry, () => CurrentInstrumentEntry);
            CurrentInstrumentEntryExtension = value != null ? instrumentEntryType.CreateObjectExtension(value) : null;
            ConnectInstrumentHintVisibility = value == null ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public Visibility ConnectInstrumentHintVisibility
    {
        get => connectInstrumentHintVisibility;
        set => SetProperty(value, ref connectInstrumentHintVisibility, () => ConnectInstrumentHintVisibility);
    }


    /// <summary>
    /// Runs on the task started in OnActivate. It skips the start only when a context exists and
    /// its StartLocalProvider is false, and a null context still starts the provider with null
    /// credentials.
    /// </summary>
    private void StartProviderAsync(TaskProgress<string> obj)
    {
        if (Context?.StartLocalProvider == false)
            return;

        // Start Provider LOCAL
        var settings = new InitSettings();

        // The local provider is limited to USB with auto-connect on.
        settings.EnableTCPIP = false;                // no network for local connection
        settings.EnableUSB = true;
        settings.USBAutoConnect = true;
        ProviderLocal.Run(Context?.LocalProviderUser, Context?.LocalProviderPassword, settings);
        // OnProviderStarted runs through State.Synchronization.Send, so the hint property is set
        // there and not on the background task.
        State.Synchronization.Send(OnProviderStarted);
    }

    private void OnProviderStarted()
    {
        // If the single selection has not been made yet
        // ..show a hint why we could not found an instrument entry
        if (CurrentInstrumentEntry == null)
        {
            ConnectInstrumentHintVisibility = Visibility.Visible;
        }
    }

    protected override void OnActivate(UseCasePart part)
    {
        // A missing parameter, or one of another type, yields a default context with the header
        // "Diagnostics", the local provider started and no family filter.
        Context = part.UseCase.Parameter as SingleInstrumentHomeContext ?? new SingleInstrumentHomeContext();

        Error = null;
        // ActivatePath gets a null parameter, so the child runs without an entry until
        // ActivateInstrumentEntry passes one.
        manager.GetUseCase(UseCaseKey.SingleInstrument)
               .ActivatePath(null);

        // An entry found before this page was activated (the updater runs its provider first)
        // raised its event before the handlers were there, so it is taken up here.
        var existingEntry = instrumentManager.InstrumentEntries.ToList().FirstOrDefault(OnFilterInstrumentEntry);
        // The filter reads Context, so this search depends on Context having been assigned above.
        if (existingEntry is not null)
            ActivateInstrumentEntry(existingEntry);

        // The provider starts only after the search for an existing entry, so entries it finds
        // later arrive through OnInstrumentEntryAdded.
        TaskCreator.RunAsync(State, StartProviderAsync);
    }

    /// <summary>
    /// Instrument Entry removed
    /// </summary>
    private void OnInstrumentEntryRemoved(object sender, InstrumentEntryEventArgs args)
    {
        // ignore if instument entry is not the current one
        if (!CompareOperations.Equal(args.InstrumentEntry, CurrentInstrumentEntry))
            return;

        // ignore if view is not active
        if (CurrentPart == null)
            return;

        // select an another instrument entry
        var entry = instrumentManager.InstrumentEntries.Where(i => i != args.InstrumentEntry)
                                     .Where(OnFilterInstrumentEntry)
                                     .FirstOrDefault();

        // Activate other Instrument Entry or deactivate single instrun use case
        if (entry is not null)
        {
            // For example, with families {3}, entry A removed, and B (family 5) and C (family 3)
            // remaining, the search skips A and B and activates C.
            ActivateInstrumentEntry(entry);
        }
        else
        {
            // With no matching entry left, the child is activated with null and the connect hint
            // becomes visible.
            DeactivateInstrumentEntry();
        }

    }

    private void DeactivateInstrumentEntry()
    {
        State.Synchronization.Send(() =>
                                   {
                                       // The SingleInstrument child is activated with null before
                                       // CurrentInstrumentEntry is reset, so the child drops its
                                       // entry too.
                                       CurrentPart?.UseCase.Get(UseCaseKey.SingleInstrument)
                                                  .Activate(null);
                                       CurrentInstrumentEntry = null;
                                   });
    }

    private void OnInstrumentEntryAdded(object sender, InstrumentEntryEventArgs args)
    {
        // Only the first matching entry is adopted, and later additions are ignored while one is
        // current.
        if (CurrentInstrumentEntry is not null)
            return;

        // ignore if view is not active
        if (CurrentPart == null)
            return;

        if (!OnFilterInstrumentEntry(args.InstrumentEntry))
            return;

        ActivateInstrumentEntry(args.InstrumentEntry);
    }

    private void ActivateInstrumentEntry(InstrumentEntry entry)
    {
        Guard.ThrowArgumentNullException(entry);

        State.Synchronization.Send(() =>
                                   {
                                       // The entry is stored before the child is activated, so the
                                       // child receives the new entry and the hint is already
                                       // hidden.
                                       CurrentInstrumentEntry = entry;
                                       CurrentPart?.UseCase.Get(UseCaseKey.SingleInstrument)
                                                  .Activate(CurrentInstrumentEntry);
                                   });
    }

    protected override void OnDeactivate(UseCasePart part)
    {
        base.OnDeactivate(part);
    }

    private void StopProvidersAsync()
    {
        if (ProviderLocal.IsRunning)
        {
            ProviderLocal.Stop();
        }
    }


    /// <summary>
    /// Accepts when there is no context, no family list, no entry or no instrument info, and
    /// otherwise requires FamilyType to be in the list. For example, families {2, 7} accept
    /// FamilyType 7 and reject 4.
    /// </summary>
    private bool OnFilterInstrumentEntry(InstrumentEntry entry)
    {
        // filter out all entries which do not match
        if (Context == null || Context.InstrumentFamilies.Count == 0 || entry == null || entry.InstrumentInfo == null)
            return true;

        return Context.InstrumentFamilies.Contains(entry.InstrumentInfo.FamilyType);
    }

    private string GetFamilyName(InstrumentEntry entry)
    {
        return entry.FamilyName ?? string.Empty;
    }
}
