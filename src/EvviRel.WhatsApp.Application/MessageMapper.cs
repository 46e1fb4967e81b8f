/*
 * Extension methods that turn list request DTOs into domain query arguments and message entities
 * into DTOs for MessageAppService.
 */
using EvviRel.WhatsApp.Args;

namespace EvviRel.WhatsApp;

public static class MessageMapper
{
    public static GetMessagesListArgs ToFilteredQueryArgs(this GetMessagesListDto input)
    {
        // Paging and sorting are copied along with the filters, so the domain query receives the
        // same window the caller asked for.
        return new GetMessagesListArgs
        {
            SkipCount = input.SkipCount,
            CreationDateFrom = input.CreationDateFrom,
            MaxResultCount = input.MaxResultCount,
            Sorting = input.Sorting,
            Status = input.Status,
            PhoneNumber = input.PhoneNumber,
            CreationDateTo = input.CreationDateTo,
            ProcessingDateFrom = input.ProcessingDateFrom,
            ProcessingDateTo = input.ProcessingDateTo
        };
    }

    public static MessageDto ToDto(this Message input)
    {
        return new MessageDto()
        {
            Id = input.Id,
            ProcessedAt = input.ProcessedAt,
            PhoneNumber = input.PhoneNumber.IsLocal ? input.PhoneNumber : input.PhoneNumber + " (International)",
            MessageContent = input.MessageContent,
            MessageStatus = input.MessageStatus
        };
    }
}
