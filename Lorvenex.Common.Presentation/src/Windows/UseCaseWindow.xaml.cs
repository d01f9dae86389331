/*
 * Opens one window per use-case key, either modeless or as a dialog, and records the open windows
 * in a static list so they can be found, reused or closed later. ShowParameters holds the title,
 * owner, window state, dialog flag and an optional parameter, which is passed to the use case's
 * ActivatePath. Closing a window first asks the use case to deactivate, and the close is cancelled
 * if it refuses. After a window closes, it is removed from the list and the main window is
 * activated.
 */
using System.Windows;
using System;
using This;
using This.ServiceLocation;
using System.Collections.Generic;
using This.Modularity;
using System.Linq;
using This.Regions;
using This.Internal;
using System.ComponentModel;

namespace Lorvenex.Windows
{
	public partial class UseCaseWindow : Window
	{
		public class ShowParameters
		{
			public string Title { get; set; }

			public object Parameter { get; set; }

			public Window Owner { get; set; }

			public WindowState? WindowState { get; set; }

			public bool ShowAsDialog { get; set; }

			/// <summary>
			/// The defaults give a modeless window titled with the application title and owned by
			/// the current main window. Properties set in an object initializer override these
			/// defaults.
			/// </summary>
			public ShowParameters()
			{
				ShowAsDialog = false;

				Title = MainApplication.AppTitle;
				Owner = Application.Current.MainWindow;
			}
		}

		private static List<UseCaseWindow> windows = new List<UseCaseWindow>();

		private object usecaseKey;

		public UseCaseWindow(object usecaseKey, object regionKey)
		{
			this.usecaseKey = usecaseKey;

			InitializeComponent();

			RegionManager.SetRegionKey(this.RegionControl, regionKey);

			this.Closed += HandleClosed;
			this.Closing += HandleClosing;
		}

		public static UseCaseWindow GetOwnerFor(UseCase usecase)
		{
			if(usecase == null || usecase.Key == null)
			{
				return null;
			}

			// This lookup uses KeyOperations.IsKeyEqual, whereas ShowUseCase and HandleClosed
			// compare keys with Equals.
			return windows.FirstOrDefault(w => KeyOperations.IsKeyEqual(usecase.Key, w.usecaseKey));
		}

		public static IEnumerable<UseCaseWindow> GetWindows(UseCase usecase)
		{
			// ToList takes a snapshot, so callers can close windows while iterating even though
			// HandleClosed removes them from the shared list.
			return windows.Where(w => usecase != null && KeyOperations.IsKeyEqual(usecase.Key, w.usecaseKey)).ToList();
		}

		public static void CloseWindows(UseCase usecase)
		{
			GetWindows(usecase).ForEach(w => w.Close());
		}

		public static void CloseAllWindows()
		{
			// The list is copied first because each Close raises Closed, which removes that window
			// from the list being enumerated.
			windows.ToList().ForEach(w => w.Close());
		}

		private void HandleClosing(object sender, CancelEventArgs e)
		{
			var usecase = ServiceLocator.Current.GetInstance<UseCaseManager>().GetUseCase(usecaseKey);

			if(usecase != null)
			{
				// If Deactivate returns false, the close is cancelled, so the window stays open
				// and remains in the list.
				e.Cancel = !usecase.Deactivate();
			}
		}

		protected virtual void HandleClosed(object sender, EventArgs eventArgs)
		{
			ServiceLocator.Current.GetInstance<UseCaseManager>();

			var w = windows.FirstOrDefault(w => this.usecaseKey.Equals(w.usecaseKey));

			if (w != null)
			{
				windows.Remove(w);
			}

			// Activating the main window returns focus to it after a use-case window disappears.
			if(Application.Current.MainWindow != null)
			{
				Application.Current.MainWindow.Activate();
			}
		}

		public static void ShowUseCase(object usecaseKey, object regionKey)
		{
			ShowUseCase(usecaseKey, regionKey, MainApplication.AppTitle);
		}

		public static void ShowUseCase(object usecaseKey, object regionKey, string title)
		{
			ShowUseCase(usecaseKey, regionKey, new ShowParameters() { Title = title });
		}

		public static void ShowUseCase(object usecaseKey, object regionKey, object parameter, string title)
		{
			ShowUseCase(usecaseKey, regionKey, new ShowParameters() { Parameter = parameter, Title = title });
		}

		public static void ShowUseCase(object usecaseKey, object regionKey, ShowParameters args)
		{
			Guard.ThrowArgumentNullException(usecaseKey);
			Guard.ThrowArgumentNullException(regionKey);

			var w = windows.FirstOrDefault(w => usecaseKey.Equals(w.usecaseKey));

			if(w != null)
			{
				w.Activate();

				if (args?.Parameter != null)
				{
					// An existing window receives ActivatePath only when a parameter is supplied;
					// otherwise it is just brought to the front.
					ServiceLocator.Current.GetInstance<UseCaseManager>().GetUseCase(usecaseKey)?.ActivatePath(args?.Parameter);
				}
			}
			else
			{
				w = new UseCaseWindow(usecaseKey, regionKey);

				if(args != null)
				{
					if(args.WindowState.HasValue)
					{
						w.WindowState = args.WindowState.Value;
					}
				}

				// The window is registered before it is shown, so a second ShowUseCase call for
				// the same key made while the window is open, including from inside a dialog,
				// finds this window.
				windows.Add(w);

				// When args is null, Title and Owner are both set to null instead of to the
				// ShowParameters defaults.
				w.Title = args?.Title;
				w.Owner = args?.Owner;

				// ActivatePath runs before Show, and it runs even with a null parameter, so the
				// use case is prepared before its window appears.
				ServiceLocator.Current.GetInstance<UseCaseManager>().GetUseCase(usecaseKey)?.ActivatePath(args?.Parameter);

				if(args?.ShowAsDialog == true)
				{
					// ShowDialog blocks until the window closes, so any code after ShowUseCase
					// runs only once the dialog has been dismissed.
					w.ShowDialog();
				}
				else
				{
					w.Show();
				}
			}

		}
	}
}
