namespace RenlaRix.Core;

public enum ServiceEventType
{
    /// <summary>The service knows no sensor of this ID; <see cref="ServiceEventArgs.EventArgs"/> holds the ID.</summary>
    RemoveBadId,
    RefreshStarted,
    /// <summary><see cref="ServiceEventArgs.EventArgs"/> holds a <see cref="RefreshEndedEventArgs"/>.</summary>
    RefreshEnded
}

public class ServiceEventArgs(ServiceEventType eventType, object eventArgs = null) : EventArgs
{
    public ServiceEventType EventType { get; } = eventType;
    public object EventArgs { get; } = eventArgs;
}

public class RefreshEndedEventArgs(bool hadError) : EventArgs
{
    public bool HadError { get; } = hadError;
}
