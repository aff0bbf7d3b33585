/*
 * Internal class with no members, visible only inside this assembly.
 */
namespace RENNOTIA.Valtelix.Application.Enums
{
    internal class EventCode
    {
    }
}
