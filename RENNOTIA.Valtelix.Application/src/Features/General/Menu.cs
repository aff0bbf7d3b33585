/*
 * Declares an empty internal class that has no members and no behavior.
 */
namespace RENNOTIA.Valtelix.Application.Features.General
{
    internal class Menu
    {
    }
}
