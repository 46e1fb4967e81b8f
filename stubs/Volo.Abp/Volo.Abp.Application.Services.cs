// Stand-in for ABP's application service base class.
using Volo.Abp.Settings;

namespace Volo.Abp.Application.Services;

public abstract class ApplicationService : ITransientDependency
{
    public IServiceProvider LazyServiceProvider { get; set; }
    protected Type LocalizationResource { get; set; }
    protected Type ObjectMapperContext { get; set; }
    protected ISettingProvider SettingProvider => LazyServiceProvider.GetRequiredService<ISettingProvider>();
}

public static class AsyncExecuter
{
    public static Task<int> CountAsync<T>(IQueryable<T> queryable) => Task.FromResult(queryable.Count());
    public static Task<List<T>> ToListAsync<T>(IQueryable<T> queryable) => Task.FromResult(queryable.ToList());
}
