/*
 * Registers the infrastructure layer's implementations against their application contracts in the
 * dependency container, and sets two process-wide static hooks for database connections.
 * Configuration is read first. The "Configuration" section is bound to ConfigModel, which services
 * such as ValtelixService receive through IOptions. The provider name and connection factory are
 * stored statically before any service can open a connection. Nearly every service is scoped, so
 * one instance serves one request, while the cache and the state token provider are singletons
 * shared by all requests.
 */
using Mapster;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FeatureManagement;
using RENNOTIA.Valtelix.Application.Contracts.Caching;
using RENNOTIA.Valtelix.Application.Contracts.Common.Interfaces;
using RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationProvider.Restaurant;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.UserSurveyResponse;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Session;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Contracts.Mapper;
using RENNOTIA.Valtelix.Application.Contracts.Scripting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Infrastructure.Caching;
using RENNOTIA.Valtelix.Infrastructure.Helper;
using RENNOTIA.Valtelix.Infrastructure.Mappers;
using RENNOTIA.Valtelix.Infrastructure.Persistence;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationProvider.Restaurant;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Accounting;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Group;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.UserSurveyResponse;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.DiscountEngin;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Restaurant;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Session;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Calculators;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Extended;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Scripting;
using RENNOTIA.Valtelix.Infrastructure.Services;
using RENNOTIA.Valtelix.Infrastructure.StateTokenProvider;

namespace RENNOTIA.Valtelix.Infrastructure;

public static class InfrastructureServicesRegistration
{
    /// <summary>
    /// Extension on IServiceCollection that returns the same collection so calls can chain; a
    /// second call adds every registration again and overwrites the static connection hooks.
    /// </summary>
    public static IServiceCollection ConfigureInfrastructureServices(this IServiceCollection services, IConfiguration configuration, List<ConnectionSectionModel> connectionSections)
    {
        services.Configure<ConfigModel>(configuration.GetSection("Configuration"));
        // The provider name is a static value on DbConnectionFactory, so it applies to the whole
        // process rather than to one container, and it is null when the key is missing from
        // configuration.
        DbConnectionFactory.ProviderName = configuration["Configuration:DbProvider"];
        // Points the shared ConnectionManager at DbConnectionFactory.Create, so connections opened
        // through Utils use the provider name set just above; this must happen before any
        // connection is requested.
        Utils.ConnectionManager.Create = DbConnectionFactory.Create;
        // TokenHelper, Translate and UnitOfWorkContext read the request; UnitOfWorkContext also
        // asks for the feature manager.
        services.AddHttpContextAccessor();
        services.AddFeatureManagement();
        services.AddScoped<ITalrozaService, TalrozaService>();
        // IGheyasService is served by ValtelixService, which calls the cloud API found at
        // Configuration:ApiAddress.
        services.AddScoped<IGheyasService, ValtelixService>();

        services.AddScoped<ITokenHelper, TokenHelper>();
        services.AddScoped<ITranslate, Translate>();

        // Scoped, so every service resolved within one request shares the same unit-of-work
        // context.
        services.AddScoped<IUnitOfWorkContext, UnitOfWorkContext>();
        services.AddScoped<IWebSessionWriteContext, WebSessionWriteContext>();
        services.AddScoped<ITokenService, TokenService>();

        services.AddScoped<IPosService, PosService>();
        services.AddScoped<ISmsService, SmsService>();
        services.AddScoped<IEmailService, EmailService>();
        services.AddScoped<IReportService, ReportService>();

        services.AddScoped<ITaxKeysanService, KeysanService>();
        services.AddScoped<ITaxTaxaService, TaxaService>();
        services.AddScoped<ITaxDirectService, TaxDirectService>();
        services.AddScoped<ITaxPayersService, TaxPayersService>();
        services.AddScoped<IInsuranceDisketService, InsuranceDisketService>();

        services.AddScoped<IWalletService, WalletService>();
        // The customer club service posts to api/RNS/CCB/Zennenex/... under the cloud API address.
        services.AddScoped<IZennenexClubService, ZennenexClubService>();
        // The trailing slash keeps the last path segment of ApiAddress when relative paths are
        // appended: with ApiAddress "host/api", a request to "RNS/x" goes to "host/api/RNS/x",
        // whereas without the slash "api" would be replaced.
        services.AddHttpClient("Zennenex", client => client.BaseAddress = new Uri(configuration["Configuration:ApiAddress"] + "/"));

        services.AddMapster();
        // IServiceMapper is answered by an adapter over the Mapster services added on the line
        // above.
        services.AddScoped<IServiceMapper, MapsterMapperAdapter>();
        // AutoMapper profiles of this part (InfrastructureMpper), beside those of the Application part.
        services.AddAutoMapper(typeof(InfrastructureServicesRegistration).Assembly);

        services.AddScoped<IScriptCollector, ScriptCollector>();

        services.AddScoped<IPriceCalculatorService, PriceCalculatorService>();
        services.AddScoped<IInvoiceLineCalculationService, InvoiceLineCalculationService>();

        //Add Caching
        services.AddMemoryCache();
        // The cache service is a singleton over the shared IMemoryCache, so cached entries outlive
        // a request, and it must not take scoped services in its constructor.
        services.AddSingleton<ICacheService, InMemoryCacheService>();

        services.AddScoped<IModifierService, Persistence.ApplicationService.ModifierService>();

        services.AddScoped<IBasketManagerModelBuilder, BasketManagerModelBuilder>();
        services.AddScoped<ISimilarityChecker, SimilarityChecker>();

        services.AddScoped<IClubGroupService, ClubGroupService>();

        services.AddScoped<ISurveyInitDataService, SurveyInitDataService>();
        // Four handlers share one contract. Resolving IEnumerable<ISurveyStepHandler> yields them
        // in this registration order, while resolving a single ISurveyStepHandler yields the last
        // one, SurveySaveStepHandler.
        services.AddScoped<ISurveyStepHandler, SurveyStep1Handler>();
        services.AddScoped<ISurveyStepHandler, SurveyStep2Handler>();
        services.AddScoped<ISurveyStepHandler, SurveyStep3Handler>();
        services.AddScoped<ISurveyStepHandler, SurveySaveStepHandler>();
        services.AddScoped<ISurveyStepContext, SurveyStepContext>();
        services.AddScoped<ISurveyResultChartService, SurveyResultChartService>();

        services.AddScoped<IMessageBuilder, MessageBuilder>();

        services.AddScoped<ISessionService, SessionService>();

        services.AddScoped<IConditionEvaluator, DiscountEngineConditionEvaluator>();
        services.AddScoped<IDiscountEngineCore, DiscountEngineCore>();
        services.AddScoped<IDiscountEnginCalculator, DiscountEnginCalculator>();
        services.AddScoped<IDiscountFieldInterpreter, DefaultDiscountFieldInterpreter>();

        services.AddScoped<ISelectedOrdersChartForMergingUseCase, SelectedOrdersChartForMergingUseCase>();
        services.AddScoped<ICartProvider, CartProvider>();
        services.AddScoped<ICartService, CartService>(); ;

        services.AddScoped<IDigitalMenuInteractionService, DigitalMenuInteractionService>();

        //add state token provider
        services.AddSingleton<IClientStateTokenProvider, PlainStateTokenProvider>();
        services.AddScoped<IDocumentValidation, DocumentValidation>();

        return services;
    }
}
