/*
 * Provides ICommand implementations that run delegates passed in by the caller. HeaderedCommand
 * holds a display header and an optional list of key gestures, and forwards CanExecute and Execute
 * to abstract hooks. DelegateCommand and DelegateCommand<T> fill those hooks from their
 * constructor arguments. The untyped class accepts either delegates that take the command
 * parameter or parameterless ones, while the generic class casts the parameter to T. In this file,
 * CanExecuteChanged is raised only by RaiseCanExecuteChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace This.Commands
{
    public class DelegateCommand : HeaderedCommand
    {
        // Instance data
        private readonly Predicate<object> canExecuteMethod;
        /// <summary>
        /// Each constructor fills exactly one execute delegate, from either the parameter-taking
        /// pair or the parameterless pair, and the other pair stays null. OnExecute and
        /// OnCanExecute rely on this.
        /// </summary>
        private readonly Action<object> executeMethod;
        private readonly Func<bool> canExecuteMethodNoArgs;
        private readonly Action executeMethodNoArgs;

        public DelegateCommand(
            string header, Action<object> executeMethod)
            : this(header, executeMethod, null)
        {
        }

        public DelegateCommand(
            Action<object> executeMethod,
            Predicate<object> canExecuteMethod)
            : this(null, executeMethod, canExecuteMethod)
        {
        }

        public DelegateCommand(
            string header, Action<object> executeMethod,
            Predicate<object> canExecuteMethod)
          : base(header: header)
        {
            // A null execute delegate is rejected at once. A null canExecuteMethod is allowed and
            // leaves the command always enabled.
            if (executeMethod is null)
                throw new ArgumentNullException(nameof(executeMethod));

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;

        }

        public DelegateCommand(Action executeMethod)
            : this(null, executeMethod)
        {
        }

        /// <summary>
        /// Parameterless form without a predicate: the command parameter is ignored and CanExecute
        /// always returns true.
        /// </summary>
        public DelegateCommand(string header, Action executeMethod)
            : base(header)
        {
            if (executeMethod is null)
                throw new ArgumentNullException(nameof(executeMethod));

            executeMethodNoArgs = executeMethod;

        }

        public DelegateCommand(
            Action executeMethod,
            Func<bool> canExecuteMethod)
            : this(null, executeMethod, canExecuteMethod)
        {
        }

        public DelegateCommand(
            string header,
            Action executeMethod,
            Func<bool> canExecuteMethod)
            : base(header)
        {
            if (executeMethod is null)
                throw new ArgumentNullException(nameof(executeMethod));

            executeMethodNoArgs = executeMethod;
            this.canExecuteMethodNoArgs = canExecuteMethod;
        }

        // Overrides
       protected override bool OnCanExecute(object parameter)
        {
            // The parameter-taking predicate wins. Otherwise the parameterless one decides, and
            // with neither the command is always executable.
            if (canExecuteMethod != null)
                return canExecuteMethod(parameter);
            else
                return
                    (canExecuteMethodNoArgs is null)
                    ? true
                    : canExecuteMethodNoArgs();
        }


        protected override void OnExecute(object parameter)
        {
            // Both calls are null-conditional, and since each constructor sets exactly one of the
            // two delegates, exactly one of them runs.
            executeMethod?.Invoke(parameter);
            executeMethodNoArgs?.Invoke();
        }


    }

    /// <summary>
    /// Typed variant: CanExecute and Execute cast the object parameter to T. A parameter of another
    /// type throws InvalidCastException, and for a value-type T a null parameter also makes the
    /// cast throw.
    /// </summary>
    public class DelegateCommand<T> : HeaderedCommand
    {
        // Instance data
        private readonly Predicate<T> canExecuteMethod;
        private readonly Action<T> executeMethod;

        // Constructors
        public DelegateCommand(Action<T> executeMethod)
            : this(null, executeMethod, null)
        {
        }

        public DelegateCommand(string header, Action<T> executeMethod)
            : this(header, executeMethod, null)
        {
        }

        public DelegateCommand(
            Action<T> executeMethod,
            Predicate<T> canExecuteMethod)
            : this(null, executeMethod, canExecuteMethod)
        {
        }

        public DelegateCommand(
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
        protected override bool OnCanExecute(object parameter)
        {
            return (canExecuteMethod is null)
              ? true
              : canExecuteMethod((T)parameter);
        }

        protected override void OnExecute(object parameter)
        {
            executeMethod((T)parameter);
        }



    }

    /// <summary>
    /// Base for these commands: the public CanExecute and Execute only forward to the abstract
    /// OnCanExecute and OnExecute, and Header is fixed at construction.
    /// </summary>
    public abstract class HeaderedCommand : ICommand
    {
        private List<KeyGesture> keyGestures;

        // Instance data
        public string Header
        {
            get;
            private set;
        }

        // Constructors
        public HeaderedCommand(string header)
        {
            Header = header;
        }

        // Interface overrides
        public virtual event EventHandler CanExecuteChanged;

        protected abstract bool OnCanExecute(object parameter);
        protected abstract void OnExecute(object parameter);



        /// <summary>
        /// The list is created on first read, so merely reading KeyGestures leaves a non-null empty
        /// list, which HasKeyGestures still counts as having no gestures.
        /// </summary>
        public List<KeyGesture> KeyGestures
        {
            get
            {
                if (keyGestures == null)
                    keyGestures = new List<KeyGesture>();
                return keyGestures;
            }
        }

        /// <summary>
        /// Returns null when there are no gestures. Otherwise it joins each gesture's display
        /// string for the current UI culture with a comma and a space, in list order, so gestures A
        /// and B give "A, B".
        /// </summary>
        public string KeyGesturesHeader
        {
            get
            {
                if (!HasKeyGestures)
                    return null;

                return
                  string.Join(
                    ", ",
                    keyGestures.Select(k =>
                      k.GetDisplayStringForCulture(
                        CultureInfo.CurrentUICulture)));
            }
        }

        internal bool HasKeyGestures => keyGestures != null && keyGestures.Count > 0;

        public bool CanExecute(object parameter)
        {
            return OnCanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            OnExecute(parameter);
        }

        public virtual void RaiseCanExecuteChanged()
        {
            // Copying the handler to a local makes the null check and the call use the same
            // delegate, even if a handler is removed between them.
            EventHandler canExecuteChanged = CanExecuteChanged;
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
