namespace RENNOTIA.Valtelix.Domain.Dtos;

/// <summary>
/// What a phone book entry is built from, mapped from the create and update commands. Code is
/// null for a new entry.
/// </summary>
public class PhoneBookParamDto
{
    public long? Code { get; set; }
    public string Name { get; set; }
    public string Phone { get; set; }
    public string Mobile { get; set; }
    public string Summary { get; set; }
}
