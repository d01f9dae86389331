/*
 * Backs the debug region. It lists the child use cases of the use case it is activated with,
 * labels each by its Header or, when that is null, its key, and activates whichever child gets
 * selected.
 */
using System.Diagnostics;
using This.Data;
using This.Modularity;
using This.ViewModels;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    [UseCasePart(SharedUseCaseKeys.Debug, SharedRegionKeys.DebugRegion, typeof(DebugView))]
    public class DebugViewModel : ViewModelBase
    {
        public ObjectExtensionCollection Plugins { get; private set; }


        public DebugViewModel(Lorvenex.Instruments.InstrumentManager manager)
        {
            Plugins = new ObjectExtensionCollection();
            // Child use cases with no Header still get a label, for example their key's ToString()
            // text.
            this.Plugins.ForType<UseCase>().ExtendsWithProperty("Header", p => p.Header ?? p.Key.ToString());
            // AutoSelectFirst picks the first child, so its page activates without a user choice.
            Plugins.SelectionChanged<UseCase>(OnPluginChanged).AutoSelectFirst();

        }

        protected override void OnActivate(UseCasePart part)
        {
            base.OnActivate(part);
            // The list fills only on activation, from the activated part's use case children.
            this.Plugins.ItemsSource = part.UseCase.Children;
        }

        protected override void OnDeactivate(UseCasePart part)
        {
            base.OnDeactivate(part);
        }

        private void OnPluginChanged(SelectionArgs<UseCase> selection)
        {
            if(selection.SelectedItem != null)
            {
                selection.SelectedItem.Activate();
            }
            else
            {
                // With nothing selected, every child of the current use case is deactivated
                // instead.
                CurrentPart?.UseCase?.DeactivateChildren();
            }
        }

    }
}
