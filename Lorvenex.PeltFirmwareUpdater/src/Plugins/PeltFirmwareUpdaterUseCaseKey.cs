namespace Lorvenex.PeltFirmwareUpdater.Plugins
{
    /// <summary>
    /// Keys of the use cases that the firmware-update module adds.
    /// </summary>
    public enum PeltFirmwareUpdaterUseCaseKey
    {
        FirmwareUpdate
    }
}
