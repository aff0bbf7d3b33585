namespace RENNOTIA.Valtelix.Domain.Attributes;

/// <summary>
/// Text written to the audit log when a row of the entity is created. {Name} placeholders are
/// filled with the values of the entity's properties of that name.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class InsertLogDescriptionAttribute : Attribute
{
    public InsertLogDescriptionAttribute(string description)
    {
        Description = description;
    }

    public string Description { get; }
}
