namespace Stubs.WebServices;

public static class TaxServices
{
    public static void Map(WebApplication app)
    {
    }
}
