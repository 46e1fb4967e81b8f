// Stand-in for Melteria.Shared.SMS: a sender that logs each SMS.
using Volo.Abp.Sms;

namespace Melteria.Shared.SMS;

public interface ISmsProviderFactory
{
    ISmsSender Create(string providerName);
}

public class SmsProviderFactory(ILogger<SmsSender> logger) : ISmsProviderFactory, ITransientDependency
{
    public ISmsSender Create(string providerName) => new SmsSender(providerName, logger);
}

public class SmsSender(string providerName, ILogger logger) : ISmsSender
{
    public Task SendAsync(SmsMessage smsMessage)
    {
        logger.LogInformation("SMS to {Number}: {Text}", smsMessage.PhoneNumber, smsMessage.Text);
        smsMessage.Properties["VendorReply"] = $"{providerName} accepted {smsMessage.PhoneNumber}";
        return Task.CompletedTask;
    }
}
