/*
 * Kinds of quantity a sensor measures; zero means unknown.
 */
namespace RenlaRix.Core.Enums;

public enum MeasuredMediumId
{
    Unknown = 0,
    AirTemperature,
    OutdoorTemperature,
    CabinetTemperature,
    LiquidTemperature,
    Humidity
}
