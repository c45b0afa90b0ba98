using System.Net;

namespace RenlaRix.Core.Exceptions;

/// <summary>
/// The service answered with a status other than success.
/// </summary>
public class HttpResponseException(HttpStatusCode statusCode) : Exception($"The service answered {(int)statusCode} {statusCode}.")
{
    public HttpStatusCode StatusCode { get; } = statusCode;
}
