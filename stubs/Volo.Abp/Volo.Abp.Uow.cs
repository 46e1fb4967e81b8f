// Stand-in for ABP's unit of work; memory has nothing to save.
namespace Volo.Abp.Uow;

public interface IUnitOfWork : IDisposable
{
    Task SaveChangesAsync();
    Task CompleteAsync();
}

public interface IUnitOfWorkManager
{
    IUnitOfWork Begin();
}

public class UnitOfWork : IUnitOfWorkManager, IUnitOfWork, ITransientDependency
{
    public IUnitOfWork Begin() => new UnitOfWork();
    public Task SaveChangesAsync() => Task.CompletedTask;
    public Task CompleteAsync() => Task.CompletedTask;
    public void Dispose() { }
}
