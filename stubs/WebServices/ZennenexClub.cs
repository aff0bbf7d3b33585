namespace Stubs.WebServices;

public static class ClubService
{
    public static void Map(WebApplication app)
    {
    }
}
