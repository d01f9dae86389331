/*
 * Flop colour index scale whose device parameter is looked up by the flop number-range id, with no
 * allowed-range limits.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
  using Lorvenex.Data.Common;

  public class LorvenexMacScaleFlopSettings : LorvenexMacColorIndexScaleSettings
  {
    public LorvenexMacScaleFlopSettings(LorvenexMacIndicesSettings parent)
      : base(parent, NumberRange.Id_LorvenexMacDFlop, PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetDeviceScale(NumberRange.Id_LorvenexMacDFlop.Id))
    {
    }
  }
}
