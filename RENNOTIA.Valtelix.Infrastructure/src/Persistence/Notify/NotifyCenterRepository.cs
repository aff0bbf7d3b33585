/*
 * Reads notice-center rows through Dapper, building a SELECT whose WHERE clause gains one AND
 * condition for each filter supplied and binding every value as a parameter. The constant "WHERE
 * 1=1" lets each optional condition start with AND, whichever of them are added.
 */
using System.Text;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Notify;
using RENNOTIA.Valtelix.Domain.Dtos.Notify;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Notify;    
    
internal sealed class NotifyCenterRepository:GenericRepository,INotifyCenterRepository
{
    public NotifyCenterRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task<IEnumerable<NoticeCenterDto>> GetAsync(long? code, long? codeNotice,
                                                             string? lockSerial = null, string? expireDate = null)
    {
        var sqlBuilder = new StringBuilder();
        sqlBuilder.Append("SELECT * FROM ValtelixPlusExtDbApp..Snc_NoticeCenter WHERE 1=1 ");

        var parameters = new DynamicParameters();

        // A code takes precedence: when it has a value, the lock serial, notice code and expire
        // date arguments are ignored entirely.
        if (code.HasValue)
        {
            sqlBuilder.Append(" AND Code = @Code ");
            parameters.Add("@Code", code.Value);
        }
        else
        {
            if (string.IsNullOrEmpty(lockSerial).Not())
            {
                sqlBuilder.Append(" AND LockSerial = @LockSerial ");
                parameters.Add("@LockSerial", lockSerial);
            }

            if (codeNotice.HasValue)
            {
                sqlBuilder.Append(" AND CodeNotice = @CodeNotice ");
                parameters.Add("@CodeNotice", codeNotice.Value);
            }

            if (!string.IsNullOrEmpty(expireDate))
            {
                // Rows with no expiry, meaning NULL or an empty string, always match; otherwise
                // ExpireDate is compared with the supplied value.
                sqlBuilder.Append(" AND ((ExpireDate >= @ExpireDate) OR ExpireDate IS NULL OR ExpireDate = '' )");
                parameters.Add("@ExpireDate", expireDate);
            }
        }

        // With no filter supplied, the query returns every row of the table.
        return await _connectionContext.QueryAsync<NoticeCenterDto>(sqlBuilder.ToString(), parameters);
    }
}
