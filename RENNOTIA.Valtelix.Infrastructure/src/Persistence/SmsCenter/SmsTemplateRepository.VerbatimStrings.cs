/*
 * Runs the create, read, update and delete queries and the lookup queries for SMS templates in
 * GN_SmsDefaults, on top of GenericRepository, which supplies the paging, filter, sort and log
 * helpers. GetSql builds the SELECT shared by single and list reads, and it can target another
 * database and narrow the rows by code or event. Insert allocates the next code within the same
 * command and writes it back to the entity. InsertLogAsync takes the user code from the token
 * helper and the log title from the translator.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.SmsCenter;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.SmsCenter;
using RENNOTIA.Valtelix.Infrastructure.Persistence;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.SmsCenter;
internal sealed class SmsTemplateRepository : GenericRepository, ISmsTemplateRepository
{
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;

    public SmsTemplateRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task InsertAsync(SmsTemplate entity)
    {
        // The new code is MAX(Code)+1, which gives 1 for an empty table. It is computed in the
        // same batch as the INSERT.
        string sql = @"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM GN_SmsDefaults)
INSERT INTO GN_SmsDefaults(
   Code,
   Title,
   Message,
   EventCode)
VALUES(
   @Code,
   @Title,
   @Message,
   @EventCode)";
        var dynamic = new DynamicParameters(entity);
        // Dapper binds @Code as an output parameter and, after the command runs, assigns its value
        // to entity.Code, so callers can read the new code from the entity.
        dynamic.Output(entity, x => x.Code);
        await _connectionContext.ExecuteAsync(sql, dynamic);
    }

    public async Task UpdateAsync(SmsTemplate entity)
    {
        // Title, Message and EventCode are bound by name from entity; the code is written directly
        // into the text.
        string sql = $@"UPDATE GN_SmsDefaults
SET Title = @Title,
   Message = @Message,
   EventCode = @EventCode
WHERE Code = {entity.Code}";
        await _connectionContext.ExecuteAsync(sql, entity);
    }

    public async Task DeleteAsync(long code)
    {
        string sql = $@"DELETE GN_SmsDefaults WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<SmsTemplateDto> GetAsync(long code, string database = null)
    {
        string sql = GetSql(database, code);
        // Yields null when no row has the code, because QueryFirstOrDefaultAsync is used.
        return await _connectionContext.QueryFirstOrDefaultAsync<SmsTemplateDto>(sql, null);
    }

    public async Task<ResultSet<SmsTemplateDto>> GetAllAsync(string filter = null, string sort = null, int? eventCode = null, int pageNo = -1)
    {
        string sql = GetSql(null, null, eventCode);
        return await GetAllAsync<SmsTemplateDto>(sql, filter, pageNo, sort);
    }
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(int? eventCode = null, string? search = null, string? selectedCode = null)
    {
        string? sort = GetSortCombo(selectedCode, "Name");
        string? filter = GetFilterCombo(search);
        string sql = @"SELECT 
   Code,
   Name = Title
FROM GN_SmsDefaults 
WHERE 1=1
" + (eventCode != null ? $"AND EventCode={eventCode}" : "");
        // The OR is not grouped with the eventCode condition, and is added to the search filter
        // too, so a numeric selectedCode is listed even when either filter excludes it.
        // Non-numeric values are ignored.
        if (selectedCode.IsNotEmpty() && long.TryParse(selectedCode, out long selected))
        {
            sql += " OR Code= " + selected;
            filter += " OR Code= @SelectedCode";
        }
        // Page 1 is always requested here, unlike GetAllAsync, whose default pageNo is -1.
        // @SelectedCode binds the OR term appended to the filter.
        return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort, param: new { SelectedCode = selectedCode.ToLong() });
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // The user code falls back to 0 when there is no login info.
        await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0, keyValue, "Code", _translate.GetValue("الگوی متن پیام"), "");
    }

    /// <summary>
    /// A non-empty database becomes a bracketed prefix with any ']' doubled: Sales gives
    /// [Sales]..GN_SmsDefaults. WHERE 1=1 lets each optional AND be appended without checking
    /// whether it comes first.
    /// </summary>
    private string GetSql(string database = null, long? code = null, int? eventCode = null)
    {
        string sql = $@"SELECT 
   Code,
   Title,
   Message,
   EventCode
FROM {(database.IsNotEmpty() ? "[" + database.Replace("]", "]]") + "].." : "")}GN_SmsDefaults
WHERE 1=1
{(code.HasValue?$"AND Code={code}":"")}
{(eventCode.HasValue?$"AND EventCode={eventCode}":"")}";
        return sql;
    }
}
