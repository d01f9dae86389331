/*
 * Reports design mode when the designer flag is set, when no Application exists, or when
 * Application.Current is the base Application class itself.
 */
using System.Windows;
using System.ComponentModel;

namespace This.Internal {
    internal static class SystemInfo {
        public static bool IsInDesignMode(DependencyObject element) {
            return DesignerProperties.GetIsInDesignMode(element) || System.Windows.Application.Current == null || System.Windows.Application.Current.GetType() == typeof(System.Windows.Application);
        }
    }
}
