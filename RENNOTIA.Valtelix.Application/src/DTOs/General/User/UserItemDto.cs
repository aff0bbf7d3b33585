namespace RENNOTIA.Valtelix.Application.DTOs.General.User;

/// <summary>
/// Holds a user's code as a long, their name and an admin flag.
/// </summary>
public class UserItemDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public bool IsAdmin { get; set; }
}
