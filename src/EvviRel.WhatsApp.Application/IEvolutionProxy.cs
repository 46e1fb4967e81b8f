using Refit;

namespace EvviRel.WhatsApp;

public interface IEvolutionProxy
{
    [Post("/message/sendText/{instanceName}")]
    Task<IApiResponse> SendWhatsAppTextMessageAsync(string instanceName,
        SendWhatsAppTextMessageContract.SendWhatsAppTextMessageRequest request);
}

public static class SendWhatsAppTextMessageContract
{
    public record SendWhatsAppTextMessageRequest
    {
        public string number { get; init; }
        public string text { get; init; }
    }
}
