namespace RENNOTIA.Valtelix.Application.DTOs.General.Role;

/// <summary>
/// Pairs a form name with an item name.
/// </summary>
public class RoleLimitDto
{
    public string FormName { get; set; }
    public string ItemName { get; set; }
}
