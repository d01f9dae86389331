/*
 * Turns an exception into an error-detail view model: the constructor flattens the exception and
 * its InnerException chain into message and stack-trace texts, and the copy command puts both on
 * the clipboard, joined by a newline.
 */
namespace Lorvenex.Windows.Controls
{
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    using This;
    using This.ViewModels;

    public class ErrorDetailViewModel : ViewModelBase
    {
        public ICommand CopyToClipboard { get; }

        public Exception Exception { get; }

        public string Messages { get; }

        public string StackTraces { get; }

        public ErrorDetailViewModel(Exception exception)
        {
            this.Exception = exception;
            // Both texts are built once here, and a null exception yields two empty strings.
            this.Messages = GetMessages(exception);
            this.StackTraces = GetStackTraces(exception);
            this.CopyToClipboard = this.Commands.Run(OnCopyToClipboard, OnCanCopyToClipboard);
        }

        private bool OnCanCopyToClipboard()
        {
            return true;
        }

        private void OnCopyToClipboard()
        {
            Clipboard.SetText(this.GetAllAsString());
        }

        private string GetAllAsString()
        {
            var sb = new StringBuilder();

            sb.Append(this.Messages);
            sb.Append("\n");
            sb.Append(this.StackTraces);

            return sb.ToString();
        }

        private string GetMessages(Exception exception)
        {
            var sb = new StringBuilder();

            // Walks from the outermost exception inward, so a wrapper with one inner exception
            // appends two "TypeName: message" entries in that order.
            for (var exc = exception; exc != null; exc = exc.InnerException)
            {
                sb.Append($"{exc.GetType().FullName}: {exc.Message}");
            }
            return sb.ToString();
        }

        private string GetStackTraces(Exception exception)
        {
            var sb = new StringBuilder();

            for (var exc = exception; exc != null; exc = exc.InnerException)
            {
                // An exception that was never thrown has a null StackTrace, which interpolates as
                // empty text under its type name.
                sb.Append($"{exc.GetType().FullName}\n{exc.StackTrace}\n");
            }
            return sb.ToString();
        }
    }
}
