namespace Lorvenex.Data.Common
{
    using System.Collections.Generic;


    /// <summary>
    /// Cihaz Haritalama sönektlirinden gelen yardımcı Bilgileri Tutar.
    /// Modeli
    /// </summary>
    public static class PhysicalDeviceDictionaryHelper
    {

        /// <summary>
        /// Koleksiyona bir defada ekleme yapar.
        /// </summary>
        public static void AddRange(this List<DeviceScaleParameter> deviceList, params DeviceScaleParameter[] items)
        {
            // Items are appended one by one in the given order; a null deviceList or null items
            // array throws, and null elements are added as-is.
            foreach (var d in items)
            {
                deviceList.Add(d);
            }
        }

    }
}
