// Stand-in for the sensor web service that RenlaRix reads: serves the sensors of sensors.xml,
// read anew on every request, as the XML documents and web pages the program asks for.
using System.Net;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://localhost:5080");
var app = builder.Build();

var dataFile = Path.Combine(builder.Environment.ContentRootPath, "sensors.xml");

XElement FindSensor(int id) =>
    XDocument.Load(dataFile).Root!.Elements("sensor").FirstOrDefault(s => (int?)s.Element("id") == id);

app.MapGet("/sensor/{id:int}.xml", (int id) =>
    Results.Text((FindSensor(id) ?? new XElement("sensor")).ToString(), "application/xml"));

app.MapGet("/sensor/{id:int}", (int id) =>
{
    var sensor = FindSensor(id);
    if (sensor is null)
        return Results.NotFound();

    var name = WebUtility.HtmlEncode((string)sensor.Element("name"));
    var reading = WebUtility.HtmlEncode($"{(string)sensor.Element("value")} {(string)sensor.Element("unit")}");
    return Results.Content($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{name}</title></head><body><h1>{name}</h1><p>{reading}</p></body></html>", "text/html; charset=utf-8");
});

app.Run();
