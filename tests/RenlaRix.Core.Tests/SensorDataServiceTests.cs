/*
 * Drives the sensor service through a scripted HTTP handler and records each event it raises.
 * Refreshes must follow the ID list's order and fetch only when forced. Empty sensors are dropped
 * with a RemoveBadId event, and failed fetches are kept and flagged in RefreshEnded.
 */
using System.Net;

namespace RenlaRix.Core.Tests;

public class SensorDataServiceTests
{
    private readonly SensorHandler handler = new();
    private readonly List<ServiceEventArgs> events = new();
    private readonly SensorDataService service;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with a fresh handler,
    /// service and event list.
    /// </summary>
    public SensorDataServiceTests()
    {
        service = new SensorDataService(new HttpClient(handler));
        service.EventRaised += (sender, e) => events.Add(e);
    }

    [Fact]
    public async Task UpdateSensorList_KeepsIdListOrderAndReusesEntriesUnlessForced()
    {
        handler.Answers[101] = (HttpStatusCode.OK, SensorHandler.Sensor(101, "A"));
        handler.Answers[102] = (HttpStatusCode.OK, SensorHandler.Sensor(102, "B"));
        service.IdList = new List<int> { 102, 101 };

        await service.UpdateSensorList(true);
        Assert.Equal(new[] { 102, 101 }, service.SensorList.Select(s => s.Id));
        // The forced refresh fetched each of the two IDs once.
        Assert.Equal(2, handler.Requests);

        handler.Answers[101] = (HttpStatusCode.OK, SensorHandler.Sensor(101, "A", "30"));
        // The callback reorders the IDs and changes the answer for 101 to 30. The unforced refresh
        // then makes no request and keeps 21.5, so the existing entries are reused in the new
        // order.
        service.IdListChangedCallback(this, new List<int> { 101, 102 });
        await service.UpdateSensorList(false);
        Assert.Equal(new[] { 101, 102 }, service.SensorList.Select(s => s.Id));
        Assert.Equal(2, handler.Requests);
        Assert.Equal(21.5, service.SensorList[0].Value);

        await service.UpdateSensorList(true);
        // Forcing fetches both IDs again (2 + 2 = 4 requests) and picks up the new value 30.
        Assert.Equal(4, handler.Requests);
        Assert.Equal(30, service.SensorList[0].Value);
        Assert.Equal(ServiceEventType.RefreshStarted, events[^2].EventType);
        Assert.False(((RefreshEndedEventArgs)events[^1].EventArgs).HadError);
    }

    [Fact]
    public async Task UpdateSensorList_RaisesRemoveBadIdForEmptySensorAndHadErrorForFailingOne()
    {
        handler.Answers[101] = (HttpStatusCode.OK, SensorHandler.Sensor(101, "A"));
        handler.Answers[102] = (HttpStatusCode.OK, SensorHandler.Sensor(102, "B"));
        service.IdList = new List<int> { 101, 102 };
        await service.UpdateSensorList(true);
        // Clearing leaves only the second refresh's events to check.
        events.Clear();

        handler.Answers[101] = (HttpStatusCode.OK, "<sensor />");
        handler.Answers[102] = (HttpStatusCode.ServiceUnavailable, "");
        service.IdList = new List<int> { 101, 102, 103 };
        // 101 now answers an empty sensor, 102 fails with 503, and 103 has no scripted answer, so
        // the handler gives 404.
        await service.UpdateSensorList(true);

        var removed = Assert.Single(events, e => e.EventType == ServiceEventType.RemoveBadId);
        Assert.Equal(101, removed.EventArgs);
        // 101 is dropped after its RemoveBadId event. 102 keeps its earlier data "B", and 103 gets
        // an entry with only its ID.
        Assert.Equal(new[] { 102, 103 }, service.SensorList.Select(s => s.Id));
        Assert.Equal("B", service.SensorList[0].Name);
        Assert.Null(service.SensorList[1].Name);
        Assert.Equal(ServiceEventType.RefreshEnded, events[^1].EventType);
        Assert.True(((RefreshEndedEventArgs)events[^1].EventArgs).HadError);
    }

    [Fact]
    public async Task GetSensorListServicelessAsync_KeepsFailedIdsInPlace()
    {
        handler.Answers[101] = (HttpStatusCode.OK, SensorHandler.Sensor(101, "A"));
        handler.Answers[102] = (HttpStatusCode.OK, "<sensor />");
        handler.Answers[104] = (HttpStatusCode.OK, SensorHandler.Sensor(104, "D"));

        // The static variant uses its own client and raises no events.
        var list = await SensorDataService.GetSensorListServicelessAsync(new HttpClient(handler), new List<int> { 103, 101, 102, 104 });

        // Unlike the service's refresh, the missing 103 and the empty 102 stay in place as entries
        // carrying just their IDs.
        Assert.Equal(new[] { 103, 101, 102, 104 }, list.Select(s => s.Id));
        Assert.Equal(new[] { null, "A", null, "D" }, list.Select(s => s.Name));
    }
}
