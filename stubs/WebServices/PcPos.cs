namespace Stubs.WebServices;

public static class PcPosService
{
    public static void Map(WebApplication app)
    {
    }
}
