/*
 * Content control that shows content together with an icon, with an IconPosition property of type
 * Dock and a style keyed to this type. The static constructor also changes the content alignment
 * defaults, so content sits in the middle unless a style or caller sets otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenlaRix.WPF.Controls;

public class ContentWithIcon : ContentControl
{
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(ContentWithIcon), new PropertyMetadata(null));

    /// <summary>
    /// Defaults to Dock.Left, so the icon sits before the content unless set.
    /// </summary>
    public static readonly DependencyProperty IconPositionProperty = DependencyProperty.Register(nameof(IconPosition), typeof(Dock), typeof(ContentWithIcon), new PropertyMetadata(Dock.Left));

    public object Icon
    {
        get => (ImageSource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public Dock IconPosition
    {
        get => (Dock)GetValue(IconPositionProperty);
        set => SetValue(IconPositionProperty, value);
    }

    static ContentWithIcon()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ContentWithIcon), new FrameworkPropertyMetadata(typeof(ContentWithIcon)));

        // Both content alignment defaults become Center for this type only, replacing the defaults
        // ContentControl inherits.
        HorizontalContentAlignmentProperty.OverrideMetadata(typeof(ContentWithIcon), new FrameworkPropertyMetadata(HorizontalAlignment.Center));

        VerticalContentAlignmentProperty.OverrideMetadata(typeof(ContentWithIcon), new FrameworkPropertyMetadata(VerticalAlignment.Center));
    }
}
