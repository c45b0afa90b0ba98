/*
 * Downloads sensors' XML documents for a list of IDs and keeps the result, either on demand or
 * from a timer. Each pass builds a new list, reusing loaded sensors unless forced, dropping IDs
 * the service doesn't know and keeping placeholders where reads fail. The new list then replaces
 * SensorList in one assignment. Events bracket each pass and go through the synchronization
 * context when one is set. The static method reads a list without any of this state.
 */
using System.Net.Http;
using RenlaRix.Core.Exceptions;

namespace RenlaRix.Core;

/// <summary>
/// Keeps <see cref="SensorList"/> current for the IDs of <see cref="IdList"/>, on demand and every refresh interval.
/// </summary>
public class SensorDataService(HttpClient httpClient)
{
    public List<int> IdList { get; set; } = new();
    public SynchronizationContext SynchronizationContext { get; set; }
    public List<SensorData> SensorList { get; private set; } = new();

    public event EventHandler<ServiceEventArgs> EventRaised;

    private readonly SemaphoreSlim updateSemaphore = new(1);
    private Timer refreshTimer;

    public async Task UpdateSensorList(bool forced)
    {
        // A timer pass and an on-demand call can overlap, so the second waits here until the first
        // has swapped in its list.
        await updateSemaphore.WaitAsync();
        try
        {
            Raise(new ServiceEventArgs(ServiceEventType.RefreshStarted));

            var hadError = false;
            var newList = new List<SensorData>();

            foreach (var id in IdList.ToList())
            {
                var previous = SensorList.Find(s => s.Id == id);

                // When not forced, a sensor already loaded is kept as it is, so only new IDs are
                // downloaded.
                if (!forced && previous is not null)
                {
                    newList.Add(previous);
                    continue;
                }

                try
                {
                    var sensor = await XmlDeserializeFromURL.GetAsync(httpClient, id);

                    // An unknown ID is left out of the new list and reported with RemoveBadId.
                    if (sensor.IsEmpty())
                    {
                        Raise(new ServiceEventArgs(ServiceEventType.RemoveBadId, id));
                        continue;
                    }

                    newList.Add(sensor);
                }
                catch (Exception ex) when (IsReadError(ex))
                {
                    hadError = true;
                    // The last good reading stays; a first read that fails leaves an entry holding
                    // only the ID.
                    newList.Add(previous ?? new SensorData { Id = id });
                }
            }

            SensorList = newList;
            Raise(new ServiceEventArgs(ServiceEventType.RefreshEnded, new RefreshEndedEventArgs(hadError)));
        }
        finally
        {
            updateSemaphore.Release();
        }
    }

    /// <summary>
    /// (Re)starts the refresh of the whole list every <paramref name="seconds"/>.
    /// </summary>
    public void UpdateRefresh(int seconds)
    {
        var period = TimeSpan.FromSeconds(seconds);
        refreshTimer?.Dispose();
        // Disposing first keeps a single timer; each tick, starting one period from now, runs a
        // forced pass whose task is not awaited.
        refreshTimer = new Timer(_ => _ = UpdateSensorList(true), null, period, period);
    }

    public void IdListChangedCallback(object sender, List<int> ids)
    {
        IdList = ids;
    }

    /// <summary>
    /// Downloads the sensors of <paramref name="ids"/> in their order; an ID that can't be read keeps its place with an entry holding only its ID.
    /// </summary>
    public static async Task<List<SensorData>> GetSensorListServicelessAsync(HttpClient httpClient, List<int> ids)
    {
        var list = new List<SensorData>();

        foreach (var id in ids.ToList())
        {
            SensorData sensor = null;
            try
            {
                sensor = await XmlDeserializeFromURL.GetAsync(httpClient, id);
            }
            catch (Exception ex) when (IsReadError(ex))
            {
            }

            list.Add(sensor is null || sensor.IsEmpty() ? new SensorData { Id = id } : sensor);
        }

        return list;
    }

    /// <summary>
    /// Network failures, error statuses, unreadable documents and timeouts, which HttpClient
    /// reports as TaskCanceledException.
    /// </summary>
    private static bool IsReadError(Exception ex) =>
        ex is HttpRequestException or HttpResponseException or NoXmlException or TaskCanceledException;

    private void Raise(ServiceEventArgs args)
    {
        // Without a context, handlers run on the calling thread, which can be a timer thread; with
        // one, they are posted.
        if (SynchronizationContext is null)
            EventRaised?.Invoke(this, args);
        else
            SynchronizationContext.Post(_ => EventRaised?.Invoke(this, args), null);
    }
}
