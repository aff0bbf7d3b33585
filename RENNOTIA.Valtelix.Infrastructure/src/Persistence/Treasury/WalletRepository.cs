using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

/// <summary>
/// Wallets share the BANK table with bank accounts and terminals. A wallet row holds its bank
/// account code in ParentCode, like a terminal, and its type in PosType; wallet types start at 100,
/// which keeps them out of the terminal lists (PosType below 100). The provider key is kept in
/// WalletKey and is written only through UpdateKeyAsync.
/// </summary>
internal sealed class WalletRepository : GenericRepository, IWalletRepository
{
    /// <summary>
    /// The lowest PosType a wallet row carries.
    /// </summary>
    private const int WalletTypeBase = 100;

    private readonly ITranslate _translate;

    public WalletRepository(IConnectionContext connectionContext, ITranslate translate) : base(connectionContext)
    {
        _translate = translate;
    }

    /// <summary>
    /// The new code is one past the highest Code in the whole BANK table, the same sequence bank
    /// accounts and terminals draw from. The code used is written back to entity.Code and returned.
    /// </summary>
    public async Task<long> InsertAsync(Wallet entity)
    {
        var sql = $"""
                   {(entity.Code <= 0 ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM BANK WITH(NOLOCK))" : "")}
                   INSERT INTO BANK (
                      Code,
                      Name,
                      ParentCode,
                      PosType,
                      MobileNo,
                      Tozihat,
                      IsActive)
                   VALUES (
                      @Code,
                      @Name,
                      @BankAccountCode,
                      @Type,
                      @MobileNo,
                      @Summary,
                      @IsActive)
                   """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

        return entity.Code;
    }

    /// <summary>
    /// The key is not among the updated columns; UpdateKeyAsync sets it on its own.
    /// </summary>
    public async Task UpdateAsync(Wallet entity)
    {
        var sql = $"""
                            UPDATE BANK SET
                               Name = @Name,
                               ParentCode = @BankAccountCode,
                               PosType = @Type,
                               MobileNo = @MobileNo,
                               Tozihat = @Summary,
                               IsActive = @IsActive
                            WHERE Code = @Code
                               AND ISNULL(PosType,0) >= {WalletTypeBase}
                            """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// A null key disconnects the wallet from its provider.
    /// </summary>
    public async Task UpdateKeyAsync(long code, string key)
    {
        var sql = $"""
                            UPDATE BANK SET
                               WalletKey = @Key
                            WHERE Code = @Code
                               AND ISNULL(PosType,0) >= {WalletTypeBase}
                            """;

        await _connectionContext.ExecuteAsync(sql, new { Code = code, Key = key });
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $"DELETE BANK WHERE Code = @Code AND ISNULL(PosType,0) >= {WalletTypeBase}";

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }

    /// <summary>
    /// Returns null when no wallet has this code.
    /// </summary>
    public async Task<WalletDto> GetAsync(long code)
    {
        var sql = GetSql() + " AND Wl.Code = @Code";

        return await _connectionContext.QueryFirstOrDefaultAsync<WalletDto>(sql, new { Code = code });
    }

    public async Task<ResultSet<WalletDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = GetSql();

        return await GetAllAsync<WalletDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Active wallets only, for pick lists; page 1 with the selected code steering the sort.
    /// </summary>
    public async Task<ResultSet<WalletItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);

        var sql = $"""
                   SELECT 
                      Code,
                      Name,
                      [Key] = WalletKey
                   FROM BANK WITH(NOLOCK)
                   WHERE ParentCode IS NOT NULL
                      AND ISNULL(PosType,0) >= {WalletTypeBase}
                      AND ISNULL(IsActive,1) = 1
                   """;

        return await GetAllAsync<WalletItemDto>(sql, filter, 1, sort);
    }

    /// <summary>
    /// The first wallet tied to the bank account, or null when it has none.
    /// </summary>
    public async Task<WalletDto> GetByBankAccountAsync(long bankAccountCode)
    {
        var sql = GetSql() + " AND Wl.ParentCode = @BankAccountCode";

        return await _connectionContext.QueryFirstOrDefaultAsync<WalletDto>(sql, new { BankAccountCode = bankAccountCode });
    }

    #region Privates

    /// <summary>
    /// The bank account and its detail account are left joins, so a wallet whose bank account is
    /// gone is still listed, with a null name and currency. State reads connected while a provider
    /// key is stored.
    /// </summary>
    private string GetSql()
    {
        return $"""
                SELECT 
                   Wl.Code,
                   Wl.Name,
                   Wl.MobileNo,
                   Summary = Wl.Tozihat,
                   BankAccountCode = Wl.ParentCode,
                   BankAccountName = Bn.Name,
                   Type = Wl.PosType,
                   TypeName =
                           CASE 
                               WHEN Wl.PosType = {WalletTypeBase} THEN N'{_translate.GetValue("کیف پول قیاس")?.Replace("'", "''")}'
                               ELSE '' 
                           END,
                   IsActive = ISNULL(Wl.IsActive,1),
                   [Key] = Wl.WalletKey,
                   State =
                           CASE 
                               WHEN Wl.WalletKey IS NULL THEN N'{_translate.GetValue("متصل نشده")?.Replace("'", "''")}'
                               ELSE N'{_translate.GetValue("متصل")?.Replace("'", "''")}'
                           END,
                   CurrencyTypeCode = ISNULL(Tf.CodeArz,0)
                FROM BANK Wl WITH(NOLOCK)
                LEFT JOIN BANK Bn WITH(NOLOCK) ON Bn.Code = Wl.ParentCode
                LEFT JOIN Tbltafzili Tf WITH(NOLOCK) ON Tf.Code = Bn.HesabNaghdi
                WHERE Wl.ParentCode IS NOT NULL
                   AND ISNULL(Wl.PosType,0) >= {WalletTypeBase}
                """;
    }

    #endregion
}
