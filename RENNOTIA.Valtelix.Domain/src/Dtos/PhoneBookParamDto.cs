namespace RENNOTIA.Valtelix.Domain.Dtos;

/// <summary>
/// Values of a phone book entry as the create and update commands hand them to the PhoneBook
/// entity. A null Code marks a new entry.
/// </summary>
public class PhoneBookParamDto
{
    public long? Code { get; set; }
    public string Name { get; set; } = null!;
    public string? Phone { get; set; }
    public string? Mobile { get; set; }
    public string? Summary { get; set; }
}
