/*
 * One sale row: code, name, summary, an integer SaleState and a long Mablagh.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Dashboard
{
    public class SaleInfoDto
    {
    public long Code { get; set; }

    public string Name { get; set; }

    public string Summary { get; set; }

    public int SaleState { get; set; }

    public long Mablagh { get; set; }
}
}
