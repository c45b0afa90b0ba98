using System.Xml.Serialization;
using RenlaRix.Core.Enums;

namespace RenlaRix.Core;

/// <summary>
/// One sensor as the service's XML document gives it.
/// </summary>
[XmlRoot("sensor")]
public class SensorData
{
    [XmlElement("id")]
    public int Id { get; set; }

    [XmlElement("name")]
    public string Name { get; set; }

    [XmlElement("value")]
    public double? Value { get; set; }

    [XmlElement("unit")]
    public string Unit { get; set; }

    [XmlElement("medium")]
    public MeasuredMediumId MeasuredMediumId { get; set; }

    /// <summary>
    /// True when the document names no sensor (the service's answer for an unknown ID).
    /// </summary>
    public bool IsEmpty() => Id == 0;

    public string ToText() => $"ID: {Id}\nNázev: {Name}\nHodnota: {Value} {Unit}\nMédium: {MeasuredMediumId}";
}
