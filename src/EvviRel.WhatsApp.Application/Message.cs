using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;

namespace EvviRel.WhatsApp;

public class Message(Guid id, PhoneNumber phoneNumber, string messageContent) : IEntity<Guid>, IMultiTenant
{
    public Guid Id { get; } = id;
    public Guid? TenantId { get; }
    public PhoneNumber PhoneNumber { get; } = phoneNumber;
    public string MessageContent { get; } = messageContent;
    public MessageStatusEnum MessageStatus { get; set; }
    public DateTime CreationTime { get; } = DateTime.Now;
    public DateTime? ProcessedAt { get; set; }
    public object VendorReply { get; set; }
}

public record PhoneNumber(string Value) : IComparable
{
    public bool IsLocal => !Value.StartsWith('+') && !Value.StartsWith("00");

    public static implicit operator string(PhoneNumber phoneNumber) => phoneNumber.Value;

    public override string ToString() => Value;

    public int CompareTo(object obj) => Value.CompareTo($"{obj}");
}

public enum MessageStatusEnum
{
    Pending,
    InProgress,
    SentSuccessful,
    SentViaSms
}
