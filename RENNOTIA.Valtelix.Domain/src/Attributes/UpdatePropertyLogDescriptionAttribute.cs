namespace RENNOTIA.Valtelix.Domain.Attributes;

/// <summary>
/// Text written to the audit log when this property of the entity changes, in place of the
/// generic "value changed from ... to ..." line. {Name} placeholders are filled with the entity's
/// new property values, and {OldValue} with the property's value before the change.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class UpdatePropertyLogDescriptionAttribute : Attribute
{
    public UpdatePropertyLogDescriptionAttribute(string description)
    {
        Description = description;
    }

    public string Description { get; }
}
