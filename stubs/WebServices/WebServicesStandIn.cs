// Stand-in, not the program's own code: the outside web services that the program's clients in 001 call
// (the loyalty club, the tax offices and providers, the PC-POS card terminal, the maker's cloud) can't be
// reached here. This small web program plays them on this machine, one file a service; it keeps what the
// program sends it, in memory, and answers from that. Start it with
//   dotnet run --project stubs/WebServices -- --urls http://127.0.0.1:5090
// (the address RENNOTIA.Valtelix.UI/appsettings.json points the program at).
namespace Stubs.WebServices;

public static class WebServicesStandIn
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>The stand-in with all its services mapped; the tests start it on a free port.</summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        // Names are written as declared, as the program's callers read them (the tax console's reader and the club's Message.errorMessage reader are case-sensitive).
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();
        ClubService.Map(app);
        TaxServices.Map(app);
        PcPosService.Map(app);
        CloudService.Map(app);
        return app;
    }
}
