/*
 * Keeps a live record of use-case and use-case-part activation for diagnostics. Each override
 * first drops observers whose weak reference has died, then runs the base hook, updates the
 * observable active collections, and inserts a message at index 0 of History so the newest event
 * comes first. Observers are held only weakly, so registering one does not keep it alive. Only
 * whole use-case activation and deactivation are forwarded to them; part events and the
 * can-deactivate checks are only recorded.
 */
using System;
using System.Linq;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using This.Internal;

#nullable disable
namespace This.Modularity.Diagnostics
{
  public class ActivationAwareDiagnostics : UseCaseActivationAware
  {
    /// <summary>
    /// Weak references to registered observers; RemoveObserver prunes entries whose target was
    /// collected at the start of every hook.
    /// </summary>
    private List<WeakReference> weakAwareItems;

    public ActivationAwareDiagnostics()
    {
      this.weakAwareItems = new List<WeakReference>();
      this.History = new ObservableCollection<ActivationItemDiagnostics>();
      this.ActiveItems = new ObservableCollection<UseCaseObject>();
      this.ActiveUseCaseParts = new ObservableCollection<UseCasePart>();
      this.ActiveUseCases = new ObservableCollection<UseCase>();
    }

    public ObservableCollection<ActivationItemDiagnostics> History { get; private set; }

    public ObservableCollection<UseCaseObject> ActiveItems { get; private set; }

    public ObservableCollection<UseCase> ActiveUseCases { get; private set; }

    public ObservableCollection<UseCasePart> ActiveUseCaseParts { get; private set; }

    public void RegisterObserver(IUseCaseActivationAware observer)
    {
      // Registering the same observer twice adds two entries, so it is then notified twice.
      this.weakAwareItems.Add(new WeakReference(observer));
    }

    public void UnregisterObserver(IUseCaseActivationAware observer)
    {
      // Matches the target by reference and removes every matching entry, duplicates included.
      // ToList copies the matches first, so the list is not changed while it is being enumerated.
      foreach (WeakReference weakAwareItem in Enumerable.Where<WeakReference>(this.weakAwareItems, new Func<WeakReference, bool>(w => w.Target == observer)).ToList<WeakReference>())
        this.weakAwareItems.Remove(weakAwareItem);
    }

    protected override void OnActivate(UseCase usecase)
    {
      this.RemoveObserver();
      base.OnActivate(usecase);
      // A dead reference yields a null target, which OfType filters out, so only observers still
      // alive are notified.
      CollectionExtensions.ForEach<IUseCaseActivationAware>(Enumerable.OfType<IUseCaseActivationAware>(Enumerable.Select<WeakReference, object>(this.weakAwareItems, w => w.Target)), i => i.Activate(usecase));
      this.ActiveItems.Add(usecase);
      this.ActiveUseCases.Add(usecase);
      // With a key of Orders this reads "Orders reactivated." when IsReactivated is true,
      // otherwise "Orders activated.".
      this.History.Insert(0, new ActivationUseCaseDiagnostics(usecase, string.Format("{0} {1}activated.", usecase.Key, usecase.IsReactivated ? "re" : string.Empty)));
    }

    protected override void OnDeactivate(UseCase usecase)
    {
      this.RemoveObserver();
      base.OnDeactivate(usecase);
      CollectionExtensions.ForEach<IUseCaseActivationAware>(Enumerable.OfType<IUseCaseActivationAware>(Enumerable.Select<WeakReference, object>(this.weakAwareItems, w => w.Target)), i => i.Deactivate(usecase));
      this.ActiveItems.Remove(usecase);
      this.ActiveUseCases.Remove(usecase);
      this.History.Insert(0, new ActivationUseCaseDiagnostics(usecase, string.Format("{0} deactivated.", usecase.Key)));
    }

    protected override bool OnCanDeactivate(UseCase usecase)
    {
      this.RemoveObserver();
      // The entry is logged before the base decision, so it appears whether or not deactivation is
      // then allowed.
      this.History.Insert(0, new ActivationUseCaseDiagnostics(usecase, string.Format("{0} can deactivated.", usecase.Key)));
      return base.OnCanDeactivate(usecase);
    }

    protected override void OnActivatePart(UseCasePart part)
    {
      this.RemoveObserver();
      base.OnActivatePart(part);
      this.ActiveItems.Add(part);
      this.ActiveUseCaseParts.Add(part);
      this.History.Insert(0, new ActivationUseCasePartDiagnostics(part, string.Format("{0} {1}activated.", part.Key, part.IsReactivated ? "re" : string.Empty)));
    }

    protected override void OnDeactivatePart(UseCasePart part)
    {
      this.RemoveObserver();
      base.OnDeactivatePart(part);
      this.ActiveItems.Remove(part);
      this.ActiveUseCaseParts.Remove(part);
      this.History.Insert(0, new ActivationUseCasePartDiagnostics(part, string.Format("{0} deactivated.", part.Key)));
    }

    protected override bool OnCanDeactivatePart(UseCasePart part)
    {
      this.RemoveObserver();
      this.History.Insert(0, new ActivationUseCasePartDiagnostics(part, string.Format("{0} can deactivated.", part.Key)));
      return base.OnCanDeactivatePart(part);
    }

    private void RemoveObserver()
    {
      foreach (WeakReference weakAwareItem in Enumerable.Where<WeakReference>(this.weakAwareItems, w => !w.IsAlive).ToList<WeakReference>())
        this.weakAwareItems.Remove(weakAwareItem);
    }
  }
}
