/*
 * Property-level marker with no data, declared not inheritable.
 */
namespace RENNOTIA.Valtelix.Application.Attribute;

[AttributeUsage(AttributeTargets.Property, Inherited = false)]
public sealed class IgnoreAttribute : System.Attribute
{
}
