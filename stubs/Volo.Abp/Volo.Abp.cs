// Stand-in for ABP's core helpers.
namespace Volo.Abp;

public class UserFriendlyException : Exception
{
    public UserFriendlyException(string message, LogLevel logLevel) : base(message) { }
}

public static class AbpStringExtensions
{
    public static bool IsNullOrWhiteSpace(this string str) => string.IsNullOrWhiteSpace(str);
}

public class NullDisposable : IDisposable
{
    public void Dispose() { }
}
