/*
 * Opens one non-start-screen application window per use-case key and records the open windows in a
 * static list. Calling ShowUseCase again with the same key brings the existing window to the front
 * instead of creating a second one. For a new window, ShowUseCase registers it, sets its title,
 * applies a preparation callback and shows it, then activates the matching use case through
 * UseCaseManager. When the window closes, the use case is deactivated and the window is removed
 * from the list.
 */
using System.Windows;
using System;
using This.ServiceLocation;
using System.Collections.Generic;
using This.Modularity;
using System.Linq;
using This.Regions;
using This.Internal;

namespace Lorvenex.Windows
{
	public partial class UseCaseApplicationWindow : ApplicationWindow
	{
		/// <summary>
		/// Shared by all instances and read and written only by ShowUseCase and HandleClosed; it
		/// holds at most one entry per key as long as the keys use value equality.
		/// </summary>
		private static List<UseCaseApplicationWindow> windows = new List<UseCaseApplicationWindow>();

		private object usecaseKey;

		public UseCaseApplicationWindow(object usecaseKey, object regionKey)
		{
			IsStartScreen = false;
			this.usecaseKey = usecaseKey;

			InitializeComponent();

			RegionManager.SetRegionKey(this.RegionControl, regionKey);

			this.Closed += HandleClosed;
		}

		private void HandleClosed(object sender, EventArgs eventArgs)
		{
			// If no use case is registered for the key, the null-conditional operator skips
			// deactivation and the window is still removed below.
			ServiceLocator.Current.GetInstance<UseCaseManager>().GetUseCase(this.usecaseKey)?.Deactivate();

			var w = windows.FirstOrDefault(w => this.usecaseKey.Equals(w.usecaseKey));

			if(w != null)
			{
				windows.Remove(w);
			}
		}

		public static void ShowUseCase(object usecaseKey, object regionKey)
		{
			ShowUseCase(usecaseKey, regionKey, MainApplication.AppTitle);
		}

		public static void ShowUseCase(object usecaseKey, object regionKey, string title, Action<UseCaseApplicationWindow> prepareWindow)
		{
			Guard.ThrowArgumentNullException(usecaseKey);
			Guard.ThrowArgumentNullException(regionKey);

			// Keys are matched with Equals, so two distinct key objects share a window only if
			// their type overrides equality.
			var w = windows.FirstOrDefault(w => usecaseKey.Equals(w.usecaseKey));

			if (w != null)
			{
				w.Activate();
				// Returning here means Activate on the use case runs only when a new window is
				// created.
				return;
			}
			else
			{
				w = new UseCaseApplicationWindow(usecaseKey, regionKey);

				windows.Add(w);

				w.Title = title;

				// The three-argument overload passes PrepareWindow, which sets the main window as
				// owner. A null callback is accepted and skips this step.
				prepareWindow?.Invoke(w);

				w.Show();
			}

			ServiceLocator.Current.GetInstance<UseCaseManager>().GetUseCase(usecaseKey)?.Activate();
		}

		public static void ShowUseCase(object usecaseKey, object regionKey, string title)
		{
			ShowUseCase(usecaseKey, regionKey, title, PrepareWindow);
		}

		private static void PrepareWindow(UseCaseApplicationWindow window)
		{
			window.Owner = Application.Current.MainWindow;
		}


	}
}
