namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

/// <summary>
/// Handles closing a shop cash desk; it has no members yet.
/// </summary>
internal sealed class ClosePosCashDeskCommandHandler
{
}
