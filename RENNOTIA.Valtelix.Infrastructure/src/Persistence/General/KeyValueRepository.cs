/*
 * Reads and writes settings in the KeyValue table, mapping Key_, Value_ and Tozihat to Key, Value
 * and Description. Tozihat also serves as the section that GetBySectionAsync filters on.
 * Single-value reads and writes go through the database function Fn_Gn_GetKeyValue and the
 * procedure Sp_KeyValue. Both can target another database named by the caller.
 * GetProductServicesSettingAsync calls GetValueAsync eight times under the key LinkHesab, with a
 * different section each time, and turns each value into a nullable account code.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.Base;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using Dapper;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class KeyValueRepository(IConnectionContext connectionContext) 
    : GenericRepository(connectionContext), IKeyValueRepository
{
    public async Task<KeyValueDto?> GetAsync(string value)
    {
        string sql = """
             SELECT [Key] = Key_
                  ,Value = Value_
                  ,Description = Tozihat
             FROM KeyValue
            WHERE Value_ = @Value
            """;

        // There is no ORDER BY, so when several rows share the value, whichever row the server
        // returns first is used. The method returns null when no row matches.
        return await _connectionContext.QueryFirstOrDefaultAsync<KeyValueDto?>(sql, new { Value = value });
    }

    public async Task<IEnumerable<KeyValueDto>> GetBySectionAsync(string section, string? key = null)
    {
        // The Key_ condition is added only for a non-empty key. @Key is still passed below but
        // goes unused when the condition is absent.
        string keyFilter = "";
       
        if (!string.IsNullOrEmpty(key))
        {
            keyFilter = " AND Key_=@Key ";
        }

        string sql = """
             SELECT [Key] = Key_
                  ,Value = Value_
                  ,Description = Tozihat
             FROM KeyValue
            WHERE Tozihat = @Section 
            """ + keyFilter;

        return await _connectionContext.QueryAsync<KeyValueDto>(sql, new { Section = section, Key = key });
    }

    public async Task<string?> GetValueAsync(string key, string description = "Public", string databaseName = "")
    {
        // A non-empty databaseName gives [name].dbo.Fn_Gn_GetKeyValue, and an empty one calls the
        // function in the current database. The section argument is named description here and
        // defaults to "Public".
        string sql = $"SELECT C = {(databaseName.IsNotEmpty() ? QuoteIdentifier(databaseName) + "." : "")}dbo.Fn_Gn_GetKeyValue(@Key,@Description)";

        return await _connectionContext.ExecuteScalarAsync<string?>(sql, new { Key = key, Description = description });
    }

    public async Task SetKeyValueAsync(string key, string value, string section = "Public", string databaseName = "")
    {
        // A non-empty databaseName gives [name]..Sp_KeyValue, which runs the procedure under that
        // database's default schema.
        string sp = $""" EXEC {(databaseName.IsNotEmpty() ? QuoteIdentifier(databaseName) + ".." : "")}Sp_KeyValue @Key,@Value,@Section""";
        await _connectionContext.ExecuteAsync(sp, new { Key = key, Value = value, Section = section });
    }

    /// <summary>
    /// Doubles any closing bracket so the database name cannot end the bracketed identifier early.
    /// </summary>
    private static string QuoteIdentifier(string name)
    {
        return $"[{name.Replace("]", "]]")}]";
    }

    public async Task<ServicesDefaultAccountKeyValueDto?> GetProductServicesSettingAsync()
    {
        // Each lookup uses the key LinkHesab with a different section, and ToLong converts the
        // returned text to a number.
        string? saleSubsidiaryAccountValue = await GetValueAsync("LinkHesab", "MoainService");//LinkHesab
        long saleSubsidiaryAccountCode = saleSubsidiaryAccountValue.ToLong();

        var saleDetailAccountValue = await GetValueAsync("LinkHesab", "TafsilService");//LinkHesab
        long saleDetailAccountCode = saleDetailAccountValue.ToLong();

        var saleCostCenterAccountValue = await GetValueAsync("LinkHesab", "CostCenterService");//LinkHesab
        long saleCostCenterAccountCode = saleCostCenterAccountValue.ToLong();

        var saleProjectAccountValue = await GetValueAsync("LinkHesab", "ProjectService");//LinkHesab
        long saleProjectAccountCode = saleProjectAccountValue.ToLong();

        var purchaseSubsidiaryAccountValue = await GetValueAsync("LinkHesab", "PurchaseMoainService");//LinkHesab
        long purchaseSubsidiaryAccountCode = purchaseSubsidiaryAccountValue.ToLong();

        var purchaseDetailAccountValue = await GetValueAsync("LinkHesab", "PurchaseTafsilService");//LinkHesab
        long purchaseDetailAccountCode = purchaseDetailAccountValue.ToLong();

        var purchaseCostCenterAccountValue = await GetValueAsync("LinkHesab", "PurchaseCostCenterService");//LinkHesab
        long purchaseCostCenterAccountCode = purchaseCostCenterAccountValue.ToLong();

        var purchaseProjectAccountValue = await GetValueAsync("LinkHesab", "PurchaseProjectService");//LinkHesab
        long purchaseProjectAccountCode = purchaseProjectAccountValue.ToLong();

        ServicesDefaultAccountKeyValueDto defaultAccountInfo = new ServicesDefaultAccountKeyValueDto();
        // Only codes above zero are kept, so 0 or a negative result becomes null. For example, a
        // stored "1203" gives 1203 and a stored "0" gives null.
        defaultAccountInfo.SaleSubsidiaryAccountCode = saleSubsidiaryAccountCode > 0 ? saleSubsidiaryAccountCode : null;
        defaultAccountInfo.SaleDetailAccountCode = saleDetailAccountCode > 0 ? saleDetailAccountCode : null;
        defaultAccountInfo.SaleCostCenterAccountCode = saleCostCenterAccountCode > 0 ? saleCostCenterAccountCode : null;
        defaultAccountInfo.SaleProjectAccountCode = saleProjectAccountCode > 0 ? saleProjectAccountCode : null;
        defaultAccountInfo.PurchaseSubsidiaryAccountCode = purchaseSubsidiaryAccountCode > 0 ? purchaseSubsidiaryAccountCode : null;
        defaultAccountInfo.PurchaseDetailAccountCode = purchaseDetailAccountCode > 0 ? purchaseDetailAccountCode : null;
        defaultAccountInfo.PurchaseCostCenterAccountCode = purchaseCostCenterAccountCode > 0 ? purchaseCostCenterAccountCode : null;
        defaultAccountInfo.PurchaseProjectAccountCode = purchaseProjectAccountCode > 0 ? purchaseProjectAccountCode : null;
        return defaultAccountInfo;
    }
}
