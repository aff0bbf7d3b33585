// Stand-in, not the program's own code: the tax services the program's clients in 001 call (the relay, the
// tax office behind the console client, and the Keysan and Taxa providers) can't be reached here. Each is
// played in its own file (TaxRelay.cs, TaxDirectOffice.cs, TaxKeysan.cs, TaxTaxa.cs) on one store of the
// invoices sent, the office's (TaxOffice.cs), made anew for each stand-in started.
namespace Stubs.WebServices;

public static class TaxServices
{
    public static void Map(WebApplication app)
    {
        var office = new TaxOffice();
        TaxRelay.Map(app, office);
        TaxDirectOffice.Map(app, office);
        TaxKeysan.Map(app, office);
        TaxTaxa.Map(app, office);
    }
}
