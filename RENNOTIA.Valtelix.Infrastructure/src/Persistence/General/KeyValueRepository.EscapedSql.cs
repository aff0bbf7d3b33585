/*
 * Reads and writes settings in the KeyValue table, where each entry has a key, a value and a
 * Tozihat column that the queries treat as its section or description. GetAsync and
 * GetBySectionAsync select from the table directly with bound parameters. GetValueAsync and
 * SetKeyValueAsync instead go through Fn_Gn_GetKeyValue and Sp_KeyValue, optionally in another
 * database the caller names. GetProductServicesSettingAsync calls GetValueAsync repeatedly to
 * gather eight account codes stored under the LinkHesab key.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.Base;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class KeyValueRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IKeyValueRepository
    {
        /// <summary>
        /// Matches on the stored value, not the key. It returns the first matching row, or the
        /// default when none matches.
        /// </summary>
        public async Task<KeyValueDto> GetAsync(string value)
        {
            string sql = "SELECT [Key] = Key_\r\n      ,Value = Value_\r\n      ,Description = Tozihat\r\n FROM KeyValue\r\nWHERE Value_ = @Value";
            return await _connectionContext.QueryFirstOrDefaultAsync<KeyValueDto>(sql, new
            {
                Value = value
            });
        }

        /// <summary>
        /// The Key_ condition is added only for a non-empty key. Key is bound either way, and
        /// unused when the condition is absent.
        /// </summary>
        public async Task<IEnumerable<KeyValueDto>> GetBySectionAsync(string section, string key = null)
        {
            string whereKey = "";
            if (!string.IsNullOrEmpty(key))
            {
                whereKey = " AND Key_=@Key ";
            }
            string sql = "SELECT [Key] = Key_\r\n      ,Value = Value_\r\n      ,Description = Tozihat\r\n FROM KeyValue\r\nWHERE Tozihat = @Section " + whereKey;
            return await _connectionContext.QueryAsync<KeyValueDto>(sql, new
            {
                Section = section,
                Key = key
            });
        }

        /// <summary>
        /// A non-empty databaseName is bracket-quoted and followed by a single dot, so the call
        /// becomes database.dbo.Fn_Gn_GetKeyValue. Otherwise the current database's function is
        /// used.
        /// </summary>
        public async Task<string> GetValueAsync(string key, string description = "Public", string databaseName = "")
        {
            string sql = $"SELECT C = {(databaseName.IsNotEmpty() ? QuoteIdentifier(databaseName) + "." : "")}dbo.Fn_Gn_GetKeyValue(@Key,@Description)";
            return await _connectionContext.ExecuteScalarAsync<string>(sql, new
            {
                Key = key,
                Description = description
            });
        }

        /// <summary>
        /// Unlike GetValueAsync, the database prefix here ends in '..', so the procedure resolves
        /// through that database's default schema.
        /// </summary>
        public async Task SetKeyValueAsync(string key, string value, string section = "Public", string databaseName = "")
        {
            string sql = $" EXEC {(databaseName.IsNotEmpty() ? QuoteIdentifier(databaseName) + ".." : "")}Sp_KeyValue @Key,@Value,@Section";
            await _connectionContext.ExecuteAsync(sql, new
            {
                Key = key,
                Value = value,
                Section = section
            });
        }

        /// <summary>
        /// Runs eight sequential lookups of LinkHesab under different sections and converts each
        /// text with ToLong, using -1 as the fallback argument. Any value not above zero becomes
        /// null in the DTO. Example: a stored "0" yields null, while "1205" stays 1205.
        /// </summary>
        public async Task<ServicesDefaultAccountKeyValueDto> GetProductServicesSettingAsync()
        {
            var psac = await GetValueAsync("LinkHesab", "MoainService", "");
            var saleSubsidiaryAccountCode = psac.ToLong(-1);

            psac = await GetValueAsync("LinkHesab", "TafsilService", "");
            var saleDetailAccountCode = psac.ToLong(-1);

            psac = await GetValueAsync("LinkHesab", "CostCenterService", "");
            var saleCostCenterAccountCode = psac.ToLong(-1);

            psac = await GetValueAsync("LinkHesab", "ProjectService", "");
            var saleProjectAccountCode = psac.ToLong(-1);

            psac = await GetValueAsync("LinkHesab", "PurchaseMoainService", "");
            var purchaseSubsidiaryAccountCode = psac.ToLong(-1);

            psac = await GetValueAsync("LinkHesab", "PurchaseTafsilService", "");
            var purchaseDetailAccountCode = psac.ToLong(-1);

            psac = await GetValueAsync("LinkHesab", "PurchaseCostCenterService", "");
            var purchaseCostCenterAccountCode = psac.ToLong(-1);

            psac = await GetValueAsync("LinkHesab", "PurchaseProjectService", "");
            var pachuseProjectAccountCode = psac.ToLong(-1);

            return new ServicesDefaultAccountKeyValueDto
            {
                SaleSubsidiaryAccountCode = saleSubsidiaryAccountCode > 0 ? saleSubsidiaryAccountCode : null,
                SaleDetailAccountCode = saleDetailAccountCode > 0 ? saleDetailAccountCode : null,
                SaleCostCenterAccountCode = saleCostCenterAccountCode > 0 ? saleCostCenterAccountCode : null,
                SaleProjectAccountCode = saleProjectAccountCode > 0 ? saleProjectAccountCode : null,
                PurchaseSubsidiaryAccountCode = purchaseSubsidiaryAccountCode > 0 ? purchaseSubsidiaryAccountCode : null,
                PurchaseDetailAccountCode = purchaseDetailAccountCode > 0 ? purchaseDetailAccountCode : null,
                PurchaseCostCenterAccountCode = purchaseCostCenterAccountCode > 0 ? purchaseCostCenterAccountCode : null,
                PurchaseProjectAccountCode = pachuseProjectAccountCode > 0 ? pachuseProjectAccountCode : null,
            };
        }

        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
