/*
 * Treaty row as read back, with its insurance detail account expanded into id, code and name, plus
 * the group's code and name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;

public sealed class TreatyRowDto
{
    public long Code { get; set; }

    public string Name { get; set; }

    public long InsuranceDetailAccountCode { get; set; }

    public string InsuranceDetailAccountName { get; set; }

    public long InsuranceDetailAccountId { get; set; }

    public long InsuranceDetailAccountGroupCode { get; set; }

    public string InsuranceDetailAccountGroupName { get; set; }
}
