/*
 * Stores, changes, removes and reads rows of the BANK table for bank accounts, with SQL parameter
 * names mapping the entity's properties onto the table's own column names. An insert picks the
 * next code when the entity has none and writes that code back into the entity. Listings go
 * through the base repository's filter, sort and paging helper. The item list also builds a POS
 * key for each point-of-sale row from the login's database and server index.
 */
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

using Application.Contracts.IHelpers;
using Application.Contracts.IRepositories.Treasury;
using Application.DTOs.Treasury.BankAccount;
using Application.Responses;
using global::Dapper;
using Domain.Entities.Treasury;
using System.Data;


internal sealed partial class BankAccountRepository : GenericRepository, IBankAccountRepository
{

    #region IBankAccountRepository
    public async Task InsertAsync(BankAccount entity)
    {

        // When Code is zero or negative, the batch first sets @Code to one above the largest
        // stored code; for example, a max of 7 gives 8, and an empty table gives 1. A positive
        // Code is inserted unchanged, and PosType is always written as 0.
        var sql = @$"{(entity.Code <= 0 ? $" SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM BANK WITH(NOLOCK))" : "")}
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

        // The Output mapping copies @Code back into entity.Code after execution, so callers see
        // the generated code.
        await _connectionContext.ExecuteAsync(
            sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(BankAccount entity)

    {

        // Only these columns change: port, serial, terminal, acceptor, server and parent values
        // keep what is stored, while PosType is reset to 0.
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

        // Removes only the row with this exact code; an unknown code changes nothing.
        var sql = $@"DELETE BANK WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<ResultSet<BankAccountDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {

        var sql = GetSql();

        return await base.GetAllAsync<BankAccountDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<BankAccountItemDto>> GetItemsAsync(bool pos, long? currencyTypeCode = null, string? search = null, string? selectedCode = null)
    {

        // Sorting and filtering both work on the Name and Code columns of the item DTO, with the
        // selected code passed into the sort.
        var sort = GetSortCombo(selectedCode, nameof(BankAccountItemDto.Name), nameof(BankAccountItemDto.Code));
        var filter = GetFilterCombo(search, nameof(BankAccountItemDto.Code), nameof(BankAccountItemDto.Name));
        
        // Only active rows are listed. IsPos is 1 when the row has a ParentCode and a PosType
        // below 100, and PosIp takes PortName only for PosType 10 or 4. With pos false, only rows
        // without a parent remain, and a currency code narrows the list to that currency.
        var combineSql = $@"SELECT T1.Code,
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
   PosIp = CASE WHEN PosType=10 or PosType =4 THEN PortName ELSE NULL END
FROM BANK T1
INNER JOIN Tbltafzili Tf ON Tf.Code = T1.HesabNaghdi
INNER JOIN HS_Arzha A ON A.Code = Tf.CodeArz
WHERE IsNull(T1.IsActive,0)=1
   {(pos.Not() ? "AND T1.ParentCode IS NULL" : "")}
   {(currencyTypeCode.HasValue ? $"AND Tf.CodeArz={currencyTypeCode}" : "")}";
        
        
        
        var result = await base.GetAllAsync<BankAccountItemDto>(combineSql, filter, 1, sort);
        
        foreach (var item in result.Result)
        {
            // PosKey is filled only for point-of-sale rows, and a missing server index counts as
            // 0.
            if (item.IsPos)
            {
                item.PosKey = GetPosKey(_tokenHelper.LoginInfo.Database, item.PosType, item.PosServerIp,
                    item.PosTerminalId, item.PosAcceptorId, item.PosSerialNo, item.PosIp,
                    _tokenHelper.LoginInfo.ServerIndex ?? 0);
            }
        }

        return result;
    }

    public async Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode)
    {
        // The payable, cash and guarantee subsidiary columns are checked, but the floating-cheque
        // column is not.
        var sql = $@"SELECT COUNT(*) 
FROM Bank 
WHERE Moain_Pardakhtani = {subsidiaryAccountCode} 
   OR Moain_Nagdi = {subsidiaryAccountCode}  
   OR Moain_Tazmin = {subsidiaryAccountCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        // Only top-level accounts, those with no ParentCode, count as existing.
        var sql = $@"SELECT COUNT(*) FROM BANK WHERE Code = {code} AND ParentCode IS NULL";
        return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
    }


    #endregion

}
