namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;

/// <summary>
/// A phone book entry as read from PhoneBook; Summary comes from column Tozihat.
/// </summary>
public class PhoneBookDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string? Phone { get; set; }
    public string? Mobile { get; set; }
    public string? Summary { get; set; }
}
