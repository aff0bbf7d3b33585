/*
 * Adds optional Users, Poses and Wallets lists of CodeNameModel to the inherited sale-model
 * header. Each list stays null until set.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;

public class SaleModelDto : SaleModelHeaderDto
{
    public IEnumerable<CodeNameModel>? Users { get; set; }
    public IEnumerable<CodeNameModel>? Poses { get; set; }
    public IEnumerable<CodeNameModel>? Wallets { get; set; }
}
