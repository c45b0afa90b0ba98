/*
 * Stands in for the network under HttpClient: each request is answered from a per-ID table the
 * tests fill, which lets them script successes, error statuses and bodies that are not sensor
 * documents.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace RenlaRix.Core.Tests;

/// <summary>
/// Answers each sensor's XML address from <see cref="Answers"/> (404 when missing) and counts the requests.
/// </summary>
public class SensorHandler : HttpMessageHandler
{
    public Dictionary<int, (HttpStatusCode Status, string Body)> Answers { get; } = new();
    public int Requests { get; private set; }

    /// <summary>
    /// Builds a document with the element names SensorData maps. The default value 21.5 is what the
    /// service tests expect before they change an answer.
    /// </summary>
    public static string Sensor(int id, string name, string value = "21.5") =>
        $"<sensor><id>{id}</id><name>{name}</name><value>{value}</value><unit>°C</unit><medium>AirTemperature</medium></sensor>";

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Counted before the lookup, so a 404 answer also counts as a request.
        Requests++;
        // A path not ending in sensor/<digits>.xml leaves the group empty, and int.Parse then
        // throws FormatException.
        var id = int.Parse(Regex.Match(request.RequestUri!.AbsolutePath, @"sensor/(\d+)\.xml$").Groups[1].Value);
        var (status, body) = Answers.TryGetValue(id, out var answer) ? answer : (HttpStatusCode.NotFound, "");
        return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body) });
    }
}
