/*
 * Groups two result sets, personnel rows and receipt detail rows, into one response.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TaxDisk;

public sealed class TaxDiskDto
{
    public Responses.ResultSet<Personnel.PersonnelTaxDiskDto> Personnels { get; set; }

    public Responses.ResultSet<TaxReceiptDetailDto> ReceiptDetails { get; set; }
}
