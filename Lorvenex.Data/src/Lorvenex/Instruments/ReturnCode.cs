namespace Lorvenex.Instruments
{
    /// <summary>
    /// A result code reported by an instrument or its driver, with its text.
    /// </summary>
    public class ReturnCode
    {
        public ReturnCode(int code, string text)
        {
            Code = code;
            Text = text;
        }

        public int Code { get; }

        public string Text { get; }

        public override string ToString() => string.Format("{0} ({1})", Text, Code);
    }
}
