/*
 * Five GUI schemes numbered from zero, each tagged with a user-type string that matches its member
 * name.
 */
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
    [EnumUserType("GUIScheme")]
    public enum MiniEFXGuiScheme
    {
        [EnumUserTypeValue("Ixriza")]
        Ixriza = 0,
        [EnumUserTypeValue("Elvetro")]
        Elvetro,
        [EnumUserTypeValue("Genius")]
        Genius,
        [EnumUserTypeValue("TorraRen")]
        TorraRen,
        [EnumUserTypeValue("MELLETOR")]
        MELLETOR
    }
}
