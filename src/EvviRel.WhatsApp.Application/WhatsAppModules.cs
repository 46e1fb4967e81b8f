using Volo.Abp.Modularity;

namespace EvviRel.WhatsApp;

public class WhatsAppDomainModule : AbpModule;

public class WhatsAppApplicationContractsModule : AbpModule;
