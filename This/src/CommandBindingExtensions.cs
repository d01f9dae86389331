/*
 * Helpers for wiring WPF commands in view models. The Run overloads on List<ICommand> build a
 * RelayCommand or DelegateCommand from delegates, or take a ready command, then add it and return
 * it; Invalidate later makes the HeaderedCommand entries raise CanExecuteChanged. The Run
 * overloads on List<CommandBinding> wrap delegates in a CommandBinding whose Executed and
 * CanExecute handlers call the Run overloads on the routed event args. Those overloads invoke the
 * delegate and mark the event handled. The binding overloads return the list for chaining.
 */
namespace This
{
	public static class CommandBindingExtensions
	{
		public static void Invalidate(this List<System.Windows.Input.ICommand> bindings)
		{
			// Only HeaderedCommand entries are refreshed, and other ICommand types are skipped.
			foreach (var item in bindings.OfType<Commands.HeaderedCommand>())
			{
				item.RaiseCanExecuteChanged();
			}
		}

		public static System.Windows.Input.ICommand Run(this List<System.Windows.Input.ICommand> commands, string header, Action action)
		{
			var command = new Commands.RelayCommand(header, action);
			commands.Add(command);
			return command;
		}

		public static System.Windows.Input.ICommand Run(this List<System.Windows.Input.ICommand> commands, Action action)
		{
			var command = new Commands.RelayCommand(action);
			commands.Add(command);
			return command;
		}

		public static System.Windows.Input.ICommand Run(this List<System.Windows.Input.ICommand> commands, string header, Action action, Func<bool> canAction)
		{
			var command = new Commands.RelayCommand(header, action, canAction);
			commands.Add(command);
			return command;
		}

		public static System.Windows.Input.ICommand Run(this List<System.Windows.Input.ICommand> commands, Action action, Func<bool> canAction)
		{
			var command = new Commands.RelayCommand(action, canAction);
			commands.Add(command);
			return command;
		}

		public static System.Windows.Input.ICommand Run<T>(this List<System.Windows.Input.ICommand> commands, string header, Action<T> action)
		{
			var command = new Commands.RelayCommand<T>(header, action);
			commands.Add(command);
			return command;
		}

		public static System.Windows.Input.ICommand Run<T>(this List<System.Windows.Input.ICommand> bindings, string header, Action<T> action, Predicate<T> canAction)
		{
			// This is the only overload that builds a DelegateCommand, with a Predicate<T> guard.
			var command = new Commands.DelegateCommand<T>(header, action, canAction);
			bindings.Add(command);
			return command;
		}

		/// <summary>
		/// Generic over the command type, so the caller gets its concrete type back.
		/// </summary>
		public static T Run<T>(this List<System.Windows.Input.ICommand> commands, T command)
			where T : System.Windows.Input.ICommand
		{
			commands.Add(command);
			return command;
		}

		public static List<System.Windows.Input.CommandBinding> Run(this List<System.Windows.Input.CommandBinding> bindings
				, System.Windows.Input.ICommand command
				, Action action)
		{
			bindings.Add(new System.Windows.Input.CommandBinding(command
				, (s, a) =>
				{
					a.Run(action);
				}, (s, a) =>
				{
					// Without a canAction the command is always enabled.
					a.Run(() => true);
				}));

			return bindings;
		}

		public static List<System.Windows.Input.CommandBinding> Run(this List<System.Windows.Input.CommandBinding> bindings
				, System.Windows.Input.ICommand command
				, Action action
				, Func<bool> canAction)
		{
			bindings.Add(new System.Windows.Input.CommandBinding(command
				, (s, a) =>
				{
					a.Run(action);
				}, (s, a) =>
				{
					a.Run(canAction);
				}));

			return bindings;
		}

