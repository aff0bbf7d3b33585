/*
 * Declares PosSettlementRepository as an internal sealed class that has no members.
 */
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class PosSettlementRepository
{
}
