/*
 * Class-level marker giving a cache lifetime in seconds, 3600 (one hour) when no value is passed.
 */
namespace RENNOTIA.Valtelix.Application.Attribute;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class CachedAttribute : System.Attribute
{
    public CachedAttribute(int ttlSeconds = 3600)
    {
        TtlSeconds = ttlSeconds;
    }

    public int TtlSeconds { get; }
}
