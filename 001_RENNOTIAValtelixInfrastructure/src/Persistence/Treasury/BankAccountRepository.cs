using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class BankAccountRepository : GenericRepository, IBankAccountRepository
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

    public async Task InsertAsync(BankAccount entity)
    {
        // When Code is not positive, the same batch takes MAX(Code)+1, e.g. 41 gives 42 and an
        // empty table gives 1; a positive Code is inserted as given. PosType is always written as
        // 0.
        var sql = @$"{(entity.Code > default(long) ? "" : " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM BANK WITH(NOLOCK))")}
INSERT INTO BANK (
   Code,
   Name,
   Tozihat,
   Address,
   HesabNaghdi,
   Moain_nagdi,
   Moain_Darjaryan,
   Moain_Pardakhtani,
   Moain_Tazmin,
   PosType,
   PortName,
   PortSpeed,
   ParentCode,
   SerialNo,
   TerminalID,
   AcceptorID,
   ServerIP)
VALUES (
   @Code,
   @Name,
   @Summary,
   @Address,
   @DetailAccountCode,
   @CashSubsidiaryAccountCode,
   @FloatingChequeSubsidiaryAccountCode,
   @PayableChequeSubsidiaryAccountCode,
   @GuaranteeSubsidiaryAccountCode,
   0,
   @PortName,
   @PortSpeed,
   @BankCode,
   @SerialNo,
   @TerminalId,
   @AcceptorId,
   @ServerIp)";
        // Marking Code as output writes the generated code back into entity.Code after the insert.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(BankAccount entity)
    {
        // PosType is reset to 0 here too; ParentCode, port and terminal columns are left
        // unchanged.
        var sql = @"UPDATE BANK 
SET Name= @Name,
   Tozihat=@Summary,
   Address=@Address,
   IsActive=@IsActive,
   HesabNaghdi=@DetailAccountCode,
   Moain_nagdi=@CashSubsidiaryAccountCode,
   Moain_Darjaryan=@FloatingChequeSubsidiaryAccountCode,
   Moain_Pardakhtani=@PayableChequeSubsidiaryAccountCode,
   Moain_Tazmin=@GuaranteeSubsidiaryAccountCode,
   PosType = 0
WHERE Code=@Code";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $@"DELETE BANK WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<BankAccountDto> GetAsync(long code)
    {
        var sql = GetSql(code);
        // Returns null both when no row exists and when the code belongs to a row with a
        // ParentCode, since GetSql excludes those.
        return await _connectionContext.QueryFirstOrDefaultAsync<BankAccountDto>(sql);
    }

    public async Task<ResultSet<BankAccountDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1)
    {
        var sql = GetSql();
        return await GetAllAsync<BankAccountDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<BankAccountItemDto>> GetItemsAsync(
        bool pos, 
        long? currencyTypeCode = null, 
        string search = null, 
        string selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);
        // Only active rows are listed, and a NULL IsActive counts as inactive. Inner joins drop
        // rows without a matching detail account or currency. A row is a POS only with a
        // ParentCode and PosType below 100. PosIp is filled only for PosType 10 or 4.
        var sql =
        $@"SELECT T1.Code,
   T1.Name,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = A.Name,
   DetailAccountCode = T1.HesabNaghdi,
   DetailAccountGroupCode = Tf.CodeMoain,
   IsPos = CASE WHEN T1.ParentCode IS NOT NULL AND T1.PosType < 100 THEN 1 ELSE 0 END,
   PosServerIp = ServerIP,
   PosType,
   PosSerialNo = SerialNo,
   PosTerminalId = TerminalId,
   PosAcceptorId = AcceptorId,
   PosIp = CASE WHEN PosType={10} or PosType ={4} THEN PortName ELSE NULL END
FROM BANK T1
INNER JOIN Tbltafzili Tf ON Tf.Code = T1.HesabNaghdi
INNER JOIN HS_Arzha A ON A.Code = Tf.CodeArz
WHERE IsNull(T1.IsActive,0)=1
   {(pos.Not() ? "AND T1.ParentCode IS NULL" : "")}
   {(currencyTypeCode.HasValue ? $"AND Tf.CodeArz={currencyTypeCode}" : "")}";
        // Always requests page 1 with the combo filter and sort.
        var result = await GetAllAsync<BankAccountItemDto>(sql, filter, 1, sort);

        foreach (var item in result.Result)
        {
            // Only POS rows get a PosKey.
            if (item.IsPos)
            {
                item.PosKey = GetPosKey(
                    _tokenHelper.LoginInfo.Database,
                    item.PosType,
                    item.PosServerIp,
                    item.PosTerminalId,
                    item.PosAcceptorId,
                    item.PosSerialNo,
                    item.PosIp,
                    _tokenHelper.LoginInfo.ServerIndex.GetValueOrDefault());
            }
        }

        return result;
    }

    public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode)
    {
        var sql = $@"SELECT COUNT(*) 
FROM Bank 
WHERE HesabNaghdi = {detailAccountCode}";
        // Counts rows with and without a ParentCode.
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > default(long);
    }

    public async Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode)
    {
        // Only the payable, cash and guarantee columns are matched.
        var sql = $@"SELECT COUNT(*) 
FROM Bank 
WHERE Moain_Pardakhtani = {subsidiaryAccountCode} 
   OR Moain_Nagdi = {subsidiaryAccountCode}  
   OR Moain_Tazmin = {subsidiaryAccountCode}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > default(long);
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        // Only rows without a ParentCode count as existing.
        var sql = $"SELECT COUNT(*) FROM BANK WHERE Code = {code} AND ParentCode IS NULL";
        return await _connectionContext.ExecuteScalarAsync<int>(sql) > default(int);
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        var loginInfo = _tokenHelper.LoginInfo;
        // With no login info the log is written under user code 0.
        var userCode = loginInfo == null ? 0 : loginInfo.UserCode.ToInt();
        await InsertGeneralLogAsync(description, operationName, userCode, keyValue, "Code", _translate.GetValue("حساب بانکی"), "");
    }

    /// <summary>
    /// Lists only rows without a ParentCode. The guarantee account is a left join, so its name may
    /// be null. A missing cash, floating-cheque or payable account drops the row.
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
