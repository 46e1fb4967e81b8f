// Stand-in for ABP's multi-tenancy; there are no tenants here.
namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public interface ICurrentTenant
{
    IDisposable Change(Guid? id);
}

public class CurrentTenant : ICurrentTenant, ITransientDependency
{
    public IDisposable Change(Guid? id) => new NullDisposable();
}
