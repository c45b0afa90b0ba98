using System.Configuration;

namespace RenlaRix.WPF.Properties;

/// <summary>
/// The user's settings of the widget and its refresh.
/// </summary>
internal sealed class Settings : ApplicationSettingsBase
{
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    /// <summary>Seconds between two refreshes of the measurements.</summary>
    [UserScopedSetting, DefaultSettingValue("60")]
    public int RefreshInterval
    {
        get => (int)this[nameof(RefreshInterval)];
        set => this[nameof(RefreshInterval)] = value;
    }

    /// <summary>The widget's opacity in percent, 0–100.</summary>
    [UserScopedSetting, DefaultSettingValue("100")]
    public double MeasureWindowOpacity
    {
        get => (double)this[nameof(MeasureWindowOpacity)];
        set => this[nameof(MeasureWindowOpacity)] = value;
    }

    /// <summary>A <see cref="Enums.WindowPosition"/>: the widget's corner.</summary>
    [UserScopedSetting, DefaultSettingValue("3")]
    public int MeasureWindowPosition
    {
        get => (int)this[nameof(MeasureWindowPosition)];
        set => this[nameof(MeasureWindowPosition)] = value;
    }

    /// <summary>The widget's width, at least 220.</summary>
    [UserScopedSetting, DefaultSettingValue("250")]
    public int MeasureWindowWidth
    {
        get => (int)this[nameof(MeasureWindowWidth)];
        set => this[nameof(MeasureWindowWidth)] = value;
    }
}
