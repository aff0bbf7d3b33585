namespace RENNOTIA.Valtelix.Application.DTOs.Dashboard;

/// <summary>
/// Has no members yet, so it serialises as an empty object.
/// </summary>
public class MelroriaDashboardDto
{
}
