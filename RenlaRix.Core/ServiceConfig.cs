/*
 * Builds sensor XML and web addresses from a base read from the environment, which needs a
 * trailing slash.
 */
namespace RenlaRix.Core;

public static class ServiceConfig
{
    public static string BaseAddress { get; } = Environment.GetEnvironmentVariable("RENLARIX_SERVICE_URL") ?? "http://localhost:5080/";

    public static string GetMeasureXmlAddress(int id) => $"{BaseAddress}sensor/{id}.xml";

    public static string GetMeasureWebAddress(int id) => $"{BaseAddress}sensor/{id}";
}
