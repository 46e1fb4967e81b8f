/*
 * Registers the application layer: AutoMapper mapping, a Refit client for IEvolutionProxy whose
 * base address and apikey header come from settings, and the periodic MessageSendWorker, which
 * starts at application initialization.
 */
using EvviRel.WhatsApp.JobHandlers;
using EvviRel.WhatsApp.Workers;
using Microsoft.Extensions.DependencyInjection;
using Refit;
using System.Net.Http;
using Volo.Abp;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.BackgroundJobs;
using Volo.Abp.BackgroundWorkers;
using Volo.Abp.Modularity;
using Volo.Abp.Settings;
using Volo.Abp.Threading;

namespace EvviRel.WhatsApp;

[DependsOn(
    typeof(WhatsAppDomainModule),
    typeof(WhatsAppApplicationContractsModule),
    typeof(AbpBackgroundJobsAbstractionsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule)
)]
public class WhatsAppApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<WhatsAppApplicationModule>();
        // Passing true makes AutoMapper validate this module's mappings.
        Configure<AbpAutoMapperOptions>(options => { options.AddMaps<WhatsAppApplicationModule>(true); });

        context.Services.AddRefitClient<IEvolutionProxy>().ConfigureHttpClient(
            (provider, client) => {
                string url = string.Empty;
                string token = string.Empty;

                // The configure delegate is synchronous, so the async setting reads run to
                // completion with RunSync inside a scope created just for them.
                using var scope = provider.GetRequiredService<IServiceScopeFactory>().CreateScope();
                AsyncHelper.RunSync(async () => {
                    
                    // A missing setting becomes an empty string instead of null.
                    url = await scope.ServiceProvider.GetRequiredService<ISettingProvider>().GetOrNullAsync("WhatsApp.WaApiBaseUrl") ?? string.Empty;
                    token = await scope.ServiceProvider.GetRequiredService<ISettingProvider>().GetOrNullAsync("WhatsApp.WaApiKey") ?? string.Empty;
                });

                client.BaseAddress = new Uri(url);
                client.DefaultRequestHeaders.Add("apikey", token);
                // Three minutes bounds each call to the WhatsApp API.
                client.Timeout = TimeSpan.FromMinutes(3);
            });
    }

    public override async Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
    {
        // Starts the polling worker that turns pending messages into send jobs.
        await context.AddBackgroundWorkerAsync<MessageSendWorker>();
    }
}
