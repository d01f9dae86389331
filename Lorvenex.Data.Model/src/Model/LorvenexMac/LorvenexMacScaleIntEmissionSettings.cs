/*
 * IntEmission colour index scale whose device parameter is looked up by its number-range id, with
 * no allowed-range limits.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
  using Lorvenex.Data.Common;

  public class LorvenexMacScaleIntEmissionSettings : LorvenexMacColorIndexScaleSettings
  {
    public LorvenexMacScaleIntEmissionSettings(LorvenexMacIndicesSettings parent)
      : base(parent, NumberRange.Id_LorvenexMacIntEmission, PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetDeviceScale(NumberRange.Id_LorvenexMacIntEmission.Id))
    {
    }
  }
}
