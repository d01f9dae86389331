/*
 * Adds nothing to DCLWrapperOptions; it gives the provider's Run call its own settings type.
 */
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments
{
    public class DCLInitSettings : DCLWrapperOptions
    {
        #region Constructor

        /// <inheritdoc />
        public DCLInitSettings()
        {

        }
        #endregion
    }
}
