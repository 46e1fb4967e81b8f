// Stand-in for ABP's SMS abstractions.
namespace Volo.Abp.Sms;

public record SmsMessage(string PhoneNumber, string Text)
{
    public Dictionary<string, object> Properties { get; } = [];
}

public interface ISmsSender
{
    Task SendAsync(SmsMessage smsMessage);
}
