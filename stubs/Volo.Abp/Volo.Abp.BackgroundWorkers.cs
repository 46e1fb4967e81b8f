// Stand-in for ABP's periodic background workers.
using Volo.Abp.Threading;

namespace Volo.Abp.BackgroundWorkers;

public record PeriodicBackgroundWorkerContext(IServiceProvider ServiceProvider);

public abstract class AsyncPeriodicBackgroundWorkerBase(AbpAsyncTimer timer, IServiceScopeFactory scopeFactory)
{
    protected AbpAsyncTimer Timer { get; } = timer;

    public async Task StartAsync()
    {
        while (true)
        {
            await Task.Delay(Timer.Period);
            await scopeFactory.RunInScopeAsync(provider => DoWorkAsync(new PeriodicBackgroundWorkerContext(provider)));
        }
    }

    protected abstract Task DoWorkAsync(PeriodicBackgroundWorkerContext workerContext);
}

public static class BackgroundWorkerExtensions
{
    public static Task AddBackgroundWorkerAsync<TWorker>(this ApplicationInitializationContext context)
        where TWorker : AsyncPeriodicBackgroundWorkerBase
    {
        _ = context.ServiceProvider.GetRequiredService<TWorker>().StartAsync();
        return Task.CompletedTask;
    }
}
