using EvviRel.WhatsApp.Args;
using System.Linq.Dynamic.Core;
using Volo.Abp;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;

namespace EvviRel.WhatsApp;

public class MessageManager(IRepository<Message, Guid> messageRepository) : ITransientDependency
{
    public Task<Message> CreateMessageAsync(string phoneNumber, string messageContent) =>
        Task.FromResult(new Message(Guid.NewGuid(), new PhoneNumber(phoneNumber), messageContent));

    public async Task<IQueryable<Message>> CreateFilteredQueryAsync(GetMessagesListArgs args) =>
        (await messageRepository.GetQueryableAsync()).Where(m =>
            (args.Status == null || m.MessageStatus == args.Status) &&
            (args.PhoneNumber.IsNullOrWhiteSpace() || m.PhoneNumber.Value.Contains(args.PhoneNumber)) &&
            (args.CreationDateFrom == null || m.CreationTime >= args.CreationDateFrom) &&
            (args.CreationDateTo == null || m.CreationTime <= args.CreationDateTo) &&
            (args.ProcessingDateFrom == null || m.ProcessedAt >= args.ProcessingDateFrom) &&
            (args.ProcessingDateTo == null || m.ProcessedAt <= args.ProcessingDateTo));

    public async Task<List<Message>> GetPendingMessagesAsync() =>
        (await messageRepository.GetQueryableAsync()).Where(m => m.MessageStatus == MessageStatusEnum.Pending).ToList();

    public Task MarkAsInProgressAsync(Message message)
    {
        message.MessageStatus = MessageStatusEnum.InProgress;
        return messageRepository.UpdateAsync(message);
    }

    public async Task MarkAsSentAsync(Guid messageId, MessageStatusEnum messageStatus, object vendorReply)
    {
        var message = await messageRepository.GetAsync(messageId);
        message.MessageStatus = messageStatus;
        message.ProcessedAt = DateTime.Now;
        message.VendorReply = vendorReply;
        await messageRepository.UpdateAsync(message);
    }
}

public static class MessageQueryableExtensions
{
    public static IQueryable<Message> ApplySorting(this IQueryable<Message> query, string sorting) =>
        query.OrderBy(sorting.IsNullOrWhiteSpace() ? "CreationTime desc" : sorting);

    public static IQueryable<Message> ApplyPaging(this IQueryable<Message> query, int skipCount, int maxResultCount) =>
        query.Skip(skipCount).Take(maxResultCount);
}
