/*
 * Selects between the Bootloader (0) and MainApplicaton (1) modes.
 */
namespace Lorvenex.Data
{
    public enum WhoAreYouMode
    {
        Bootloader = 0, 
        MainApplicaton = 1        
    }
}
