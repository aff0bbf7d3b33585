namespace RENNOTIA.Valtelix.Application.DTOs.General.Role;

/// <summary>
/// Holds a role's code, name, summary and active flag.
/// </summary>
public class RoleHeaderDto
{
    public long Code { get; set; }

    public string Name { get; set; }

    public string Summary { get; set; }

    public bool IsActive { get; set; }
}
