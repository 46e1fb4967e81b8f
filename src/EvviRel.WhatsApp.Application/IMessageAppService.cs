using EvviRel.WhatsApp.Args;
using Volo.Abp.Application.Dtos;

namespace EvviRel.WhatsApp;

public interface IMessageAppService
{
    Task<PagedResultDto<MessageDto>> GetListAsync(GetMessagesListDto input);
    Task<MessageDto> GetAsync(Guid id);
    Task<MessageDto> CreateAsync(CreateMessageDto input);
    Task<MessageDto> CreateAsync(string phoneNumber, string content, string apiKey, string apiSecret);
}

public class MessageDto
{
    public Guid Id { get; set; }
    public string PhoneNumber { get; set; }
    public string MessageContent { get; set; }
    public MessageStatusEnum MessageStatus { get; set; }
    public DateTime? ProcessedAt { get; set; }
}

public class CreateMessageDto
{
    public string PhoneNumber { get; set; }
    public string MessageContent { get; set; }
}

public class GetMessagesListDto : GetMessagesListArgs;

public class MessageSendingArgs
{
    public Guid? TenantId { get; set; }
    public string Number { get; set; }
    public string MessageContent { get; set; }
    public Guid MessageId { get; set; }
}
