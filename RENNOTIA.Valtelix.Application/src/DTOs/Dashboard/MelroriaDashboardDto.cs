using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.DTOs.Dashboard;

/// <summary>
/// The shop-mode (Melroria) dashboard: the sale rows of the dashboard repository.
/// </summary>
public class MelroriaDashboardDto
{
    public ResultSet<SaleInfoDto> SaleInfo { get; set; }
}
