namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// Names the property that the data forms add to each pick-list item; the item templates bind
    /// to it.
    /// </summary>
    public static class ValueDescriptionExtension
    {
        /// <summary>
        /// The caption of the item.
        /// </summary>
        public const string Header = nameof(Header);
    }
}
