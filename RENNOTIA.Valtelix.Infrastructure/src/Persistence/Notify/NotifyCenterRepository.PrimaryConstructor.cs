/*
 * Builds a parameterised SELECT over Snc_NoticeCenter from optional filters and runs it with
 * Dapper through the shared connection context. A supplied code decides the match on its own.
 * Otherwise, lock serial, notice code and expiry date each narrow the result only when given.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Notify;
using RENNOTIA.Valtelix.Domain.Dtos.Notify;
using System.Text;
using Utils;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Notify;

internal sealed class NotifyCenterRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), INotifyCenterRepository
{
    public async Task<IEnumerable<NoticeCenterDto>> GetAsync(long? code, long? codeNotice, string lockSerial = null, string expireDate = null)
    {
        var sb = new StringBuilder();
        // WHERE 1=1 lets every optional filter below start with AND, whichever combination is
        // appended.
        sb.Append("SELECT * FROM ValtelixPlusExtDbApp..Snc_NoticeCenter WHERE 1=1 ");
        var parameter = new DynamicParameters();


        // When code has a value, lockSerial, codeNotice and expireDate are ignored, even if they
        // are supplied.
        if (code.HasValue)
        {
            sb.Append(" AND Code = @Code ");
            parameter.Add("@Code", code.Value);
        }
        else
        {
            if (string.IsNullOrEmpty(lockSerial).Not())
            {
                sb.Append(" AND LockSerial = @LockSerial ");
                parameter.Add("@LockSerial", lockSerial);
            }

            if (codeNotice.HasValue)
            {
                sb.Append(" AND CodeNotice = @CodeNotice ");
                parameter.Add("@CodeNotice", codeNotice.Value);
            }

            if (!string.IsNullOrEmpty(expireDate))
            {
                // Rows whose ExpireDate is NULL or empty always pass, so entries without an expiry
                // are returned for any date given.
                sb.Append(" AND ((ExpireDate >= @ExpireDate) OR ExpireDate IS NULL OR ExpireDate = '' )");
                parameter.Add("@ExpireDate", expireDate);
            }
        }

        return await _connectionContext.QueryAsync<NoticeCenterDto>(sb.ToString(), parameter);
    }
}
