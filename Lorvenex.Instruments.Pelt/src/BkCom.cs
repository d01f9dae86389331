namespace Lorvenex.Instruments.Pelt
{
    /// <summary>
    /// Ids and names of the commands the provider answers itself, and the board id a gauge's
    /// commands are addressed from and to.
    /// </summary>
    public static class BkCom
    {
        public const int Cmd_GetCommandList = 1;
        public const int Cmd_GetCommandDescription = 2;
        public const int Cmd_GetTypeList = 6;

        public const string GetCommandListCmd = "GetCommandList";
        public const string GetCommandDescriptionCmd = "GetCommandDescription";
        public const string GetTypeListCmd = "GetTypeList";

        /// <summary>The gauge's own board, the destination 11 its command descriptions carry.</summary>
        public const int Src_SpecificDevice = 11;
    }
}
