using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using This.Regions;
using This.Resources;

namespace This.Modularity
{
    /// <summary>
    /// Helper class for <see cref="UseCase"/> introspection.
    /// </summary>
    public static class Introspection
	{
        /// <summary>
        /// Gets the first viewModel in the active usecases of a given type.
        /// </summary>
        /// <typeparam name="T">Required type.</typeparam>
        /// <param name="usecase">UseCase to start.</param>
        /// <returns>The viewmodel or null.</returns>
		public static T GetViewModel<T>(UseCase usecase)
		{
			// Returns the default value instead of throwing when there is no use case.
			if (usecase == null)
				return default(T);
			// Order is depth-first through the active tree, so the nearest active use case wins.
			return GetViewModels<T>(usecase).FirstOrDefault();
		}

        /// <summary>
        /// Gets all viewModels in the active usecases of a given type.
        /// </summary>
        /// <typeparam name="T">Required type.</typeparam>
        /// <param name="usecase">UseCase to start.</param>
        /// <returns>The list of viewmodels.</returns>
		public static IEnumerable<T> GetViewModels<T>(UseCase usecase)
		{
			// Returns null, not an empty list, for a null use case.
			if (usecase == null)
				return null;
			Type type = typeof(T);
			// Only active use cases are searched. The list is built eagerly, so later activation
			// changes do not affect it.
			return GetActiveUseCases(usecase).
				SelectMany(u => u.Parts).
				Where(p => p.ViewModel != null && type.IsAssignableFrom(p.ViewModel.GetType())).
				Select(p => (T)p.ViewModel).ToList();
		}

		public static IEnumerable<UseCase> GetActiveUseCases(UseCase usecase)
		{
			if (usecase == null)
				return null;
			List<UseCase> result = new List<UseCase>();
			GetActiveUseCases(usecase, result);
			return result;
		}

		/// <summary>
		/// An inactive use case cuts off its whole subtree, even if children are flagged active.
		/// Results are added in pre-order.
		/// </summary>
		public static void GetActiveUseCases(UseCase usecase, List<UseCase> result)
		{
			if (usecase == null || result == null)
				return;
			if (usecase.IsActive == false)
				return;
			result.Add(usecase);
			foreach (var child in usecase.Children)
				GetActiveUseCases(child, result);
		}

		/// <summary>
		/// Executes the given command on all viewmodels in the usecase tree.
		/// The first <see cref="ICommandBindingSource"/> found that will not be overwritten is used for execution.
		/// If a viewmodel not found, no command will be executed.
		/// </summary>
		/// <returns>True if the command was executed, false if not.</returns>
		public static bool Execute(UseCase usecase, ICommand command)
		{
			// The null checks here return false before delegating; the overload repeats them.
			if (usecase == null || command == null)
				return false;
			return Execute(usecase, command, null);
		}

		/// <summary>
		/// Executes the given command on all viewmodels in the usecase tree.
		/// The first <see cref="ICommandBindingSource"/> found that will not be overwritten is used for execution.
		/// If a viewmodel not found, no command will be executed.
		/// </summary>
		/// <returns>True if the command was executed, false if not.</returns>
		public static bool Execute(UseCase usecase, ICommand command, object parameter)
		{
			if (usecase == null || command == null)
				return false;
			// Only the parts of this use case are searched, not its children, despite the summary.
			var allbindings = (from p in usecase.Parts
							   let i = GetCommandBindings(p.ViewModel)
							   where i != null
							   from b in i
							   where b.Command == command
							   select b).ToList();
			var bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;
			// WPF exposes no public way to run a CommandBinding outside the visual tree, so its
			// non-public handler is found by reflection. If that member is missing, this throws.
			var method = typeof(CommandBinding).GetMethods(bindingFlags).FirstOrDefault(m => m.Name == "OnExecuted");
			if (method == null)
				throw new InvalidOperationException();
			var ctorArgs = new object[] { command, parameter };
			// The event args constructor is non-public too, so it is created by reflection with
			// the command and parameter.
			var args = Activator.CreateInstance(typeof(ExecutedRoutedEventArgs), bindingFlags, null, ctorArgs, null) as ExecutedRoutedEventArgs;
			args.RoutedEvent = CommandManager.ExecutedEvent;

			// Bindings run in part order, and the first binding that marks the args handled stops
			// the loop.
			foreach (var binding in allbindings)
			{
				method.Invoke(binding, new object[] { usecase, args });
				if (args.Handled)
					break;
			}

			// False means no binding handled the command, including when none matched.
			return args.Handled;
		}

		/// <summary>
		/// Queries the given command on all viewmodels in the usecase tree.
		/// The first <see cref="ICommandBindingSource"/> found that will not be overwritten is used for querying.
		/// If a viewmodel not found, the query is negative.
		/// </summary>
		/// <returns>True if the command can be executed, false if not.</returns>
		public static bool CanExecute(UseCase usecase, ICommand command)
		{
			if (usecase == null || command == null)
				return false;
			return CanExecute(usecase, command, null);
		}

		/// <summary>
		/// Queries the given command on all viewmodels in the usecase tree.
		/// The first <see cref="ICommandBindingSource"/> found that will not be overwritten is used for querying.
		/// If a viewmodel not found, the query is negative.
		/// </summary>
		/// <returns>True if the command can be executed, false if not.</returns>
        public static bool CanExecute(UseCase usecase, ICommand command, object parameter)
        {
            if (usecase == null || command == null)
                return false;
            // As in Execute, only the parts of this use case are considered.
            var allbindings = (from p in usecase.Parts
                               let i = GetCommandBindings(p.ViewModel)
                               where i != null
                               from b in i
                               where b.Command == command
                               select b).ToList();
            var bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;
            var method = typeof(CommandBinding).GetMethods(bindingFlags).FirstOrDefault(m => m.Name == "OnCanExecute");
            if (method == null)
                throw new InvalidOperationException();
            var ctorArgs = new object[] { command, parameter };
            var args = Activator.CreateInstance(typeof(CanExecuteRoutedEventArgs), bindingFlags, null, ctorArgs, null) as CanExecuteRoutedEventArgs;
            args.RoutedEvent = CommandManager.CanExecuteEvent;

            foreach (var binding in allbindings)
            {
                method.Invoke(binding, new object[] { usecase, args });
                if (args.Handled)
                    break;
            }

            // An unhandled query counts as not executable, even if a binding set CanExecute.
            return args.Handled && args.CanExecute;
        }

        private static List<CommandBinding> GetCommandBindings(object viewModel)
		{
			if (viewModel == null)
				return null;
			// The internal interface wins over the public binding list when a view model provides
			// both.
			var internalSource = viewModel as ICommandBindingSourceInternal;
			if (internalSource != null)
				return internalSource.GetAllCommandBindings();
			var source = viewModel as ICommandBindingSource;
			if (source != null)
				return source.CommandBindings;
			return null;
		}
	}
}
