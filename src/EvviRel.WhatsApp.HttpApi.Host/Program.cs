using EvviRel.WhatsApp;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Modularity;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddApplication<WhatsAppApplicationModule>();
var app = builder.Build();

var messages = app.MapGroup("/api/app/message").AddEndpointFilter(async (context, next) =>
{
    try
    {
        return await next(context);
    }
    catch (Exception exception) when (exception is UserFriendlyException or KeyNotFoundException)
    {
        return Results.Json(new { error = exception.Message }, statusCode: exception is UserFriendlyException ? 403 : 404);
    }
});
messages.MapGet("", (IMessageAppService service, HttpRequest request) => service.GetListAsync(
    new ConfigurationBuilder().AddInMemoryCollection(request.Query.ToDictionary(q => q.Key, q => (string)q.Value))
        .Build().Get<GetMessagesListDto>() ?? new()));
messages.MapGet("{id}", (IMessageAppService service, Guid id) => service.GetAsync(id));
messages.MapPost("", (IMessageAppService service, CreateMessageDto input) => service.CreateAsync(input));
messages.MapPost("with-credentials",
    (IMessageAppService service, string phoneNumber, string content, [FromHeader] string apiKey, [FromHeader] string apiSecret) =>
        service.CreateAsync(phoneNumber, content, apiKey, apiSecret));

await app.Services.InitializeApplicationAsync();
app.Run();
