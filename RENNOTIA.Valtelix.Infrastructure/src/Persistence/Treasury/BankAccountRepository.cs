/*
 * Reads bank accounts, checks whether a detail account code is used by any bank row, and writes
 * audit log entries tagged with the current user. GetAsync gets its SQL from GetSql and maps the
 * first row onto BankAccountDto by column alias. The other methods run their own SQL through the
 * shared connection context.
 */
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed partial class BankAccountRepository : GenericRepository, IBankAccountRepository
{
    #region Fields
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;
    #endregion
    #region Constructor
    public BankAccountRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate)
        : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    #endregion

    public async Task<BankAccountDto> GetAsync(long code)
    {
        var sql = GetSql(code);
        // When no top-level row matches the code, the result is default(BankAccountDto), so
        // callers must handle an empty result.
        return await _connectionContext.QueryFirstOrDefaultAsync<BankAccountDto>(sql);
    }

    public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode)
    {
        var sql = $@"SELECT COUNT(*) 
FROM Bank 
WHERE HesabNaghdi = {detailAccountCode}";
        // HesabNaghdi is the same column GetSql exposes as DetailAccountCode. A count of 2 gives
        // true and a count of 0 gives false.
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > default(long);
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        var loginInfo = _tokenHelper.LoginInfo;
        // With no login info the entry is written under user code 0 instead of throwing.
        var userCode = loginInfo == null ? 0 : loginInfo.UserCode.ToInt();
        await InsertGeneralLogAsync(description, operationName, userCode, keyValue, "Code", _translate.GetValue("حساب بانکی"), "");
    }

    /// <summary>
    /// With no code the query returns every row whose ParentCode is null, and a value adds an
    /// equality filter on B1.Code after the placeholder 1=1. The inner joins drop any bank row
    /// missing its detail account, group, currency, or cash, floating or payable cheque subsidiary
    /// account. The guarantee account is left-joined, so its name is null when absent.
    /// </summary>
    private string GetSql(long? code = null)
    {
        return $@"SELECT Code= B1.code,
   Name=B1.Name,
   IsActive=B1.IsActive,
   Address=B1.Address,
   Summary=B1.Tozihat,
   DetailAccountCode= B1.HesabNaghdi,
   DetailAccountName = Tf.Name,
   DetailAccountId = Tf.Id,
   DetailAccountGroupCode = Tf.CodeMoain,
   DetailAccountGroupName = M5.Name,
   CashSubsidiaryAccountCode = B1.Moain_nagdi,
   CashSubsidiaryAccountName = M1.Name,
   FloatingChequeSubsidiaryAccountCode= B1.Moain_Darjaryan,
   FloatingChequeSubsidiaryAccountName = M2.Name,
   PayableChequeSubsidiaryAccountCode= B1.Moain_Pardakhtani,
   PayableChequeSubsidiaryAccountName = M3.Name,
   GuaranteeSubsidiaryAccountCode = B1.Moain_Tazmin,
   GuaranteeSubsidiaryAccountName = M4.Name,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Az.Name
FROM BANK B1 WITH(NOLOCK)
INNER JOIN Tbltafzili Tf WITH(NOLOCK) ON Tf.Code = B1.HesabNaghdi
INNER JOIN Tblmoain M5 WITH(NOLOCK) ON M5.Code = Tf.CodeMoain
INNER JOIN HS_Arzha Az WITH(NOLOCK) ON Az.Code = Tf.CodeArz
INNER JOIN Tblmoain M1 WITH(NOLOCK) ON M1.Code = B1.Moain_nagdi
INNER JOIN Tblmoain M2 WITH(NOLOCK) ON M2.Code = B1.Moain_Darjaryan
INNER JOIN Tblmoain M3 WITH(NOLOCK) ON M3.Code = B1.Moain_Pardakhtani
LEFT JOIN Tblmoain M4 WITH(NOLOCK) ON M4.Code = B1.Moain_Tazmin
WHERE 1=1 
   AND B1.ParentCode IS NULL
   {(code.HasValue ? $"AND B1.Code = {code}" : "")}";
    }
}
