/*
 * Inserts one POS transaction log row into Gn_PosLog through the connection context held by
 * GenericRepository.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class PosLogRepository : GenericRepository, IPosLogRepository
{
    public PosLogRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }
    public async Task InsertAsync(PosLog entity)
    {
        // Code is the current maximum plus one, so an empty table starts at 1. TransferDateTime is
        // built in SQL from the server's GETDATE rather than from the entity. Approve is written
        // into the SQL text as 'OK' or 'No'.
        var sql = $"""
                            INSERT INTO Gn_PosLog(
                               Code,
                               TransferDateTime,
                               Approve,
                               PAN,
                               TransAmount,
                               TransRefNum,
                               TerminalId,
                               ErrorDescription,
                               CodePos)
                            VALUES (
                               (SELECT ISNULL(MAX(Code),0)+1 From Gn_PosLog),
                               dbo.GN_FN_FarsiDate(GETDATE())+' '+dbo.GetTimeOf(GETDATE()),
                               '{(entity.Approve ? "OK" : "No")}',
                               @CardMaskNumber,
                               @Amount,
                               @TraceNumber,
                               @TerminalId,
                               @Message,
                               @PosCode)
                            """;
        // DynamicParameters(entity) exposes the entity's properties as parameters, so each @ name
        // in the SQL must match a PosLog property name.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }
}
