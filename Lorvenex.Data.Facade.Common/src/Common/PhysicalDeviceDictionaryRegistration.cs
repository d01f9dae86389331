/*
 * Holds replaceable, process-wide instances of the two physical device dictionary interfaces,
 * which the static constructor creates once before first use.
 */
namespace Lorvenex.Data.Common
{
    public static class PhysicalDeviceDictionaryRegistration
    {
        static PhysicalDeviceDictionaryRegistration()
        {
            PhysicalDeviceDictionary = new PhysicalDeviceDictionary();
            // Created second because its constructor takes the dictionary instance built on the
            // line above.
            PhysicalDeviceDictionaryOld = new PhysicalDeviceDictionaryOld(PhysicalDeviceDictionary);
        }

        public static IPhysicalDeviceDictionary PhysicalDeviceDictionary { get; set; }

        public static IPhysicalDeviceDictionaryOld PhysicalDeviceDictionaryOld { get; set; }
    }
}
