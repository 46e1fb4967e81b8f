// Stand-in for ABP's background jobs.
using Volo.Abp.Threading;

namespace Volo.Abp.BackgroundJobs;

public class AbpBackgroundJobsAbstractionsModule : AbpModule;

public enum BackgroundJobPriority
{
    Normal
}

public interface IAsyncBackgroundJob<TArgs>
{
    Task ExecuteAsync(TArgs args);
}

public abstract class AsyncBackgroundJob<TArgs> : IAsyncBackgroundJob<TArgs>
{
    public abstract Task ExecuteAsync(TArgs args);
}

public interface IBackgroundJobManager
{
    Task EnqueueAsync<TArgs>(TArgs args, BackgroundJobPriority priority, TimeSpan? delay);
}

public class BackgroundJobManager(IServiceScopeFactory scopeFactory) : IBackgroundJobManager, ITransientDependency
{
    public Task EnqueueAsync<TArgs>(TArgs args, BackgroundJobPriority priority, TimeSpan? delay)
    {
        _ = Task.Delay(delay ?? TimeSpan.Zero).ContinueWith(_ => scopeFactory.RunInScopeAsync(provider =>
            provider.GetRequiredService<IAsyncBackgroundJob<TArgs>>().ExecuteAsync(args)));
        return Task.CompletedTask;
    }
}
