/*
 * RelayCommand and RelayCommand<T> are delegate-backed HeaderedCommand variants like the delegate
 * commands. They differ in two ways: the constructors without a header pass an empty string rather
 * than null, and CanExecuteChanged is tied to CommandManager.RequerySuggested. Subscribers are
 * hooked to that global event only when a can-execute predicate was supplied, so WPF requeries
 * such commands whenever the command manager suggests it. Commands without a predicate, which
 * always report true, never get a subscriber. RaiseCanExecuteChanged(EventArgs) forces a requery
 * across the application.
 */
using System;
using System.Windows.Input;

namespace This.Commands
{
    public class RelayCommand : HeaderedCommand
    {
        // Instance data
        private readonly Predicate<object> canExecuteMethod;
        private readonly Action<object> executeMethod;
        private readonly Func<bool> canExecuteMethodNoArgs;
        /// <summary>
        /// As in the untyped delegate command, each constructor sets exactly one execute delegate
        /// and at most one matching predicate.
        /// </summary>
        private readonly Action executeMethodNoArgs;

        // Constructors
        public RelayCommand(Action<object> executeMethod)
            : this(string.Empty, executeMethod, null)
        {
        }

        public RelayCommand(string header, Action<object> executeMethod)
            : this(header, executeMethod, null)
        {
        }


        public RelayCommand(
            Action<object> executeMethod,
            Predicate<object> canExecuteMethod)
            : this(string.Empty, executeMethod, canExecuteMethod)
        {
        }

        public RelayCommand(
            string header, Action<object> executeMethod,
            Predicate<object> canExecuteMethod)
            : base(header: header)
        {
            if (executeMethod is null)
                throw new ArgumentNullException("executeMethod");

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public RelayCommand(Action executeMethod)
            : this(string.Empty, executeMethod)
        {
        }

        public RelayCommand(string header, Action executeMethod)
            : base(header)
        {
            if (executeMethod is null)
                throw new ArgumentNullException("executeMethod");

            executeMethodNoArgs = executeMethod;
        }

        public RelayCommand(
            Action executeMethod,
            Func<bool> canExecuteMethod)
            : this(string.Empty, executeMethod, canExecuteMethod)
        {
        }

        public RelayCommand(
            string header,
            Action executeMethod,
            Func<bool> canExecuteMethod)
            : base(header)
        {
            if (executeMethod is null)
                throw new ArgumentNullException("executeMethod");

            this.executeMethodNoArgs = executeMethod;
            this.canExecuteMethodNoArgs = canExecuteMethod;
        }

        // Overrides
        public override event EventHandler CanExecuteChanged
        {
            // A handler added here is attached to the command manager's global requery event, not
            // stored on this command, so it fires whenever WPF requeries commands in general.
            add
            {
                if (canExecuteMethod != null ||
                    canExecuteMethodNoArgs != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }

            // Mirrors the add condition. Because the predicates are readonly, an add and its later
            // remove always take the same branch.
            remove
            {
                if (canExecuteMethod != null ||
                    canExecuteMethodNoArgs != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        protected override void OnExecute(object parameter)
        {
            // A constructor sets exactly one of these two delegates, so exactly one of them runs.
            if (executeMethod != null)
                executeMethod(parameter);
            if (executeMethodNoArgs != null)
                executeMethodNoArgs();
        }

        protected override bool OnCanExecute(object parameter)
        {
            // Same order as before: the parameter-taking predicate, then the parameterless one,
            // else always true.
            if (canExecuteMethod != null)
                return canExecuteMethod(parameter);
            else
                return
                    (canExecuteMethodNoArgs is null)
                    ? true
                    : canExecuteMethodNoArgs();
        }

        /// <summary>
        /// InvalidateRequerySuggested makes the command manager raise RequerySuggested, so every
        /// command subscribed there is queried again, not just this one.
        /// </summary>
        public void RaiseCanExecuteChanged(EventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

    }

    /// <summary>
    /// Typed variant that casts the parameter to T in both Execute and CanExecute, with the same
    /// cast failures as the typed delegate command.
    /// </summary>
    public class RelayCommand<T> : HeaderedCommand
    {
        // Instance data
        private readonly Predicate<T> canExecuteMethod;
        private readonly Action<T> executeMethod;

        // Constructors
        public RelayCommand(Action<T> executeMethod)
            : this(string.Empty, executeMethod, null)
        {
        }

        public RelayCommand(string header, Action<T> executeMethod)
            : this(header, executeMethod, null)
        {
        }

        public RelayCommand(
            Action<T> executeMethod,
            Predicate<T> canExecuteMethod)
            : this(string.Empty, executeMethod, canExecuteMethod)
        {
        }

        public RelayCommand(
            string header, Action<T> executeMethod,
            Predicate<T> canExecuteMethod)
            : base(header: header)
        {
            if (executeMethod is null)
                throw new ArgumentNullException("executeMethod");

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        // Overrides
        public override event EventHandler CanExecuteChanged
        {
            add
            {
                // Without a predicate no handler is attached, since CanExecute can only return
                // true.
                if (canExecuteMethod != null)
                    CommandManager.RequerySuggested += value;
            }

            remove
            {
                if (canExecuteMethod != null)
                    CommandManager.RequerySuggested -= value;
            }
        }

        protected override void OnExecute(object parameter)
        {
            executeMethod((T)parameter);
        }

        protected override bool OnCanExecute(object parameter)
        {
            return (canExecuteMethod is null)
              ? true
              : canExecuteMethod((T)parameter);
        }

        /// <summary>
        /// Like the untyped overload, this triggers a global requery rather than notifying only
        /// this command.
        /// </summary>
        public void RaiseCanExecuteChanged(EventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }


    }
}
