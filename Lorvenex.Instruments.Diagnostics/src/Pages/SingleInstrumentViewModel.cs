/*
 * Hosts the detail use cases for one instrument. The children of its use case become items of a
 * selectable Details collection, each labelled with its use case's Header. The list is filtered to
 * keys whose plugin, taken from the modules' InstrumentSelection plugins, accepts the current
 * entry. On activation it takes the entry from the use case parameter, then builds or refreshes
 * the list and either auto-selects a detail or reactivates the selected one. Selecting a detail
 * deactivates the other children and activates the chosen one with the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Diagnostics.Common;
using Lorvenex.Instruments.Diagnostics.Common.Services;
using Lorvenex.Logging;
using Lorvenex.Windows;
using Lorvenex.Windows.Modularity;
using Microsoft.Extensions.Logging;
using This;
using This.Data;
using This.Modularity;
using This.ViewModels;

namespace Lorvenex.Instruments.Diagnostics.Pages;

/// <summary>
/// The UseCaseMangaer for the <see cref="SingleInstrumentView"/> provides all available Use Cases that will be shown
/// as credential like selection for the single intstrumetn selection.
/// </summary>
/// <seealso cref="DiagnosticsUseCases"/>
[UseCasePart(UseCaseKey.SingleInstrument, RegionKey.SingleInstrumentContentRegion, typeof(SingleInstrumentView))]
public class SingleInstrumentViewModel : ViewModelBase
{
    private ILogger logger;
    private readonly InstrumentService instrumentService;
    private readonly IEnumerable<Plugin> plugins;
    private readonly UseCaseManager usecases;
    private readonly InstrumentManager instrumentManager;
    private readonly ISelectEditor<object> selectorDetails;

    public InstrumentEntry InstrumentEntry { get; private set; }
    public ObjectExtensionCollection Details { get; private set; }
    public InstrumentEnableService InstrumentEnabledService { get; private set; }

    public string Title { get; private set; }

    public SingleInstrumentViewModel(UseCaseManager usecases, InstrumentManager instrumentManager, InstrumentService instrumentService, InstrumentEnableService instrumentEnabledService, IEnumerable<ApplicationModule> modules)
    {
        logger = LoggerManager.CreateLogger(GetType());

        this.plugins = modules.SelectMany(m => m.GetPlugins(new UseCase(SharedUseCaseKeys.InstrumentSelection)))
                              .ToList();

        this.InstrumentEnabledService = instrumentEnabledService;

        this.instrumentService = instrumentService;
        Title = MainApplication.AppTitle;

        this.usecases = usecases;
        this.instrumentManager = instrumentManager;
        this.Details = new ObjectExtensionCollection();

        this.selectorDetails = this.Details.SelectionChanged(OnDetailSelection)
                              .Editor();

        this.Details.ForType<object>()
            .ExtendsWithProperty("Header", (object i) => usecases.GetUseCase(i)
                                                                 .Header);

        this.Details.Filter(OnFilterDetails);
    }

    /// <summary>
    /// A key with no plugin is hidden. Otherwise the first plugin with that key decides through
    /// CanActivate, which is why OnActivate sets InstrumentEntry before Refresh.
    /// </summary>
    private bool OnFilterDetails(IObjectExtension extension, object key)
    {
        var plugin = plugins.FirstOrDefault(p => p.UseCase != null && p.UseCase.Key.Equals(key));
        if (plugin is null)
        {
            return false;
        }

        return plugin.CanActivate(InstrumentEntry);
    }

    protected override void OnActivate(UseCasePart part)
    {
        base.OnActivate(part);

        // ItemsSource is null only on the first activation. Later activations refresh the existing
        // list against the new entry instead of rebuilding it.
        bool resetSelection = this.Details.ItemsSource != null;
        bool resetSelectionRequired = true;
        InstrumentEntry = part.UseCase.Parameter as InstrumentEntry;

        if (resetSelection)
        {
            var oldDetails = Details.ToList();
            Details.Refresh();
            // A reset is needed when the visible set changed. For example, old {A, B} and new {A,
            // C} give 3 distinct items against 2, so it resets. Old {A, B} and new {A} give 2
            // distinct items but a count of 1, so it also resets.
            resetSelectionRequired = Details.ToList().Concat(oldDetails).Distinct().Count() != oldDetails.Count || Details.Count() != oldDetails.Count;
        }
        else
        {
            this.Details.ItemsSource = part.UseCase.Children.Select(c => c.Key).ToList();
        }

        // With no reset needed and the selector still holding items, the selected detail is
        // activated again so it receives the new entry.
        if (resetSelectionRequired || selectorDetails.Items.FirstOrDefault() == null)
        {
            AutoSelectFirstDetail();
        }
        else
        {
            ActivateDetails(selectorDetails.SelectedItem);
        }
    }

    protected override void OnDeactivate(UseCasePart part)
    {
        base.OnDeactivate(part);
        InstrumentEntry = null;
    }
    protected void OnDetailSelection(SelectionArgs<object> selection)
    {
        ActivateDetails(selection.SelectedItem);
    }

    private void ActivateDetails(object key)
    {
        var children = CurrentPart.UseCase.Children.ToList();

        // A null or UseCaseKey.None selection deactivates every child and activates none.
        if (key == null || Equals(UseCaseKey.None, key))
        {
            children.ForEach(u => u.Deactivate());
            return;
        }

        // deactivate all children but the selected one
        var allchildren = Details.Select(d => CurrentPart.UseCase.Get(d.GetSourceItem()))
                                 .ToList();

        // All children except the selected key are deactivated before the selected one is
        // activated.
        children.Where(u => !Equals(u.Key, key))
                   .ForEach(u => u.Deactivate());

        // activate selecte detail
        var usecase = allchildren.FirstOrDefault(u => Equals(u.Key, key));
        // The use case is looked up only among the visible Details, so a key hidden by the filter
        // stays inactive.
        if (usecase != null)
        {
            usecase.Activate(InstrumentEntry);
        }
    }

    private void AutoSelectFirstDetail()
    {
        // An item whose source key is an enum value is preferred over the first item, and an empty
        // list leaves the selection unchanged.
        var enumOption = Details.Where(d => d.GetSourceItem() != null && d.GetSourceItem().GetType()
                                                          .IsEnum)
              .FirstOrDefault();

        if (enumOption != null)
        {
            selectorDetails.SelectOnly(enumOption);
        }
        else if (Details.Any())
        {
            selectorDetails.SelectOnly(Details.First());
        }
    }
}
