/*
 * Reads and writes an appearance file information's file type as the enum value in slot 1, using
 * AppearanceFileTypeEnum.Instance when setting, so both methods use the same slot.
 */
using Lorvenex.Data.Services;

namespace Lorvenex.Data.Services
{
    public static class Spectro2ProfilerAppearanceFileInformationHelper
    {
        public static UserTypeValue GetAppearanceFileType(this AppearanceFileInformation appearanceFileInformation)
        {
            return appearanceFileInformation.GetValueEnum(1);
        }

        public static void SetAppearanceFileType(this AppearanceFileInformation appearanceFileInformation, UserTypeValue value)
        {
            appearanceFileInformation.SetValueEnum(1, AppearanceFileTypeEnum.Instance, value);
        }
    }
}
