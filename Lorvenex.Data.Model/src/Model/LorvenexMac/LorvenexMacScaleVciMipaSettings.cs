/*
 * VciMipa colour index scale whose device parameter comes from the VCIMIPA index, with no
 * allowed-range limits.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
  using Lorvenex.Data.Common;

  public class LorvenexMacScaleVciMipaSettings : LorvenexMacColorIndexScaleSettings
  {
    public LorvenexMacScaleVciMipaSettings(LorvenexMacIndicesSettings parent)
      : base(parent, NumberRange.Id_LorvenexMacVciMipa, LorvenexMacIndex.VCIMIPA)
    {
    }
  }
}
