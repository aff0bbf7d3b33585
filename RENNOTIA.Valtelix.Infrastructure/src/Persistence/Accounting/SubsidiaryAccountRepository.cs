using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.SubsidiaryAccountAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

/// <summary>
/// Subsidiary accounts are the Tblmoain rows under a ledger account (CodeKol); the detail account
/// groups they may be posted with are linked in TblMoainShenavar (CodeMoain, CodeShenavar), and a
/// group's level (detail 21, cost center 20, project 22) is read through VTblMoain.Ko_State.
/// Turnovers are summed over V_Hs_Artikl, like the ledger and group turnovers.
/// </summary>
internal sealed class SubsidiaryAccountRepository : GenericRepository, ISubsidiaryAccountRepository
{
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public SubsidiaryAccountRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) :
        base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    #region Commands

    /// <summary>
    /// The account row first, then one link row per detail account group.
    /// </summary>
    public async Task InsertAsync(SubsidiaryAccount entity)
    {
        const string sql = @"INSERT INTO Tblmoain (
   Code,
   CodeKol,
   Name,
   LatinName,
   StateMandehHesab,
   DeActiveSalMali,
   IsActive)
VALUES (
   @Code,
   @LedgerCode,
   @Name,
   @LatinName,
   @AccountNature,
   @InactivateYear,
   @IsActive)";

        await _connectionContext.ExecuteAsync(sql, new
        {
            entity.Code,
            entity.LedgerCode,
            entity.Name,
            entity.LatinName,
            entity.AccountNature,
            entity.InactivateYear,
            entity.IsActive
        });

        await InsertDetailAccountGroupsAsync(entity);
    }

    /// <summary>
    /// The ledger account is not changed; the group links are replaced by the entity's.
    /// </summary>
    public async Task UpdateAsync(SubsidiaryAccount entity)
    {
        const string sql = @"UPDATE Tblmoain 
SET Name = @Name,
   LatinName = @LatinName,
   StateMandehHesab = @AccountNature,
   DeActiveSalMali = @InactivateYear,
   IsActive = @IsActive
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new
        {
            entity.Code,
            entity.Name,
            entity.LatinName,
            entity.AccountNature,
            entity.InactivateYear,
            entity.IsActive
        });

        await _connectionContext.ExecuteAsync("DELETE TblMoainShenavar WHERE CodeMoain = @Code", new { entity.Code });
        await InsertDetailAccountGroupsAsync(entity);
    }

    /// <summary>
    /// The group links go first, so none is left pointing at a deleted account.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        await _connectionContext.ExecuteAsync("DELETE TblMoainShenavar WHERE CodeMoain = @Code", new { Code = code });
        await _connectionContext.ExecuteAsync("DELETE Tblmoain WHERE Code = @Code", new { Code = code });
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // Without login info the logged user code is 0.
        await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
            keyValue, nameof(SubsidiaryAccountDto.Code), _translate.GetValue("حساب معین"));
    }

    #endregion

    #region Queries

    /// <summary>
    /// Returns null when no subsidiary account has this code; otherwise its linked groups come
    /// with it.
    /// </summary>
    public async Task<SubsidiaryAccountDto> GetAsync(long code)
    {
        var sql = $@"SELECT 
   Mo.Code,
   Mo.Name,
   Mo.LatinName,
   AccountNature = ISNULL(Mo.StateMandehHesab,0),
   AccountNatureName = 
       CASE ISNULL(Mo.StateMandehHesab,0)
           WHEN 1 THEN N'{Quote(_translate.GetValue("بدهکار"))}'
           WHEN 2 THEN N'{Quote(_translate.GetValue("بستانکار"))}'
           ELSE N'{Quote(_translate.GetValue("هر دو"))}'
       END,
   InactivateYear = Mo.DeActiveSalMali,
   ActiveStatus = 
       CASE WHEN ISNULL(Mo.IsActive,0) = 1 THEN N'{Quote(_translate.GetValue("فعال"))}' ELSE N'{Quote(_translate.GetValue("غیر فعال"))}' END
FROM Tblmoain Mo
WHERE Mo.Code = @Code";

        var result = await _connectionContext.QueryFirstOrDefaultAsync<SubsidiaryAccountDto>(sql, new { Code = code });

        if (result != null)
        {
            result.DetailAccountGroups = await _connectionContext.QueryAsync<DetailAccountGroupDto>(@"SELECT 
   Gr.Code,
   Gr.Name,
   Gr.LatinName,
   Level = Gr.Ko_State
FROM TblMoainShenavar Li
INNER JOIN VTblMoain Gr ON Gr.Code = Li.CodeShenavar
WHERE Li.CodeMoain = @Code", new { Code = code });
        }

        return result;
    }

    public async Task<ResultSet<SubsidiaryAccountLiteDto>> GetAllAsync(long? ledgerAccountCode, bool? isActive, string filter = null,
        string sort = null, int pageNo = -1)
    {
        var sql = GetLiteSql() + $@"
   {(ledgerAccountCode.HasValue ? "AND Mo.CodeKol = @LedgerAccountCode" : "")}
   {(isActive.HasValue ? "AND ISNULL(Mo.IsActive,0) = @IsActive" : "")}";

        return await GetAllAsync<SubsidiaryAccountLiteDto>(sql, filter, pageNo, sort, param: new { LedgerAccountCode = ledgerAccountCode, IsActive = isActive });
    }

    /// <summary>
    /// Subsidiary accounts linked to the group; every subsidiary account when no group is given.
    /// </summary>
    public async Task<ResultSet<SubsidiaryAccountLiteDto>> GetAllByDetailAccountGroupAsync(long? detailAccountGroupCode,
        string filter = null, string sort = null, int pageNo = -1)
    {
        var sql = GetLiteSql() + (detailAccountGroupCode.HasValue
            ? @"
   AND Mo.Code IN (SELECT CodeMoain FROM TblMoainShenavar WHERE CodeShenavar = @DetailAccountGroupCode)"
            : "");

        return await GetAllAsync<SubsidiaryAccountLiteDto>(sql, filter, pageNo, sort, param: new { DetailAccountGroupCode = detailAccountGroupCode });
    }

    /// <summary>
    /// Only subsidiary accounts linked to the group, and none when no group is given.
    /// </summary>
    public async Task<IEnumerable<SubsidiaryAccountLiteDto>> GetAllRelevantToDetailAccountGroupAsync(long? detailAccountGroupCode,
        string? filter = null, string? sort = null, int pageNo = 0)
    {
        var sql = GetLiteSql() + @"
   AND Mo.Code IN (SELECT CodeMoain FROM TblMoainShenavar WHERE CodeShenavar = @DetailAccountGroupCode)";

        return (await GetAllAsync<SubsidiaryAccountLiteDto>(sql, filter, pageNo, sort, param: new { DetailAccountGroupCode = detailAccountGroupCode })).Result;
    }

    /// <summary>
    /// A detail account, when given, keeps the subsidiary accounts whose linked groups hold it.
    /// </summary>
    public async Task<ResultSet<SubsidiaryAccountItemDto>> GetItemsAsync(long? ledgerCode = null, long? linkedDetailAccountGroupCode = null,
        long? detailAccountCode = null, bool isActive = true, string filter = null, string sort = null, int page = 0)
    {
        var sql = GetItemSql() + $@"
   AND ISNULL(Mo.IsActive,0) = @IsActive
   {(ledgerCode.HasValue ? "AND Mo.CodeKol = @LedgerCode" : "")}
   {(linkedDetailAccountGroupCode.HasValue ? "AND Mo.Code IN (SELECT CodeMoain FROM TblMoainShenavar WHERE CodeShenavar = @LinkedDetailAccountGroupCode)" : "")}
   {(detailAccountCode.HasValue ? @"AND Mo.Code IN (
       SELECT Li.CodeMoain 
       FROM TblMoainShenavar Li 
       INNER JOIN Tbltafzili Tf ON Tf.CodeMoain = Li.CodeShenavar 
       WHERE Tf.Code = @DetailAccountCode)" : "")}";

        return await GetAllAsync<SubsidiaryAccountItemDto>(sql, filter, page, sort ?? "Code",
            param: new { IsActive = isActive, LedgerCode = ledgerCode, LinkedDetailAccountGroupCode = linkedDetailAccountGroupCode, DetailAccountCode = detailAccountCode });
    }

    /// <summary>
    /// The cash subsidiary accounts of the active bank accounts and cash desks; HasBankAccountLink
    /// tells the bank ones from the cash desk ones.
    /// </summary>
    public async Task<ResultSet<SubsidiaryAccountItemDto>> GetCashItemsAsync(string search = null, string selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode, "Code", "Code");
        var filter = GetFilterCombo(search);

        var sql = GetItemSql() + @"
   AND (Mo.Code IN (SELECT Moain_nagdi FROM BANK WHERE ParentCode IS NULL AND ISNULL(IsActive,1) = 1 AND Moain_nagdi IS NOT NULL)
       OR Mo.Code IN (SELECT Moain_Nagd FROM Khz_Sandogh WHERE IsActive = 1 AND Moain_Nagd IS NOT NULL))";

        return await GetAllAsync<SubsidiaryAccountItemDto>($"SELECT * FROM ({sql}) T", filter, 1, sort);
    }

    /// <summary>
    /// One row per subsidiary account and correspondent detail account it can be posted with; the
    /// row code joins both codes.
    /// </summary>
    public async Task<ResultSet<CorrespondentSubsidiaryAccountItemDto>> GetCorrespondentItemsAsync(long? subsidiaryAccountCode = null,
        long? detailAccountCode = null, string search = null, string selectedCode = null, int pageNo = 0)
    {
        var sort = GetSortCombo(selectedCode, "Name", "Code");
        var filter = GetFilterCombo(search);

        var sql = $@"SELECT * FROM (
   SELECT 
       Code = CAST(Mo.Code AS varchar(20)) + '-' + CAST(Tf.Code AS varchar(20)),
       Name = Mo.Name + ' - ' + Tf.Name,
       SubsidiaryAccountCode = Mo.Code,
       DetailAccountCode = Tf.Code,
       CorrespondentCode = Th.Code,
       HasLinkDetail = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 21) THEN 1 ELSE 0 END AS bit),
       HasLinkCostCenter = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 20) THEN 1 ELSE 0 END AS bit),
       HasLinkProject = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 22) THEN 1 ELSE 0 END AS bit)
   FROM TblMoainShenavar Ms  
   INNER JOIN Tbltafzili Tf ON Tf.CodeMoain = Ms.CodeShenavar  
   INNER JOIN TarafH Th ON Th.Hesab_No = Tf.Code  
   INNER JOIN Tblmoain Mo ON Mo.Code = Ms.CodeMoain  
   WHERE Th.IsActive = 1 
       AND Mo.IsActive = 1 
       {(subsidiaryAccountCode.HasValue ? "AND Mo.Code = @SubsidiaryAccountCode" : "")}
       {(detailAccountCode.HasValue ? "AND Tf.Code = @DetailAccountCode" : "")}
) T";

        return await GetAllAsync<CorrespondentSubsidiaryAccountItemDto>(sql, filter, pageNo, sort,
            param: new { SubsidiaryAccountCode = subsidiaryAccountCode, DetailAccountCode = detailAccountCode });
    }

    /// <summary>
    /// The detail accounts of the detail-level groups linked to the subsidiary account.
    /// </summary>
    public async Task<IEnumerable<DetailAccountLiteDto>> GetAllLinkedDetailAccount(long code)
    {
        const string sql = @"SELECT DISTINCT
   Tf.Id,
   Tf.Code,
   Tf.Name,
   Level = Gr.Ko_State,
   GroupCode = Gr.Code
FROM TblMoainShenavar Li
INNER JOIN VTblMoain Gr ON Gr.Code = Li.CodeShenavar
INNER JOIN Tbltafzili Tf ON Tf.CodeMoain = Gr.Code
WHERE Li.CodeMoain = @Code";

        return await _connectionContext.QueryAsync<DetailAccountLiteDto>(sql, new { Code = code });
    }

    public async Task<IEnumerable<long>> GetAllLinkedDetailAccountGroupCodeAsync(long code)
    {
        const string sql = "SELECT CodeShenavar FROM TblMoainShenavar WHERE CodeMoain = @Code";

        return await _connectionContext.QueryAsync<long>(sql, new { Code = code });
    }

    /// <summary>
    /// The latest article of the fiscal year on any of the accounts: its amount (debit less credit)
    /// and document date. Null when there is none.
    /// </summary>
    public async Task<SubsidiaryAccountLastTransactionDto> GetLastTransactionAsync(IEnumerable<long> codes, short fiscalYear)
    {
        const string sql = @"SELECT TOP 1
   Amount = ISNULL(Badahkar,0) - ISNULL(Bastankar,0),
   Date = Doc_DateM
FROM V_Hs_Artikl
WHERE Moain_No IN @Codes
   AND SalMali = @FiscalYear
ORDER BY Doc_DateM DESC, Sanad_No DESC";

        return await _connectionContext.QueryFirstOrDefaultAsync<SubsidiaryAccountLastTransactionDto>(sql, new { Codes = codes, FiscalYear = fiscalYear });
    }

    /// <summary>
    /// Balance of each subsidiary account, before the given document and up to its date, for
    /// accounts with a set nature (1 debit, 2 credit); DocumentItemIndex is the account's last row
    /// in the document.
    /// </summary>
    public async Task<IEnumerable<SubsiadiaryAccountBalanceDto>> GetSubsidiaryAccountBalanceAsync(long documentNumber, DateTime documentDate, short fiscalYear)
    {
        const string sql = @"SELECT 
   Mo.Code,
   Mo.Name,
   AccountBalanceType = Mo.StateMandehHesab,
   Balance = ISNULL(B.Balance,0),
   DocumentItemIndex = ISNULL(D.DocumentItemIndex,0)
FROM Tblmoain Mo
INNER JOIN (
   SELECT Moain_No, DocumentItemIndex = MAX(Radif)
   FROM TblDetail
   WHERE Sanad_No = @DocumentNumber AND SalMali = @FiscalYear
   GROUP BY Moain_No
   ) D ON D.Moain_No = Mo.Code
LEFT JOIN (
   SELECT Moain_No, Balance = SUM(ISNULL(Badahkar,0) - ISNULL(Bastankar,0))
   FROM V_Hs_Artikl
   WHERE SalMali = @FiscalYear
       AND Doc_DateM <= @DocumentDate
   GROUP BY Moain_No
   ) B ON B.Moain_No = Mo.Code
WHERE Mo.StateMandehHesab IN (1,2)";

        return await _connectionContext.QueryAsync<SubsiadiaryAccountBalanceDto>(sql,
            new { DocumentNumber = documentNumber, DocumentDate = documentDate, FiscalYear = fiscalYear });
    }

    /// <summary>
    /// Debit less credit of every article of the fiscal year on the accounts.
    /// </summary>
    public async Task<decimal> GetBalanceAsync(IEnumerable<long> codes, short fiscalYea)
    {
        const string sql = @"SELECT ISNULL(SUM(ISNULL(Badahkar,0) - ISNULL(Bastankar,0)),0)
FROM V_Hs_Artikl
WHERE Moain_No IN @Codes
   AND SalMali = @FiscalYear";

        return await _connectionContext.ExecuteScalarAsync<decimal>(sql, new { Codes = codes, FiscalYear = fiscalYea });
    }

    /// <summary>
    /// Subsidiary accounts only: rows under a detail account group level (990, 991, 992) are left out.
    /// </summary>
    public async Task<long> GetCountAsync()
    {
        const string sql = "SELECT COUNT(*) FROM Tblmoain WHERE CodeKol NOT IN (990,991,992)";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// The next code under the ledger account: one past the highest code that starts with the
    /// ledger's digits, but never below the ledger code followed by (subsidiary length - ledger
    /// length) zeros, plus one.
    /// </summary>
    public async Task<long> GetMaxCodeAsync(long ledgerAccountCode)
    {
        var loginInfo = _tokenHelper.LoginInfo!;
        var floor = ledgerAccountCode * (long)Math.Pow(10, Math.Max(loginInfo.SubsidiaryAccountLength - loginInfo.LedgerAccountLength, 0));

        const string sql = @"DECLARE @Code bigint
SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tblmoain WHERE CodeKol = @LedgerAccountCode)
IF @Code <= @Floor
   SET @Code = @Floor + 1
SELECT @Code";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { LedgerAccountCode = ledgerAccountCode, Floor = floor });
    }

    /// <summary>
    /// The code a new subsidiary account under the ledger account gets.
    /// </summary>
    public async Task<long> GetCodeAsync(long ledgerCode)
    {
        return await GetMaxCodeAsync(ledgerCode);
    }

    /// <summary>
    /// With a code, that account's own link does not count.
    /// </summary>
    public async Task<bool> HasLinkDetailAccountGroupAsync(long detailAccountGroupCode, long? code = null)
    {
        var sql = $@"SELECT COUNT(*) 
FROM TblMoainShenavar 
WHERE CodeShenavar = @DetailAccountGroupCode
   {(code.HasValue ? "AND CodeMoain <> @Code" : "")}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { DetailAccountGroupCode = detailAccountGroupCode, Code = code }) > 0;
    }

    public async Task<bool> HasLinkLedgerAccountAsync(long ledgerAccountCode)
    {
        const string sql = "SELECT COUNT(*) FROM Tblmoain WHERE CodeKol = @LedgerAccountCode";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { LedgerAccountCode = ledgerAccountCode }) > 0;
    }

    /// <summary>
    /// Whether the ledger account has subsidiary accounts under it.
    /// </summary>
    public async Task<bool> IsRelevantLedgerAccountAsync(long ledgerAccountCode)
    {
        return await HasLinkLedgerAccountAsync(ledgerAccountCode);
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        const string sql = "SELECT COUNT(*) FROM Tblmoain WHERE Code = @Code AND CodeKol NOT IN (990,991,992)";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Code = code }) > 0;
    }

    /// <summary>
    /// Names are compared without spaces, and the account itself (code) is left out.
    /// </summary>
    public async Task<bool> IsDuplicatedAsync(string name, long? code)
    {
        var sql = $@"SELECT COUNT(*) 
FROM Tblmoain 
WHERE REPLACE(Name,' ','') = @Name
   AND CodeKol NOT IN (990,991,992)
   {(code.HasValue ? "AND Code <> @Code" : "")}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Name = name.Replace(" ", ""), Code = code }) > 0;
    }

    public Task<bool> IsEqualLinkDetailLevelAsync(long code1, long code2) => IsEqualLinkLevelAsync(code1, code2, DetailAccountLevel.Detail);

    public Task<bool> IsEqualLinkCostCenterLevelAsync(long code1, long code2) => IsEqualLinkLevelAsync(code1, code2, DetailAccountLevel.CostCenter);

    public Task<bool> IsEqualLinkProjectLevelAsync(long code1, long code2) => IsEqualLinkLevelAsync(code1, code2, DetailAccountLevel.Project);

    /// <summary>
    /// The detail account groups of the level; with codes, only those among them.
    /// </summary>
    public async Task<IEnumerable<DetailAccountGroupDto>> GetDetailAccountGroupsAsync(DetailAccountLevel level, IEnumerable<long>? codes)
    {
        var sql = $@"SELECT 
   Code,
   Name,
   LatinName,
   Level = Ko_State
FROM VTblMoain 
WHERE Ko_State = @Level
   {(codes != null ? "AND Code IN @Codes" : "")}";

        return await _connectionContext.QueryAsync<DetailAccountGroupDto>(sql, new { Level = (int)level, Codes = codes });
    }

    public async Task<IEnumerable<DetailAccountGroupDto>> GetDetailAccountGroupsAsync(DetailAccountLevel level, string? filter = null,
        string? sort = null, int pageNo = 0)
    {
        const string sql = @"SELECT 
   Code,
   Name,
   LatinName,
   Level = Ko_State
FROM VTblMoain 
WHERE Ko_State = @Level";

        return (await GetAllAsync<DetailAccountGroupDto>(sql, filter, pageNo, sort, param: new { Level = (int)level })).Result;
    }

    #endregion

    #region Turnover

    public async Task<ResultSet<SubsidiaryAccountTurnoverDto>> GetTurnoverAsync(long? groupAccountCode, long? ledgerAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber,
        bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types,
        IEnumerable<DocumentStateTurnover> states, IEnumerable<SystemModule> issuerSystems, bool hasTurnover, bool hasBalance,
        string filter = null, string sort = null, int pageNo = 0, string? selectionCriteria = null)
    {
        var sql = GetTurnoverSql(groupAccountCode, ledgerAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode,
            fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems,
            hasTurnover, hasBalance, selectionCriteria);

        return await GetAllAsync<SubsidiaryAccountTurnoverDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// The footer reuses the list's SQL, so its totals follow the same filters.
    /// </summary>
    public async Task<AccountTurnoverActionDto> GetTurnoverActionAsync(string actionFooter, long? groupAccountCode, long? ledgerAccountCode,
        long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types,
        IEnumerable<DocumentStateTurnover> states, IEnumerable<SystemModule> issuerSystems, bool hasTurnover, bool hasBalance,
        string filter = null, string? selectionCriteria = null)
    {
        var sql = GetTurnoverSql(groupAccountCode, ledgerAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode,
            fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems,
            hasTurnover, hasBalance, selectionCriteria);

        return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);
    }

    /// <summary>
    /// The footer without the state and issuer system filters: documents of every state and
    /// issuer system count.
    /// </summary>
    public async Task<AccountTurnoverActionDto> GetActionOfTurnoverAsync(string actionFooter, long? groupAccountCode, long? ledgerAccountCode,
        long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types,
        bool hasTurnover, bool hasBalance, string? filter = null)
    {
        var sql = GetTurnoverSql(groupAccountCode, ledgerAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode,
            fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types ?? [], null, null,
            hasTurnover, hasBalance, null);

        return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);
    }

    #endregion

    #region Privates

    private async Task InsertDetailAccountGroupsAsync(SubsidiaryAccount entity)
    {
        foreach (var groupCode in entity.DetailAccountGroupCodes)
        {
            await _connectionContext.ExecuteAsync("INSERT INTO TblMoainShenavar (CodeMoain, CodeShenavar) VALUES (@Code, @GroupCode)",
                new { entity.Code, GroupCode = groupCode });
        }
    }

    /// <summary>
    /// Two accounts are linked alike at a level when both have groups of that level linked, or
    /// neither has.
    /// </summary>
    private async Task<bool> IsEqualLinkLevelAsync(long code1, long code2, DetailAccountLevel level)
    {
        const string sql = @"SELECT 
   CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar Li INNER JOIN VTblMoain Gr ON Gr.Code = Li.CodeShenavar WHERE Li.CodeMoain = @Code1 AND Gr.Ko_State = @Level) THEN 1 ELSE 0 END
 - CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar Li INNER JOIN VTblMoain Gr ON Gr.Code = Li.CodeShenavar WHERE Li.CodeMoain = @Code2 AND Gr.Ko_State = @Level) THEN 1 ELSE 0 END";

        return await _connectionContext.ExecuteScalarAsync<int>(sql, new { Code1 = code1, Code2 = code2, Level = (int)level }) == 0;
    }

    /// <summary>
    /// Shared list of subsidiary accounts with the levels their groups are linked at.
    /// </summary>
    private static string GetLiteSql() => @"SELECT * FROM (
   SELECT 
       Mo.Code,
       Mo.Name,
       FullName = CAST(Mo.Code AS varchar(20)) + ' - ' + Mo.Name,
       Mo.CodeKol,
       Mo.IsActive,
       HasLinkDetail = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 21) THEN 1 ELSE 0 END AS bit),
       HasLinkCostCenter = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 20) THEN 1 ELSE 0 END AS bit),
       HasLinkProject = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 22) THEN 1 ELSE 0 END AS bit)
   FROM Tblmoain Mo
   WHERE Mo.CodeKol NOT IN (990,991,992)
   ) Mo
