// Stand-in for ABP's data filters; none exists here.
namespace Volo.Abp.Data;

public interface IDataFilter
{
    IDisposable Disable<TFilter>();
}

public class DataFilter : IDataFilter, ITransientDependency
{
    public IDisposable Disable<TFilter>() => new NullDisposable();
}
