// Stand-in for ABP's modules and start-up.
using System.Reflection;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Volo.Abp.Modularity;

public class DependsOnAttribute(params Type[] dependedTypes) : Attribute
{
    public Type[] DependedTypes { get; } = dependedTypes;
}

public record ServiceConfigurationContext(IServiceCollection Services);

public record ApplicationInitializationContext(IServiceProvider ServiceProvider);

public abstract class AbpModule
{
    internal ServiceConfigurationContext Context { get; set; }

    public virtual void ConfigureServices(ServiceConfigurationContext context) { }

    public virtual Task OnApplicationInitializationAsync(ApplicationInitializationContext context) => Task.CompletedTask;

    protected void Configure<TOptions>(Action<TOptions> configureOptions) where TOptions : class =>
        Context.Services.Configure(configureOptions);
}

public static class AbpApplicationExtensions
{
    public static void AddApplication<TStartupModule>(this IServiceCollection services) where TStartupModule : AbpModule
    {
        var modules = new List<AbpModule>();
        AddModule(typeof(TStartupModule), modules);
        services.AddSingleton(modules);
        services.AddSingleton(typeof(IRepository<,>), typeof(MemoryRepository<,>));

        foreach (var type in modules.Select(m => m.GetType().Assembly).Distinct().SelectMany(a => a.GetTypes())
                     .Where(t => !t.IsAbstract && typeof(ITransientDependency).IsAssignableFrom(t)))
        foreach (var serviceType in type.GetInterfaces().Append(type))
            services.AddTransient(serviceType, provider =>
            {
                var service = ActivatorUtilities.CreateInstance(provider, type);
                (service as ApplicationService)?.LazyServiceProvider = provider;
                return service;
            });

        foreach (var module in modules)
            module.ConfigureServices(module.Context = new ServiceConfigurationContext(services));
    }

    public static async Task InitializeApplicationAsync(this IServiceProvider serviceProvider)
    {
        foreach (var module in serviceProvider.GetRequiredService<List<AbpModule>>())
            await module.OnApplicationInitializationAsync(new ApplicationInitializationContext(serviceProvider));
    }

    private static void AddModule(Type moduleType, List<AbpModule> modules)
    {
        if (modules.Any(m => m.GetType() == moduleType))
            return;
        foreach (var dependedType in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(a => a.DependedTypes))
            AddModule(dependedType, modules);
        modules.Add((AbpModule)Activator.CreateInstance(moduleType));
    }
}
