namespace RENNOTIA.Valtelix.Domain.Attributes;

/// <summary>
/// Text written to the audit log when a row of the entity is deleted. {Name} placeholders are
/// filled with the values the row had before the delete.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DeleteLogDescriptionAttribute : Attribute
{
    public DeleteLogDescriptionAttribute(string description)
    {
        Description = description;
    }

    public string Description { get; }
}
