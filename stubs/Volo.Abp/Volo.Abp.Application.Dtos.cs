// Stand-in for ABP's paged result.
namespace Volo.Abp.Application.Dtos;

public class PagedResultDto<T>
{
    public List<T> Items { get; set; }
    public long TotalCount { get; set; }
}
