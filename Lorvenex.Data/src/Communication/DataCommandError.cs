/*
 * Holds a numeric error code and text for a command, with both settable later through SetProperty.
 * The parameterless constructor leaves code at 0 and text null.
 */
namespace Lorvenex.Data.Communication
{
    public class DataCommandError : NotifyPropertyChanged
    {
        private int code;
        private string text;

        public DataCommandError()
        {

        }

        public DataCommandError(int code, string text)
        {
            this.code = code;
            this.text = text;
        }

        public int Code
        {
            get { return code; }
            set { SetProperty(value, out code, nameof(Code)); }
        }

        public string Text
        {
            get { return text; }
            set { SetProperty(value, out text, nameof(Text)); }
        }
    }
}
