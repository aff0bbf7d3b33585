/*
 * Class-level marker carrying cache group keys; the constructor copies the params array into a new
 * list, so later array edits don't reach it.
 */
namespace RENNOTIA.Valtelix.Application.Attribute;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class CacheInvalidateAttribute : System.Attribute
{
    public CacheInvalidateAttribute(params string[] cacheGroupKeys)
    {
        GroupKeys = [.. cacheGroupKeys];
    }

    public List<string> GroupKeys { get; }
}
