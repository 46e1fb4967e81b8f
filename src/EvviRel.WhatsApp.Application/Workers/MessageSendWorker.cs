/*
 * On a timer, reads pending messages across all tenants and queues one send job per message,
 * delayed by a second. It marks each message in progress and saves after each one. Each job
 * carries the message's TenantId so the handler can switch back to that tenant when it sends.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.BackgroundJobs;
using Volo.Abp.BackgroundWorkers;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Threading;
using Volo.Abp.Uow;

namespace EvviRel.WhatsApp.Workers;

public class MessageSendWorker : AsyncPeriodicBackgroundWorkerBase, ITransientDependency
{
    public MessageSendWorker(
        AbpAsyncTimer timer,
        IServiceScopeFactory serviceScopeFactory)
        : base(
            timer,
            serviceScopeFactory)
    {
        // The period is in milliseconds, so the worker runs every 3 seconds.
        Timer.Period = 3000;
    }

    protected override async Task DoWorkAsync(PeriodicBackgroundWorkerContext workerContext)
    {
        using var scope = workerContext.ServiceProvider.CreateScope();
        // Turning off the tenant filter lets one pass collect pending messages from every tenant.
        using var dataFilter = scope.ServiceProvider.GetRequiredService<IDataFilter>().Disable<IMultiTenant>();
        using var uow = scope.ServiceProvider.GetRequiredService<IUnitOfWorkManager>().Begin();

        var manager = scope.ServiceProvider.GetRequiredService<MessageManager>();
        var messages = await manager.GetPendingMessagesAsync();
        
        var backgroundJobManager = scope.ServiceProvider.GetRequiredService<IBackgroundJobManager>();

        foreach (var message in messages)
        {
            await backgroundJobManager.EnqueueAsync(
                new MessageSendingArgs
                {
                    Number = message.PhoneNumber.ToString(),
                    MessageContent = message.MessageContent,
                    MessageId = message.Id,
                    TenantId = message.TenantId,
                },
                priority: BackgroundJobPriority.Normal,
                delay: TimeSpan.FromSeconds(1));

            // The in-progress status is saved right after each enqueue, so every queued message's
            // status change is already written before the next message is handled.
            await manager.MarkAsInProgressAsync(message);
            await uow.SaveChangesAsync();
        }

        // Completing commits any remaining changes; with no pending messages, nothing is written.
        await uow.CompleteAsync();
    }
}
