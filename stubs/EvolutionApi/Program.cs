// Stand-in for the Evolution API server, the WhatsApp gateway.
var app = WebApplication.Create(args);

app.MapPost("/message/sendText/{instance}", (string instance, HttpRequest request, TextMessage message) =>
{
    if (request.Headers["apikey"] != "evolution-key")
        return Results.Unauthorized();
    if (instance != "evvirel")
        return Results.NotFound();
    app.Logger.LogInformation("WhatsApp to {Number}: {Text}", message.number, message.text);
    return Results.Created();
});

app.Run();

record TextMessage(string number, string text);
