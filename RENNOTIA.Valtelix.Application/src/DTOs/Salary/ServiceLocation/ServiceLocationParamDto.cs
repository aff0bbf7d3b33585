/*
 * Holds input for a service location; every field except Name is nullable, so each one may be left
 * unset.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;

public class ServiceLocationParamDto
{
    public string Name { get; set; }

    public long? DetailAccountCode { get; set; }

    public long? TaxDetailAccountCode { get; set; }

    public int? CityCode { get; set; }

    public decimal? Exemption { get; set; }

    public byte? State { get; set; }
}
