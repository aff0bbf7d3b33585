namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;

/// <summary>
/// Fields of a phone book entry as the create and update commands send them.
/// </summary>
public class PhoneBookCommandDto
{
    public string Name { get; set; }
    public string? Phone { get; set; }
    public string? Mobile { get; set; }
    public string? Summary { get; set; }
}
