/*
 * Sends one queued message under its own tenant, inside a fresh DI scope and unit of work. It
 * tries WhatsApp through the Evolution proxy first and falls back to an SMS provider chosen by
 * setting only when the WhatsApp call returns a non-success status. Either path records the
 * outcome through the message manager before the unit of work is saved and completed.
 */
using Melteria.Shared.SMS;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.BackgroundJobs;
using Volo.Abp.DependencyInjection;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Settings;
using Volo.Abp.Sms;
using Volo.Abp.Uow;

namespace EvviRel.WhatsApp.JobHandlers;

public class MessageSendJobHandler : AsyncBackgroundJob<MessageSendingArgs>, ITransientDependency
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ICurrentTenant _currentTenant;
    private readonly MessageManager _messageManager;

    public MessageSendJobHandler(IServiceProvider serviceProvider, ICurrentTenant currentTenant,
        MessageManager messageManager)
    {
        _serviceProvider = serviceProvider;
        _currentTenant = currentTenant;
        _messageManager = messageManager;
    }

    public override async Task ExecuteAsync(MessageSendingArgs args)
    {
        // Everything inside, including setting reads and data access, runs as the message's
        // tenant; disposing restores the previous tenant.
        using (_currentTenant.Change(args.TenantId))
        {
            using var scope = _serviceProvider.CreateScope();
            using var uow = scope.ServiceProvider.GetRequiredService<IUnitOfWorkManager>().Begin();
            var settingProvider = scope.ServiceProvider.GetRequiredService<ISettingProvider>();

            // Attempt to send message over WhatsApp first
            var whatsappResult = await SendViaWhatsApp(scope, settingProvider, args);

            // Only a non-success HTTP status triggers the fallback; an exception thrown by the
            // proxy is not caught here and leaves the job without SMS.
            if (!whatsappResult)
            {
                // If sending over WhatsApp fails, send the message via SMS
                await SendViaSmsAsync(scope, settingProvider, args);
            }

            // Persists the status change made by SetAsSent before the unit of work is completed.
            await uow.SaveChangesAsync();
            await uow.CompleteAsync();
        }
    }

    private async Task<bool> SendViaWhatsApp(IServiceScope scope, ISettingProvider settingProvider,
        MessageSendingArgs args)
    {
        // The setting value, even null, is passed unchanged as the instance name.
        var whatsappInstanceName = await settingProvider.GetOrNullAsync("WhatsApp.WaApiInstanceName");

        var result = await scope.ServiceProvider.GetRequiredService<IEvolutionProxy>()
            .SendWhatsAppTextMessageAsync(whatsappInstanceName, new SendWhatsAppTextMessageContract.SendWhatsAppTextMessageRequest
            {
                text = args.MessageContent,
                number = args.Number
            });

        // A failed WhatsApp attempt leaves the status untouched, so only the SMS path can update
        // it.
        if (result.IsSuccessStatusCode)
            await SetAsSent(args.MessageId, MessageStatusEnum.SentSuccessful);

        return result.IsSuccessStatusCode;
    }

    private async Task SendViaSmsAsync(IServiceScope scope, ISettingProvider settingProvider, MessageSendingArgs args)
    {
        var smsSender = scope.ServiceProvider.GetRequiredService<ISmsProviderFactory>()
            .Create(await settingProvider.GetOrNullAsync("SMS.SMSProvider"));

        var smsMessage = new SmsMessage(args.Number, args.MessageContent);

        await smsSender.SendAsync(smsMessage);

        // The status is written only if the provider put a "VendorReply" entry into the message
        // properties; otherwise the message keeps its prior status.
        if (smsMessage.Properties.TryGetValue("VendorReply", out var vendorReply))
            await SetAsSent(args.MessageId, MessageStatusEnum.SentViaSms, vendorReply);
    }

    private Task SetAsSent(Guid messageId, MessageStatusEnum messageStatus, object vendorReply = null)
    {
        return _messageManager.MarkAsSentAsync(messageId, messageStatus, vendorReply);
    }
}
