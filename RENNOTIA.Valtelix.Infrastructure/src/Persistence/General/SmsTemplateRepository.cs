/*
 * Stores SMS templates (Code, Title, Message) in GN_SmsDefaults and reads them one at a time, as a
 * filtered and paged list, or as code/name pairs for a selection list. All reads share the SELECT
 * built by GetSql. The list methods hand that SQL, together with filter, sort and page values, to
 * the GetAllAsync inherited from GenericRepository.
 */
using Dapper;
using System.Linq.Expressions;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.General.SmsTemplate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class SmsTemplateRepository : GenericRepository, ISmsTemplateRepository
{
    public SmsTemplateRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task InsertAsync(SmsTemplate entity)
    {
        // Code is one above the current maximum (1 on an empty table) and is returned into
        // entity.Code through the output parameter.
        string sql = @"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM GN_SmsDefaults)
INSERT INTO GN_SmsDefaults
           (Code
           ,Title
           ,Message)
     VALUES
           (@Code
           ,@Title
           ,@Message)";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(SmsTemplate entity)
    {
        // The row is picked by entity.Code written into the SQL text; Title and Message are bound
        // from the entity.
        string sql = $@"UPDATE GN_SmsDefaults
   SET Title = @Title
      ,Message = @Message
 WHERE Code = {entity.Code}";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        string sql = $@"DELETE GN_SmsDefaults WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql, null);
    }

    public async Task<SmsTemplateDto?> GetAsync(long code, string? database = null)
    {
        // The WHERE clause is appended to the shared SELECT, so a given database name reads the
        // template from that database; no matching row yields null.
        string sql = $@"{GetSql(database)}
WHERE Code = {code} ";

        return await _connectionContext.QueryFirstOrDefaultAsync<SmsTemplateDto>(sql, null);
    }

    public async Task<ResultSet<SmsTemplateDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Uses the shared SELECT without a database prefix.
        string sql = GetSql();

        return await GetAllAsync<SmsTemplateDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        string sort = GetSortCombo(selectedCode, "Name", "Code");
        string filter = GetFilterCombo(search, "Code", "Name");

        // Title is aliased as Name so rows map onto CodeNameModel and match the "Name" column
        // given to the sort and filter helpers; page 1 is always requested.
        string sql = @"SELECT Code
      ,Name = Title
  FROM GN_SmsDefaults 
 WHERE 1=1";

        // The OR clause is appended to the search filter; ToLong turns the selected code into a
        // number before it is concatenated, so the selected row is included even when outside the
        // search filter.
        if (selectedCode.IsNotEmpty())
        {
            filter += " OR Code= " + selectedCode.ToLong();
        }

        return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
    }

    private string GetSql(string? database = null)
    {
        // A non-empty database name becomes a "name.." prefix, so "Archive" reads
        // Archive..GN_SmsDefaults under the default schema.
        return $@"SELECT Code
      ,Title
      ,Message 
  FROM {(database.IsNotEmpty() ? database + ".." : "")}GN_SmsDefaults";
    }
}