		/// <summary>
		/// 需要使用 Binding 取值時使用此方法來達成
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="bindings"></param>
		/// <param name="command"></param>
		/// <param name="action"></param>
		/// <param name="canAction"></param>
		/// <returns></returns>
		public static List<System.Windows.Input.CommandBinding> Run<T>(this List<System.Windows.Input.CommandBinding> bindings
				, System.Windows.Input.ICommand command
				, Action<T> action
				, Func<T, bool> canAction
				, Func<T> parameterAction)
		{
			bindings.Add(new System.Windows.Input.CommandBinding(command
				, (s, a) =>
				{
					// The parameter comes from parameterAction, which is evaluated afresh on every
					// Executed and CanExecute event, while the command's own Parameter is ignored.
					a.Run<T>(action, parameterAction());
				}, (s, a) =>
				{
					a.Run(canAction, parameterAction());
				}));

			return bindings;
		}

		public static List<System.Windows.Input.CommandBinding> Run<T>(this List<System.Windows.Input.CommandBinding> bindings
				, System.Windows.Input.ICommand command
				, Action<T> action
				, Func<T, bool> canAction)
		{
			bindings.Add(new System.Windows.Input.CommandBinding(command
				, (s, a) =>
				{
					// Uses the routed event's Parameter cast to T, through the Run<T> overloads on
					// the event args below.
					a.Run(action);
				}, (s, a) =>
				{
					a.Run(canAction);
				}));

			return bindings;
		}

		public static List<System.Windows.Input.CommandBinding> Run<T1, T2>(this List<System.Windows.Input.CommandBinding> bindings
				, System.Windows.Input.ICommand command
				, Action<T1, T2> action
				, Func<T1, T2, bool> canAction
				, Func<T1> parameterAction1
				, Func<T2> parameterAction2)
		{
			bindings.Add(new System.Windows.Input.CommandBinding(command
				, (s, a) =>
				{
					a.Run<T1, T2>(action, parameterAction1(), parameterAction2());
				}, (s, a) =>
				{
					a.Run(canAction, parameterAction1(), parameterAction2());
				}));

			return bindings;
		}

		public static void Run(this System.Windows.Input.ExecutedRoutedEventArgs handler, Action action)
		{
			action();
			// Marking the event handled stops it from reaching further handlers along its route.
			handler.Handled = true;
		}

		public static void Run(this System.Windows.Input.CanExecuteRoutedEventArgs handler, Func<bool> action)
		{
			handler.CanExecute = action();
			handler.Handled = true;
		}

		public static void Run<T>(this System.Windows.Input.ExecutedRoutedEventArgs handler, Action<T> action, T parameter)
		{
			action(parameter);
			handler.Handled = true;
		}

		public static void Run<T>(this System.Windows.Input.ExecutedRoutedEventArgs handler, Action<T> action)
		{
			var p = default(T);
			// A null Parameter leaves default(T), such as 0 for int; a non-null Parameter of
			// another type throws InvalidCastException.
			if (handler.Parameter != null)
				p = (T)handler.Parameter;
			action(p);
			handler.Handled = true;
		}

		public static void Run<T>(this System.Windows.Input.CanExecuteRoutedEventArgs handler, Func<T, bool> action, T parameter)
		{
			handler.CanExecute = action(parameter);
			handler.Handled = true;
		}

		public static void Run<T>(this System.Windows.Input.CanExecuteRoutedEventArgs handler, Func<T, bool> action)
		{
			var p = default(T);
			if (handler.Parameter != null)
				p = (T)handler.Parameter;
			handler.CanExecute = action(p);
			handler.Handled = true;
		}

		/// <summary>
		/// 需要使用兩個 Binding 取值時使用此方法達成
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <param name="handler"></param>
		/// <param name="action"></param>
		/// <param name="parameter1"></param>
		/// <param name="parameter2"></param>
		public static void Run<T1, T2>(this System.Windows.Input.ExecutedRoutedEventArgs handler, Action<T1, T2> action, T1 parameter1, T2 parameter2)
		{
			action(parameter1, parameter2);
			handler.Handled = true;
		}

		public static void Run<T1, T2>(this System.Windows.Input.CanExecuteRoutedEventArgs handler, Func<T1, T2, bool> action, T1 parameter1, T2 parameter2)
		{
			handler.CanExecute = action(parameter1, parameter2);
			handler.Handled = true;
		}

	}
}
