using System;
namespace Lorvenex.Instruments.Pelt.DeviceService.Events
{
   /// <summary>Describes device change events</summary>
   public class DeviceServiceEventArgs : EventArgs
   {
      /// <summary>Constructor</summary>
      /// <param name="deviceInfo">Device info block</param>
      /// <param name="reason">Reason for change event</param>
      public DeviceServiceEventArgs(IDeviceInfo deviceInfo,DeviceServiceEventReason reason)
      {
         // The reason is fixed at construction and cannot be changed by handlers.
         DeviceInfo=deviceInfo;
         Reason=reason;
      }
      /// <summary>Gets device info</summary>
      public IDeviceInfo DeviceInfo { get; private set; }

      /// <summary>Gets device change reason</summary>
      public DeviceServiceEventReason Reason { get; private set; }
   }
}
