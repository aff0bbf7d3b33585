/*
 * Stores SMS message templates in GN_SmsDefaults, keyed by a numeric Code, and writes general log
 * entries for them. Insert, update and delete each send one statement through the shared
 * connection context. The reads build their SELECT text and pass it either to a single-row query
 * or to the base class's paging helper.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.SmsCenter;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.SmsCenter;
using System.Data;
using Utils;



namespace RENNOTIA.Valtelix.Infrastructure.Persistence.SmsCenter
{
    internal sealed class SmsTemplateRepository : GenericRepository, ISmsTemplateRepository
    {

        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;

        public SmsTemplateRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task InsertAsync(SmsTemplate entity)
        {

            // Code is computed in SQL as MAX(Code)+1, so an empty table yields 1 and a highest
            // code of 7 yields 8. Output binds Code as an output parameter, so the new value is
            // written back to entity.Code after the await.
            string sql = $"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM GN_SmsDefaults)\r\nINSERT INTO GN_SmsDefaults(\r\n   Code,\r\n   Title,\r\n   Message,\r\n   EventCode)\r\nVALUES(\r\n   @Code,\r\n   @Title,\r\n   @Message,\r\n   @EventCode)";
            await _connectionContext.ExecuteAsync(sql
                 , new DynamicParameters(entity).Output(entity, a => a.Code));
        }

        public async Task UpdateAsync(SmsTemplate entity)
        {

            // Only Code is placed into the text, while Title, Message and EventCode are bound from
            // the entity's properties.
            string sql = $"UPDATE GN_SmsDefaults\r\nSET Title = @Title,\r\n   Message = @Message,\r\n   EventCode = @EventCode\r\nWHERE Code = {entity.Code}";
            await _connectionContext.ExecuteAsync(sql
                , new DynamicParameters(entity));
        }

        public async Task DeleteAsync(long code)
        {

            string sql = $"DELETE GN_SmsDefaults WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<SmsTemplateDto> GetAsync(long code, string database = null)
        {
            string sql = GetSql(database, code);
            return await _connectionContext.QueryFirstOrDefaultAsync<SmsTemplateDto>(sql);
        }

        public async Task<ResultSet<SmsTemplateDto>> GetAllAsync(string filter = null, string sort = null, int? eventCode = null, int pageNo = -1)
        {
            // The named argument leaves database and code null, so only the optional EventCode
            // condition is added before the base helper applies filter, sort and page.
            string sql = GetSql(eventCode: eventCode);
            return await GetAllAsync<SmsTemplateDto>(sql, filter, pageNo, sort);
        }

        public async Task<ResultSet<CodeNameModel>> GetItemsAsync(int? eventCode = null, string search = null, string selectedCode = null)
        {
            string sort = GetSortCombo(selectedCode);
            string filter = GetFilterCombo(search);
            string strsql = $"SELECT \r\n   Code,\r\n   Name = Title\r\nFROM GN_SmsDefaults \r\nWHERE 1=1\r\n" +
                $"{(eventCode.HasValue ? $"AND EventCode={eventCode}" : "")}";
            // The OR is not grouped with the EventCode condition and is also added to the search
            // filter, so a numeric selectedCode is listed even when either would exclude it. A
            // non-numeric value adds nothing.
            if (selectedCode.IsNotEmpty() && long.TryParse(selectedCode, out long selected))
            {
                strsql += " OR Code= " + selected;
                filter += " OR Code= @SelectedCode";
            }
            // Always requests page 1, with SelectedCode bound for the OR added to the filter.
            return await GetAllAsync<CodeNameModel>(strsql, filter, 1, sort, param: new { SelectedCode = selectedCode.ToLong() });
        }


        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // Without login info, the logged user code is 0.
            await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0
                      , keyValue, nameof(SmsTemplate.Code), _translate.GetValue("الگوی متن پیام"), "");
        }

        /// <summary>
        /// WHERE 1=1 lets each optional condition start with AND. An absent code or event code
        /// leaves an empty line, and with neither every row is returned.
        /// </summary>
        string GetSql(string database = null, long? code = null, int? eventCode = null)
        {
            return $"SELECT \r\n" +
                $"   Code,\r\n" +
                $"   Title,\r\n" +
                $"   Message,\r\n" +
                $"   EventCode\r\n" +
                $"FROM {(database.IsNotEmpty() ? QuoteIdentifier(database) + ".." : "")}GN_SmsDefaults\r\n" +
                $"WHERE 1=1\r\n" +
                $"{(code.HasValue ? $"AND Code={code}" : "")}\r\n" +
                $"{(eventCode.HasValue ? $"AND EventCode={eventCode}" : "")}";
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket inside it, so a]b
        /// becomes [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
