/*
 * Registers the instrument selection page in the shell region and adapts the shared base view
 * model. The close button is always visible and closing is always allowed. The last active tab is
 * read from and written to the diagnostics user settings. Closing switches to the Home use case.
 */
using System.Collections.Generic;
using System.Windows;
using Lorvenex.Configuration;
using Lorvenex.Instruments.Diagnostics.Common;
using Lorvenex.Instruments.Diagnostics.Common.Pages;
using Lorvenex.Instruments.Diagnostics.Common.Services;
using Lorvenex.Windows.Modularity;
using This.Modularity;
using This.ServiceLocation;

namespace Lorvenex.Instruments.Diagnostics.Pages;

[UseCasePart(UseCaseKey.InstrumentSelection, RegionKey.ShellRegion, typeof(InstrumentSelectionViewBase))]
public class InstrumentSelectionViewModel : InstrumentSelectionViewModelBase
{
    public override Visibility CloseVisibility => Visibility.Visible;

    public InstrumentSelectionViewModel(
        InstrumentManager instrumentManager,
        InstrumentService instrumentService,
        InstrumentEnableService instrumentEnabledService,
        IEnumerable<ApplicationModule> modules,
        InstrumentBootloaderModeService bootloaderModeService)
        : base(instrumentManager, instrumentService, instrumentEnabledService, modules, bootloaderModeService)
    {
    }

    protected override int LastActiveTab
    {
        get => DiagnosticsUISettings.Default.LastActiveInstrumentTab;
        set => DiagnosticsUISettings.Default.LastActiveInstrumentTab = value;
    }

    protected override bool OnCanClose()
    {
        return true;
    }

    protected override void OnClose()
    {
        // The use case manager is fetched from the service locator when the page closes. If it has
        // no Home use case, nothing is activated and the page stays where it is.
        var uc = ServiceLocator.Current.GetInstance<UseCaseManager>().GetUseCase(UseCaseKey.Home);
        if (uc is not null)
        {
            uc.Activate();
        }

    }
}
