/*
 * Hooks the diagnostics module into the application lifecycle. On init it registers one key
 * handler for all windows and migrates two settings stores when they are flagged for upgrade. On
 * shutdown it saves both stores, which also persists the cleared flags. For the Debug use case it
 * adds two plugins, and for every other use case it adds none.
 */
using Lorvenex.Instruments.Diagnostics.Common.Pages;
using Lorvenex.Windows.Modularity;
using This.Configuration;
using This.Modularity;
using This.Modularity.Diagnostics;
using Lorvenex.Instruments.Diagnostics.Common.Configuration;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Lorvenex.Instruments.Diagnostics.Common
{
    public class CommonModule : ApplicationModule
    {
        protected override void OnInit()
        {
            // A class handler on Window runs for KeyDown in every Window instance, including
            // windows opened after this call. No per-window subscription is needed.
            EventManager.RegisterClassHandler(typeof(Window), UIElement.KeyDownEvent, new KeyEventHandler(OnKeyDown));

            // CallUpgrade is cleared right after Upgrade, so the migration runs only once. The
            // cleared flag survives the next start only because OnShutdown saves it.
            if (DiagnosticsCommonSettings.Default.CallUpgrade)
            {
                DiagnosticsCommonSettings.Default.Upgrade();
                DiagnosticsCommonSettings.Default.CallUpgrade = false;
            }
            if (DiagnosticsSettings.Default.CallUpgrade)
            {
                DiagnosticsSettings.Default.Upgrade();
                DiagnosticsSettings.Default.CallUpgrade = false;
            }
        }

        protected override void OnShutdown()
        {
            DiagnosticsCommonSettings.Default.Save();
            DiagnosticsSettings.Default.Save();
        }

        public override IEnumerable<Plugin> OnGetPlugins(UseCase usecase)
        {
            // Any use case other than Debug makes this iterator yield an empty sequence.
            if (SharedUseCaseKeys.Debug.Equals(usecase.Key))
            {
                // The use-case tree plugin carries a nested UseCase for user activity as its
                // child.
                yield return new Plugin(new UseCase(UseCaseKeys.UseCaseTree, "Use Cases",
                    new UseCase(ActivationDiagnosticsUseCaseKeys.UserActivity)), 1);

                yield return new Plugin(new UseCase(UseCaseKeys.InstrumentDebug, "Instrument Manager"), 10);
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            // The trigger is exactly Ctrl+F11. The Modifiers equality check means Ctrl+Shift+F11
            // does nothing, and auto-repeat while the key is held is ignored. The last condition
            // opens the diagnostic only when DebugWindows.Current is null.
            if (args.Key == Key.F11
                && Keyboard.Modifiers == ModifierKeys.Control
                && !args.IsRepeat
                && DebugWindows.Current == null)
            {
                DebugWindows.ShowDiagnostic();
            }
        }
    }
}
