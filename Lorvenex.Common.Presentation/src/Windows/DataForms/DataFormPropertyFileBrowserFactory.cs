/*
 * Picks DataFormPropertyFileBrowser for any property carrying FileBrowserPropertyAttribute,
 * whatever its type, and configures it from that attribute's filter, default extension and mode.
 * No initial directory is passed, so the dialog starts in the current file's folder or the
 * application base directory. The attribute's IsEditable flag can force the property to be
 * read-only.
 */
using System.Linq;

namespace Lorvenex.Windows.DataForms
{
    using This.Data;
    using This.Internal;

    public class DataFormPropertyFileBrowserFactory : DataFormPropertyFactory
    {
        public override bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(descriptorSource.GetOriginDescriptor());

            return descriptorSource.GetOriginDescriptor().Attributes.OfType<Lorvenex.Data.FileBrowserPropertyAttribute>().FirstOrDefault() != null;
        }

        protected override DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
        {
            // If several such attributes are present, the first one found supplies the settings.
            var attr = descriptorSource.GetOriginDescriptor().Attributes.OfType<Lorvenex.Data.FileBrowserPropertyAttribute>().FirstOrDefault();
            return new DataFormPropertyFileBrowser(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label, attr.FileFilter, attr.DefaultExtension, null, attr.Mode);
        }

        protected override bool IsReadOnly(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            // Relies on CanCreate having found the attribute. When IsEditable is false the
            // property is read-only regardless of anything else; otherwise the form's factory
            // decides.
            var attr = (Lorvenex.Data.FileBrowserPropertyAttribute)descriptorSource.GetOriginDescriptor().Attributes[typeof(Lorvenex.Data.FileBrowserPropertyAttribute)];
            if (!attr.IsEditable)
            {
                return true;
            }

            return base.IsReadOnly(dataFormSource, descriptorSource, dataSource, dataSourceExtension);            
        }
    }
}
