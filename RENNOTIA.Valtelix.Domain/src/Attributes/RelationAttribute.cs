namespace RENNOTIA.Valtelix.Domain.Attributes;

/// <summary>
/// Marks an entity property whose value comes from another table. When the audit log reads the
/// row as it was before a change, the property is filled from TableName.PropertyName, joined on
/// TableName.Key = ForeignKey of the entity's own table.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class RelationAttribute : Attribute
{
    public string TableName { get; set; }
    public string Key { get; set; }
    public string ForeignKey { get; set; }
    public string PropertyName { get; set; }
}
