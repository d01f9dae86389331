/*
 * A HeaderedContentControl that only sets its default style key, so its own theme style applies.
 */
using System.Windows.Controls;
using System.Windows;

namespace This.Controls
{
    public class Labeled : HeaderedContentControl
    {
        static Labeled()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Labeled), new FrameworkPropertyMetadata(typeof(Labeled)));
        }
    }
}
