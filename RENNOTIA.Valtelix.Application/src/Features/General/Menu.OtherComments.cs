/*
 * Declares an empty internal Menu class in the general features namespace.
 */
namespace RENNOTIA.Valtelix.Application.Features.General
{
    class Menu
    {
    }
}
