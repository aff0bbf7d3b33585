namespace RENNOTIA.Valtelix.Application.DTOs.Base;

/// <summary>
/// One row of the KeyValue settings table: a key (Key_), its value (Value_) and the section it
/// belongs to, kept in the Description (Tozihat) column.
/// </summary>
public class KeyValueDto
{
    public string Key { get; set; }
    public string Value { get; set; }
    public string Description { get; set; }
}
