namespace Lorvenex.Data
{
    /// <summary>
    /// Layer Settings
    /// </summary>
    public class LayerSettings : DataValueCollection
    {
        /// <summary>
        /// Layer Settings
        /// </summary>
        public LayerSettings()
        {

        }


        /// <summary>
        /// 문자열로 바꿉니다.
        /// </summary>
        public override string ToString()
        {
            // Uses the same "Id - Name" format as LayerSetting, so both read alike in lists.
            return string.Format("{0} - {1}", Id, Name);
        }
    }
}
