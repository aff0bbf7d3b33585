using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Dtos;

namespace RENNOTIA.Valtelix.Domain.Entities.Store;

/// <summary>
/// A phone book entry, stored in PhoneBook; Summary is kept in column Tozihat. The code is an
/// identity given by the database.
/// </summary>
[Table("PhoneBook")]
public class PhoneBook
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string? Phone { get; set; }
    public string? Mobile { get; set; }
    public string? Summary { get; set; }

    public PhoneBook()
    {
    }

    public PhoneBook(PhoneBookParamDto phoneBook)
    {
        Code = phoneBook.Code ?? 0;
        Name = phoneBook.Name;
        Phone = phoneBook.Phone;
        Mobile = phoneBook.Mobile;
        Summary = phoneBook.Summary;
    }
}