WHERE 1=1";

    /// <summary>
    /// Same as the lite list, plus whether a bank account posts its cash to the account.
    /// </summary>
    private static string GetItemSql() => @"SELECT 
   Mo.Code,
   Mo.Name,
   SubsidiaryAccountName = Mo.Name,
   HasLinkDetail = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 21) THEN 1 ELSE 0 END AS bit),
   HasLinkCostCenter = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 20) THEN 1 ELSE 0 END AS bit),
   HasLinkProject = CAST(CASE WHEN EXISTS (SELECT 1 FROM TblMoainShenavar L INNER JOIN VTblMoain G ON G.Code = L.CodeShenavar WHERE L.CodeMoain = Mo.Code AND G.Ko_State = 22) THEN 1 ELSE 0 END AS bit),
   HasBankAccountLink = CAST(CASE WHEN EXISTS (SELECT 1 FROM BANK B WHERE B.ParentCode IS NULL AND B.Moain_nagdi = Mo.Code) THEN 1 ELSE 0 END AS bit)
FROM Tblmoain Mo
WHERE Mo.CodeKol NOT IN (990,991,992)";

    /// <summary>
    /// Accounts without matching articles still appear with zero turnover because of the LEFT
    /// JOIN; hasTurnover and hasBalance filter the outer query so they can use the computed columns.
    /// selectionCriteria, when given, is a comma list of subsidiary account codes.
    /// </summary>
    private string GetTurnoverSql(long? groupAccountCode, long? ledgerAccountCode, long? detailAccountCode, long? costCenterAccountCode,
        long? projectAccountCode, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states,
        IEnumerable<SystemModule>? issuerSystems, bool hasTurnover, bool hasBalance, string? selectionCriteria)
    {
        var branchCode = _tokenHelper.LoginInfo?.BranchCode;
        var selectionCodes = string.Join(",", (selectionCriteria ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(item => long.TryParse(item, out var value) ? value.ToString() : "NULL"));

        return $@"SELECT * FROM (
   SELECT 
       Mo.Code,
       Mo.Name,
       GroupAccountCode = Ko.Code_Group,
       GroupAccountName = Hg.Name,
       LedgerAccountCode = Ko.Code,
       LedgerAccountName = Ko.Name,
       DebitTurnover = ISNULL(Gr_Badahkar, 0),
       CreditTurnover = ISNULL(Gr_Bestankar, 0),
       DebitBalance = ISNULL(NULLIF(ABS(Gr_Badahkar - Gr_Bestankar), -(Gr_Badahkar - Gr_Bestankar)), 0),
       CreditBalance = ISNULL(NULLIF(ABS(Gr_Badahkar - Gr_Bestankar), (Gr_Badahkar - Gr_Bestankar)), 0)
   FROM Tblmoain Mo 
   INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol
   INNER JOIN Hesab_Groups Hg ON Hg.Code = Ko.Code_Group 
   LEFT JOIN (
       SELECT Moain_No,
           Gr_Badahkar = SUM(Badahkar),
           Gr_Bestankar = SUM(Bastankar) 
       FROM V_Hs_Artikl 
       WHERE (1 = 1) 
           AND CodeSanadType IN ({(types == null || !types.Any() ? "-1" : types.Select(x => (int)x).Join(","))})
           {(issuerSystems != null ? $"AND SystemSanad IN ({(!issuerSystems.Any() ? "'-1'" : issuerSystems.Select(x => $"'{GetSystemName(x)}'").Join(","))})" : "")}
           {(states != null && !states.Contains(DocumentStateTurnover.Temp) && states.Contains(DocumentStateTurnover.Certain) ? "AND Gatee = 1" : "")}
           {(states != null && !states.Contains(DocumentStateTurnover.Certain) && states.Contains(DocumentStateTurnover.Temp) ? "AND Gatee = 0" : "")}
           {(groupAccountCode.HasValue ? $"AND Code_Group = {groupAccountCode}" : "")} 
           {(ledgerAccountCode.HasValue ? $"AND CodeKol = {ledgerAccountCode}" : "")} 
           {(detailAccountCode.HasValue ? $"AND hasab_no = {detailAccountCode}" : "")} 
           {(costCenterAccountCode.HasValue ? $"AND Mhazineh_No = {costCenterAccountCode}" : "")} 
           {(projectAccountCode.HasValue ? $"AND Project_No = {projectAccountCode}" : "")} 
           {(fromNumber.HasValue ? $"AND Sanad_No >= {fromNumber}" : "")}
           {(toNumber.HasValue ? $"AND Sanad_No <= {toNumber}" : "")}
           {(isFinalized.HasValue ? $"AND IssanadUpdated = {isFinalized.ToInt()}" : "")}
           {(fromFiscalYear.HasValue && fromFiscalYear == toFiscalYear ? $"AND SalMali = {fromFiscalYear}" : "")}
           {(fromFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SalMali >= {fromFiscalYear}" : "")}
           {(toFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SalMali <= {toFiscalYear}" : "")}
           {(fromDate.HasValue ? "AND Doc_DateM >= " + fromDate.GetSystemDateToSql() : "")}
           {(toDate.HasValue ? "AND Doc_DateM <= " + toDate.GetSystemDateToSql() : "")}
           {(branchCode.HasValue ? $"AND CodeOwnerShobeh = {branchCode}" : "")}
       GROUP BY Moain_No 
       )Tmp ON Mo.Code = Tmp.Moain_No 
   WHERE Mo.CodeKol NOT IN (990,991,992)
       {(groupAccountCode.HasValue ? $"AND Ko.Code_Group = {groupAccountCode}" : "")} 
       {(ledgerAccountCode.HasValue ? $"AND Mo.CodeKol = {ledgerAccountCode}" : "")} 
       {(selectionCodes.IsNotEmpty() ? $"AND Mo.Code IN ({selectionCodes})" : "")}
   ) T
WHERE 1=1   
   {(hasTurnover ? " AND DebitTurnover + CreditTurnover > 0 " : "")}
   {(hasBalance ? " AND DebitBalance + CreditBalance > 0 " : "")}";
    }

    /// <summary>
    /// Doubles single quotes so the translated text fits inside an N'...' literal.
    /// </summary>
    private static string? Quote(string? text) => text?.Replace("'", "''");

    #endregion
}
