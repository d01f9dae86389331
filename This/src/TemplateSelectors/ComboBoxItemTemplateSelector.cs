/*
 * Picks a template by where the item is shown: content with no ComboBoxItem above its container,
 * such as a closed ComboBox's selection, gets SelectedTemplate, and drop-down entries get
 * DropDownTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace This.TemplateSelectors
{
	public class ComboBoxItemTemplateSelector : DataTemplateSelector
	{
		public DataTemplate SelectedTemplate { get; set; }
		public DataTemplate DropDownTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (Internal.VisualTreeHelperEx.GetParent<ComboBoxItem>(container) == null)
				return SelectedTemplate;
			return DropDownTemplate;
		}
	}
}
