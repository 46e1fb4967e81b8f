/*
 * Lists, fetches and creates messages. The credential-taking CreateAsync checks the key and secret
 * against settings before it delegates to the DTO overload, which builds the message through the
 * manager and inserts it.
 */
using Microsoft.Extensions.Logging;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace EvviRel.WhatsApp;

public class MessageAppService : ApplicationService, IMessageAppService
{
    private MessageManager MessageManager { get; }
    private IRepository<Message, Guid> MessageRepository { get; }

    public MessageAppService(MessageManager messageManager, IRepository<Message, Guid> messageRepository)
    {
        MessageManager = messageManager;
        MessageRepository = messageRepository;
    }

    public async Task<PagedResultDto<MessageDto>> GetListAsync(GetMessagesListDto input)
    {
        var filteredQuery = await MessageManager.CreateFilteredQueryAsync(input.ToFilteredQueryArgs());
        // The count is taken before sorting and paging, so TotalCount covers every filtered row,
        // not just the returned page.
        var totalCount = await AsyncExecuter.CountAsync(filteredQuery);

        filteredQuery = filteredQuery.ApplySorting(input.Sorting);
        filteredQuery = filteredQuery.ApplyPaging(input.SkipCount, input.MaxResultCount);

        var entities = await AsyncExecuter.ToListAsync(filteredQuery);
        return new PagedResultDto<MessageDto>
        {
            Items = entities.Select(x => x.ToDto()).ToList(),
            TotalCount = totalCount
        };
    }

    public async Task<MessageDto> GetAsync(Guid id)
    {
        // The repository's GetAsync throws when no message has this id, instead of returning null.
        return (await MessageRepository.GetAsync(id)).ToDto();
    }

    public async Task<MessageDto> CreateAsync(CreateMessageDto input)
    {
        var message = await MessageManager.CreateMessageAsync(input.PhoneNumber, input.MessageContent);
        await MessageRepository.InsertAsync(message);
        return message.ToDto();
    }

    public async Task<MessageDto> CreateAsync(string phoneNumber, string content, string apiKey, string apiSecret)
    {
        // Validate API key and secret
        await ValidateApiCredentials(apiKey, apiSecret);

        return await CreateAsync(new CreateMessageDto
        {
            MessageContent = content,
            PhoneNumber = phoneNumber
        });
    }

    private async Task ValidateApiCredentials(string apiKey, string apiSecret)
    {
        var storedApiKey = await SettingProvider.GetOrNullAsync("WhatsApp.ApiKey");
        var storedApiSecret = await SettingProvider.GetOrNullAsync("WhatsApp.ApiSecret");

        // All four conditions must pass: if neither setting is configured (null) and the caller
        // also sends nulls, the equality checks succeed, but the blank checks still reject the
        // call.
        if (storedApiKey != apiKey || storedApiSecret != apiSecret || apiKey.IsNullOrWhiteSpace() || apiSecret.IsNullOrWhiteSpace())
            throw new UserFriendlyException("UnAuthorization", logLevel: LogLevel.Warning);
    }
}
