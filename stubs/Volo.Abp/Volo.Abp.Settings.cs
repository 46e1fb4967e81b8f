// Stand-in for ABP's settings, read from configuration.
using Microsoft.Extensions.Configuration;

namespace Volo.Abp.Settings;

public interface ISettingProvider
{
    Task<string> GetOrNullAsync(string name);
}

public class SettingProvider(IConfiguration configuration) : ISettingProvider, ITransientDependency
{
    public Task<string> GetOrNullAsync(string name) => Task.FromResult(configuration["Settings:" + name]);
}
