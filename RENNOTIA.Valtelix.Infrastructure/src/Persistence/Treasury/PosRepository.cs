/*
 * Keeps POS devices as rows of the BANK table whose ParentCode points at a parent bank row, while
 * rows with a null ParentCode are banks. Updates, detail reads and the existence check keep to
 * device rows by testing ParentCode IS NOT NULL. Device reads go through GetSql and then fill
 * PosKey on each DTO via GetPosKey. That call uses the database name captured at construction and
 * the login's current ServerIndex. Transaction records live in Gn_PosLog, tied to the device Code
 * through CodePos.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury.Pos;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class PosRepository : GenericRepository,IPosRepository
{
    /// <summary>
    /// Kept so GetAsync and GetAllAsync read LoginInfo.ServerIndex on each call.
    /// </summary>
    private ITokenHelper _tokenHelper;
    /// <summary>
    /// Read once in the constructor and passed to every GetPosKey call.
    /// </summary>
    private readonly string _dbName;
    /// <summary>
    /// Supplies the translated labels GetSql writes into the TypeName CASE.
    /// </summary>
    private readonly ITranslate _translate;

    public PosRepository(IConnectionContext connectionContext ,ITokenHelper tokenHelper,ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _dbName = _tokenHelper.LoginInfo.Database;
        _translate = translate;
    }

    /// <summary>
    /// With Code &lt;= 0 the new Code is one more than the largest Code in all of BANK, so devices
    /// and banks share one number series; a table topping out at 57 gives 58. ParentCode takes
    /// BankAccountCode, and Output copies the final Code back into entity.Code.
    /// </summary>
    public async Task InsertAsync(Pos entity)
    {
        var sql = $"""
                            {(entity.Code <= 0 ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM BANK WITH(NOLOCK))" : "")}
                            INSERT INTO BANK (
                               Code,
                               Name,
                               ParentCode,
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
                               SerialNo,
                               TerminalID,
                               AcceptorID,
                               ServerIP,
                               IsActive)
                            VALUES (
                               @Code,
                               @Name,
                               @BankAccountCode,
                               @Summary,
                               @Address,
                               @DetailAccountCode,
                               @CashSubsidiaryAccountCode,
                               @FloatingChequeSubsidiaryAccountCode,
                               @PayableChequeSubsidiaryAccountCode,
                               @GuaranteeSubsidiaryAccountCode,
                               @Type,
                               @PortName,
                               @PortSpeed,
                               @SerialNo,
                               @TerminalId,
                               @AcceptorId,
                               @ServerIp,
                               @IsActive)
                            """;
            
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// Code is always MAX(Code)+1 of Gn_PosLog, computed in the INSERT and neither read from nor
    /// written back to the entity. TransferDateTime is built on the server from GETDATE() by two
    /// dbo functions joined with a space. Approve becomes the text 'OK' or 'No', and PosCode is
    /// written in as a number.
    /// </summary>
    public async Task InsertLogAsync(PosLog entity)
    {
        var sql = $"""
                   INSERT INTO Gn_PosLog(
                      Code,
                      TransferDateTime,
                      Approve,
                      PAN,
                      TransAmount,
                      TransRefNum,
                      TerminalId,
                      ErrorDescription,
                      CodePos)
                   VALUES (
                      (SELECT ISNULL(MAX(Code),0)+1 From Gn_PosLog),
                      dbo.GN_FN_FarsiDate(GETDATE())+' '+dbo.GetTimeOf(GETDATE()),
                      '{(entity.Approve ? "OK" : "No")}',
                      @CardMaskNumber,
                      @Amount,
                      @TraceNumber,
                      @TerminalId,
                      @Message,
                      {entity.PosCode})
                   """;


        // The remaining values are bound by name from the entity's properties.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }
        

    /// <summary>
    /// The ParentCode IS NOT NULL test keeps bank rows untouched. A Code matching no device changes
    /// nothing and raises no error, and a new BankAccountCode moves the device under another
    /// parent.
    /// </summary>
    public async Task UpdateAsync(Pos entity)
    {
        const string sql = $"""
                            UPDATE Bank SET
                               Name = @Name,
                               Address = @Address,
                               Tozihat = @Summary,
                               HesabNaghdi = @DetailAccountCode,
                               Moain_nagdi = @CashSubsidiaryAccountCode,
                               Moain_Darjaryan = @FloatingChequeSubsidiaryAccountCode,
                               Moain_Pardakhtani = @PayableChequeSubsidiaryAccountCode,
                               Moain_Tazmin = @GuaranteeSubsidiaryAccountCode,
                               ParentCode = @BankAccountCode,
                               IsActive = @IsActive,
                               PosType = @Type,
                               PortName = @PortName,
                               PortSpeed = @PortSpeed,
                               SerialNo = @SerialNo,
                               TerminalID = @TerminalId,
                               AcceptorID = @AcceptorId,
                               ServerIp = @ServerIP
                            WHERE Code = @Code 
                               AND ParentCode IS NOT NULL
                            """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// The WHERE holds only the Code, so whichever BANK row carries it is removed, device or bank
    /// alike.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        var sql = $"DELETE BANK WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Null when no device has this Code. Otherwise PosKey is built from the row's type, server IP,
    /// terminal, acceptor, serial and PosIp, with a missing ServerIndex taken as 0.
    /// </summary>
    public async Task<PosDto?> GetAsync(long code)
    {
        var sql = GetSql(code: code);

        var result= await _connectionContext.QueryFirstOrDefaultAsync<PosDto>(sql);

        if (result != null)
        {
            result.PosKey = GetPosKey(_dbName,result.Type,result.ServerIp, result.TerminalId, result.AcceptorId, result.SerialNo, result.PosIp, _tokenHelper.LoginInfo.ServerIndex.GetValueOrDefault());
        }
            
        return result;
    }

    /// <summary>
    /// Pages devices through the inherited GetAllAsync, then fills PosKey on each DTO of the
    /// returned page using the same inputs as GetAsync.
    /// </summary>
    public async Task<ResultSet<PosDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = GetSql();
            
        var result= await GetAllAsync<PosDto>(sql, filter, pageNo, sort);

        foreach (var item in result.Result)
        {
            item.PosKey = GetPosKey(_dbName,item.Type,item.ServerIp, item.TerminalId, item.AcceptorId, item.SerialNo, item.PosIp, _tokenHelper.LoginInfo.ServerIndex.GetValueOrDefault());
        }
            
        return result;
    }

    /// <summary>
    /// Aliases rename the log columns to PosLogDto property names; the device code is written into
    /// the SQL as a number.
    /// </summary>
    public async Task<ResultSet<PosLogDto>> GetAllLogAsync(long code,string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = $"""
                   SELECT 
                      Code,
                      TransferDateTimeLocal = TransferDateTime,
                      Approve,
                      PAN,
                      Amount = TransAmount,
                      ReferenceNo = TransRefNum,
                      TerminalId,
                      ErrorDescription,
                      PosCode = CodePos
                   FROM Gn_PosLog
                   WHERE CodePos = {code}
                   """;
            
        return await GetAllAsync<PosLogDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// ISNULL counts a null PosType as 0, so untyped devices are listed while types of 100 and
    /// above are not. A null pageNo becomes page 1.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, int? pageNo = 1)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);

        var sql = """
                  SELECT 
                     Code,
                     Name
                  FROM Bank
                  WHERE ParentCode IS NOT NULL 
                     AND ISNULL(PosType,0) < 100
                  """;
            
        return await GetAllAsync<CodeNameModel>(sql, filter, pageNo ?? 1, sort);
    }

    /// <summary>
    /// Joins the device list of GetItemsAsync with every bank row by UNION ALL, wrapped in one
    /// derived table so both kinds share a Code, Name row set.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetItemsWithBankAsync(string? search = null, string? selectedCode = null, int? pageNo = 1)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);

        var sql = """
                  SELECT Code, Name FROM
                  (
                  SELECT 
                     Code,
                     Name
                  FROM Bank
                  WHERE ParentCode IS NOT NULL 
                     AND ISNULL(PosType,0) < 100
                  UNION ALL 
                  SELECT 
                     Code,
                     Name
                  FROM Bank
                  WHERE ParentCode IS NULL 
                  ) AS Bank WHERE 1=1
                  """;
            
        return await GetAllAsync<CodeNameModel>(sql, filter, pageNo ?? 1, sort);
    }

    /// <summary>
    /// Counts device rows whose ParentCode is this bank's Code through the self join; a bank with
    /// devices 10 and 11 gives 2 and so true.
    /// </summary>
    public async Task<bool> HasLinkBankAccountAsync(long bankCode)
    {
        var sql = $"""
                   SELECT COUNT(*) 
                   FROM BANK Bn 
                   INNER JOIN BANK Ka ON Ka.ParentCode = Bn.Code 
                   WHERE Bn.Code = {bankCode}
                   """;

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// A bank row with this Code gives false because of the ParentCode test.
    /// </summary>
    public async Task<bool> IsEntityExistsAsync(long code)
    {
        var sql = $"SELECT COUNT(*) FROM BANK WHERE Code = {code} AND ParentCode IS NOT NULL";

        return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
    }

    #region Privates
    /// <summary>
    /// The LEFT JOIN to the parent row supplies BankAccountName. Type labels are fetched from
    /// _translate when the string is built and placed in N'' literals; an unlisted PosType gets an
    /// empty name. PosIp repeats PortName for the SadadIranKish, MellatIranKish and SaderatIranKish
    /// values, cast to int, and is NULL otherwise.
    /// </summary>
    private string GetSql(long? code = null)
    {
        return $"""
                SELECT 
                   Ps.Code,
                   Ps.Name,
                   Ps.IsActive,
                   BankAccountCode = Ps.ParentCode,
                   BankAccountName = Bn.Name,
                   Summary = Ps.Tozihat,
                   Type = Ps.PosType,
                   TypeName =
                           CASE 
                               WHEN Ps.PosType=1 THEN N'{_translate.MellatPos}' 
                               WHEN Ps.PosType=5 THEN N'{_translate.GetValue("سامان")}'
                               WHEN Ps.PosType=4 THEN N'{_translate.GetValue("ایران کیش")}'
                               WHEN Ps.PosType=6 THEN N'{_translate.GetValue("تاپ")}'
                               WHEN Ps.PosType=10 THEN N'{_translate.GetValue("سداد")}'
                               WHEN Ps.PosType=11 THEN N'{_translate.GetValue("آسان پرداخت")}'
                               WHEN Ps.PosType=3 THEN N'{_translate.GetValue("ملت")}'
                               ELSE '' 
                           END,
                   Ps.PortName,
                   Ps.PortSpeed,
                   Ps.SerialNo,
                   Ps.TerminalId,
                   Ps.AcceptorId,
                   Ps.ServerIp,
                   FloatingChequeSubsidiaryAccountCode=Ps.Moain_Darjaryan,
                   PosIp = 
                           CASE 
                               WHEN Ps.PosType={(int)PosType.SadadIranKish} 
                                 or Ps.PosType ={(int)PosType.MellatIranKish} 
                                 or Ps.PosType ={(int)PosType.SaderatIranKish} THEN Ps.PortName ELSE NULL END
                FROM Bank Ps WITH(NOLOCK)
                LEFT JOIN BANK Bn WITH(NOLOCK) ON Ps.ParentCode=Bn.Code 
                WHERE 1=1
                   AND Ps.ParentCode IS NOT NULL
                   {(code.HasValue ? $"AND Ps.Code = {code}" : "")}
                """;
    }
    #endregion
}
