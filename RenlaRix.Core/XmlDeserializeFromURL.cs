using System.Xml;
using System.Xml.Serialization;
using RenlaRix.Core.Exceptions;

namespace RenlaRix.Core;

public static class XmlDeserializeFromURL
{
    private static readonly XmlSerializer serializer = new(typeof(SensorData));

    /// <summary>
    /// Downloads the XML document of the sensor <paramref name="id"/>.
    /// </summary>
    /// <exception cref="HttpResponseException">The service answered with a status other than success.</exception>
    /// <exception cref="NoXmlException">The answer is not a sensor document.</exception>
    public static async Task<SensorData> GetAsync(HttpClient httpClient, int id)
    {
        using var response = await httpClient.GetAsync(ServiceConfig.GetMeasureXmlAddress(id));

        if (!response.IsSuccessStatusCode)
            throw new HttpResponseException(response.StatusCode);

        var content = await response.Content.ReadAsStringAsync();

        try
        {
            using var reader = new StringReader(content);
            return (SensorData)serializer.Deserialize(reader);
        }
        catch (Exception ex) when (ex is InvalidOperationException or XmlException)
        {
            throw new NoXmlException(ex);
        }
    }
}
