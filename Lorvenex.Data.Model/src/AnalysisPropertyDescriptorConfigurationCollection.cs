
/*
 * Empty DataValueCollection subtype; all behaviour comes from its base class.
 */
namespace Lorvenex.Data
{
    public class AnalysisPropertyDescriptorConfigurationCollection : DataValueCollection
    {
        public AnalysisPropertyDescriptorConfigurationCollection()
        {
           
        }
    }
}
