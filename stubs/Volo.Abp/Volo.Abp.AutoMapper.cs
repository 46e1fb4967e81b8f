// Stand-in for ABP's AutoMapper module.
namespace Volo.Abp.AutoMapper;

public class AbpAutoMapperModule : AbpModule;

public class AbpAutoMapperOptions
{
    public void AddMaps<TModule>(bool validate) { }
}

public static class AbpAutoMapperExtensions
{
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services) =>
        services.AddAutoMapper(typeof(TContext).Assembly);
}
