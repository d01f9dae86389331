/*
 * Declares the device service contract: events for devices found and removed, a query for the
 * connected devices, and Start and Stop. It also declares GetInstrument, a generic method that
 * returns an instrument of a chosen NativePeltInstrument subtype for a given IDeviceInfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Lorvenex.Instruments.Pelt.DeviceService.Events;
using Lorvenex.Instruments.Pelt.Native;

namespace Lorvenex.Instruments.Pelt.DeviceService
{
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Nuget distributed APIs may not be changed.")]
    internal interface IDeviceService
    {
        event EventHandler<DeviceEvent> DeviceFound;
        event EventHandler<DeviceEvent> DeviceRemoved;

        IEnumerable<IDeviceInfo> GetConnectedDevices();

        void Start();

        // ReSharper disable once UnusedMemberInSuper.Global
        void Stop();

        T GetInstrument<T>(IDeviceInfo deviceInfo) where T : NativePeltInstrument;
    }
}
