namespace Stubs.WebServices;

public static class CloudService
{
    public static void Map(WebApplication app)
    {
    }
}
