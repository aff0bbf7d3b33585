using RENNOTIA.Valtelix.Application.DesignPattern.ZennenexClub;
using System.Reflection;
using AutoMapper;
using FluentValidation;
using Mapster;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.Behaviors;

namespace RENNOTIA.Valtelix.Application;

/// <summary>
/// Joins the Application part to the program: the MediatR handlers of this assembly, its
/// FluentValidation validators (run before each handler by ValidationBehavior) and the mapping
/// configurations of src/Mappers (AutoMapper profiles and Mapster IRegister classes).
/// </summary>
public static class ApplicationServicesRegistration
{
    public static IServiceCollection ConfigureApplicationServices(this IServiceCollection services)
    {
        var assembly = Assembly.GetExecutingAssembly();

        services.AddMediatR(cfg =>
        {
            cfg.RegisterServicesFromAssembly(assembly);
            cfg.AddOpenBehavior(typeof(ValidationBehavior<,>));
        });

        services.AddValidatorsFromAssembly(assembly, ServiceLifetime.Scoped, includeInternalTypes: true);

        // A profile is built with the services its longest usable constructor asks for
        // (MappingProfile registers its maps only in the constructor that takes ITokenHelper).
        services.AddAutoMapper((provider, cfg) =>
        {
            using var scope = provider.CreateScope();
            foreach (var profileType in assembly.GetTypes().Where(t => typeof(Profile).IsAssignableFrom(t) && !t.IsAbstract))
                cfg.AddProfile((Profile)ActivatorUtilities.CreateInstance(scope.ServiceProvider, profileType));
        }, Array.Empty<Assembly>());

        // Mapster maps are read from the global settings (Adapt), so they are registered there.
        TypeAdapterConfig.GlobalSettings.Scan(assembly);

        // The customer club's sync steps, used by the club API and the invoice sender job.
        services.AddScoped<ZennenexClubFacade>();

        return services;
    }
}
