/*
 * Organizational position input with an int code and a name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.OrganizationalPosition.Params;

public class OrganizationalPositionParamDto
{
    public int Code { get; set; }

    public string Name { get; set; }
}
