namespace EvviRel.WhatsApp.Args;

public class GetMessagesListArgs
{
    public int SkipCount { get; set; }
    public int MaxResultCount { get; set; } = 10;
    public string Sorting { get; set; }
    public MessageStatusEnum? Status { get; set; }
    public string PhoneNumber { get; set; }
    public DateTime? CreationDateFrom { get; set; }
    public DateTime? CreationDateTo { get; set; }
    public DateTime? ProcessingDateFrom { get; set; }
    public DateTime? ProcessingDateTo { get; set; }
}
