namespace EvviRel.WhatsApp.Localization;

public class WhatsAppResource;
