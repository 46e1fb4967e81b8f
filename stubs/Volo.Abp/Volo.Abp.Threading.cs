// Stand-in for ABP's timer and async helpers.
namespace Volo.Abp.Threading;

public class AbpAsyncTimer : ITransientDependency
{
    public int Period { get; set; }
}

public static class AsyncHelper
{
    public static void RunSync(Func<Task> action) => action().GetAwaiter().GetResult();

    public static async Task RunInScopeAsync(this IServiceScopeFactory scopeFactory, Func<IServiceProvider, Task> action)
    {
        using var scope = scopeFactory.CreateScope();
        try
        {
            await action(scope.ServiceProvider);
        }
        catch (Exception exception)
        {
            scope.ServiceProvider.GetRequiredService<ILogger<AbpAsyncTimer>>().LogError(exception, "Background work failed");
        }
    }
}
