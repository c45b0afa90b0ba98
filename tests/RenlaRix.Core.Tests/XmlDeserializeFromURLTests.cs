/*
 * Calls the sensor download through the scripted handler. It checks that a full document fills
 * every field, and that an error status and a body that is not XML each raise their own exception.
 */
using System.Net;
using RenlaRix.Core.Enums;
using RenlaRix.Core.Exceptions;

namespace RenlaRix.Core.Tests;

public class XmlDeserializeFromURLTests
{
    private readonly SensorHandler handler = new();

    [Fact]
    public async Task GetAsync_ReadsTheSensorDocument()
    {
        // The medium text Humidity must deserialize by enum name into MeasuredMediumId.Humidity.
        handler.Answers[104] = (HttpStatusCode.OK,
            "<sensor><id>104</id><name>Vlhkost</name><value>45.5</value><unit>%</unit><medium>Humidity</medium></sensor>");

        var sensor = await XmlDeserializeFromURL.GetAsync(new HttpClient(handler), 104);

        Assert.Equal(104, sensor.Id);
        Assert.Equal("Vlhkost", sensor.Name);
        Assert.Equal(45.5, sensor.Value);
        Assert.Equal("%", sensor.Unit);
        Assert.Equal(MeasuredMediumId.Humidity, sensor.MeasuredMediumId);
        // Id 104 is not zero, so the sensor is not empty.
        Assert.False(sensor.IsEmpty());
    }

    [Fact]
    public async Task GetAsync_ThrowsOnErrorStatusAndOnNonSensorBody()
    {
        handler.Answers[1] = (HttpStatusCode.InternalServerError, "");
        // A 200 answer with an empty body passes the status check. XmlSerializer then fails on the
        // missing root, and that failure is rethrown as NoXmlException.
        handler.Answers[2] = (HttpStatusCode.OK, "");
        var client = new HttpClient(handler);

        var status = await Assert.ThrowsAsync<HttpResponseException>(() => XmlDeserializeFromURL.GetAsync(client, 1));
        // The status check throws before the body is read, carrying the 500 status.
        Assert.Equal(HttpStatusCode.InternalServerError, status.StatusCode);
        await Assert.ThrowsAsync<NoXmlException>(() => XmlDeserializeFromURL.GetAsync(client, 2));
    }
}
