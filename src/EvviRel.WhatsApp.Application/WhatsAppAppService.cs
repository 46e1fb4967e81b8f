/*
 * Base class that sets the localization resource and object-mapping context for the services
 * derived from it.
 */
using EvviRel.WhatsApp.Localization;
using Volo.Abp.Application.Services;

namespace EvviRel.WhatsApp;

/* Inherit your application services from this class.
 */
public abstract class WhatsAppAppService : ApplicationService
{
    protected WhatsAppAppService()
    {
        LocalizationResource = typeof(WhatsAppResource);
        ObjectMapperContext = typeof(WhatsAppApplicationModule);
    }
}
