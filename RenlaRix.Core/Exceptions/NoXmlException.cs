namespace RenlaRix.Core.Exceptions;

/// <summary>
/// The answer holds no sensor document.
/// </summary>
public class NoXmlException : Exception
{
    public NoXmlException() : base("The answer holds no sensor.") { }

    public NoXmlException(Exception innerException) : base("The answer is not a sensor document.", innerException) { }
}
