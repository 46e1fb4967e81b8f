// Stand-in for ABP's repositories, kept in memory.
using System.Collections.Concurrent;

namespace Volo.Abp.Domain.Repositories;

public interface IEntity<TKey>
{
    TKey Id { get; }
}

public interface IRepository<TEntity, TKey>
{
    Task<TEntity> GetAsync(TKey id);
    Task<IQueryable<TEntity>> GetQueryableAsync();
    Task<TEntity> InsertAsync(TEntity entity);
    Task<TEntity> UpdateAsync(TEntity entity);
}

public class MemoryRepository<TEntity, TKey> : IRepository<TEntity, TKey> where TEntity : IEntity<TKey>
{
    private readonly ConcurrentDictionary<TKey, TEntity> _entities = new();

    public Task<TEntity> GetAsync(TKey id) => _entities.TryGetValue(id, out var entity)
        ? Task.FromResult(entity)
        : throw new KeyNotFoundException();

    public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult(_entities.Values.AsQueryable());

    public Task<TEntity> InsertAsync(TEntity entity) => Task.FromResult(_entities[entity.Id] = entity);

    public Task<TEntity> UpdateAsync(TEntity entity) => InsertAsync(entity);
}
