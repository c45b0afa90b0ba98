/*
 * Button subclass that adds an Icon dependency property and takes its look from a style keyed to
 * this type rather than to Button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenlaRix.WPF.Controls;

public class ButtonEx : Button
{
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(ButtonEx), new PropertyMetadata(null));
    
    public object Icon
    {
        get => (ImageSource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    /// <summary>
    /// Overriding the default style key makes WPF apply the theme style registered for ButtonEx.
    /// </summary>
    static ButtonEx()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonEx), new FrameworkPropertyMetadata(typeof(ButtonEx)));
    }
}
