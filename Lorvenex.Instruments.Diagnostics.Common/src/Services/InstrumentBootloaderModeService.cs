/*
 * Holds two observable flags, IsFrozen and IsBootloaderMode. Both are assigned through
 * SetProperty, which takes the backing field by ref and an expression naming the property to
 * notify about.
 */
using This.ViewModels;
using System.Linq.Expressions;

namespace Lorvenex.Instruments.Diagnostics.Common.Services
{
    public class InstrumentBootloaderModeService : NotificationObject
    {
        private bool isFrozen;
        private bool isBootloaderMode;

        public bool IsFrozen
        {
            get => isFrozen;
            set => this.SetProperty(value, ref isFrozen, () => IsFrozen);
        }

        public bool IsBootloaderMode
        {
            get => isBootloaderMode;
            set => this.SetProperty(value, ref isBootloaderMode, () => IsBootloaderMode);
        }
    }
}
