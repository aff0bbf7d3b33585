/*
 * Reads and writes fund transfer requests in Trs_DarkhastEnteghal through Dapper on the inherited
 * connection context. Inserts and updates bind entity properties as named parameters. An insert
 * without a Code takes the next number and writes it back to the entity. Delete and the
 * treasury-document link methods place numeric values straight into the SQL text. All single and
 * list reads share one SELECT from GetSql, limited to the login's fiscal year and to State other
 * than 1, so a request only shows up there once Id_SanadTrs links it to a treasury document of
 * that year.
 */
using RENNOTIA.Valtelix.Application.Models;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using System.Globalization;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class FundTransferRequestRepository : GenericRepository,IFundTransferRequestRepository
{
    /// <summary>
    /// Read once in the constructor, so an instance keeps comparing T2.SalMali with the year that
    /// was current when it was built.
    /// </summary>
    private readonly short _fiscalYear;

    public FundTransferRequestRepository(IConnectionContext connectionContext,ITokenHelper tokenHelper) : base(connectionContext)
    {
        // LoginInfo is read without a null check, so constructing the repository with no login
        // throws.
        _fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
    }

    /// <summary>
    /// Adds a request with State fixed at 0 and no Id_SanadTrs; UpdateTrsDocumentSerialAsync sets
    /// that link later.
    /// </summary>
    public async Task InsertAsync(FundTransferRequest entity)
    {
        // The SET line is emitted only when Code <= 0; it takes one more than the largest Code,
        // read WITH(NOLOCK). A table whose highest Code is 41 gives 42, and an empty table gives 1
        // through ISNULL. A positive Code is inserted as given.
        var sql = $"""
                    {(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Trs_DarkhastEnteghal WITH(NOLOCK))" : "")}
                    INSERT INTO Trs_DarkhastEnteghal(
                       Code,
                       State,
                       Az_Sandog,
                       Az_Bank,
                       Az_TarafH,
                       Az_Moain,
                       Az_Project,
                       Az_MarkazHazineh,
                       Be_sandog,
                       Be_bank,
                       Be_TarafH,
                       Be_Moain,
                       Be_Project,
                       Be_MarkazHazineh,
                       DateRequest,
                       DateRequestM,
                       SummeryRequest,
                       Mablagh,
                       Mablagh_Be,
                       CodeUserRequest,
                       ZaribArzBase,
                       Karmozd)
                    VALUES(  
                       @Code,
                       0,
                       @FromCashDeskCode,
                       @FromBankAccountCode,
                       @FromCorrespondentCode,
                       @FromSubsidiaryAccountCode,
                       @FromProjectAccountCode,
                       @FromCostCenterAccountCode,
                       @ToCashDeskCode,
                       @ToBankAccountCode,
                       @ToCorrespondentCode,
                       @ToSubsidiaryAccountCode,
                       @ToProjectAccountCode,
                       @ToCostCenterAccountCode,
                       @DateFa,
                       @Date,
                       @Summary,
                       @FromAmount,
                       @ToAmount,
                       @IssuerUserCode,
                       @CurrencyRate,
                       @Commission) 
                    """;

        // Output registers Code as an output parameter and copies its final value back into
        // entity.Code after execution, so the caller sees the generated number.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
            .Output(entity, x => x.Code));
    }

    /// <summary>
    /// Overwrites endpoints, dates, summary, amounts, rate and commission of the row with the
    /// entity's Code. State, CodeUserRequest and Id_SanadTrs are not in the SET list and keep their
    /// stored values. A Code that matches no row changes nothing and raises no error.
    /// </summary>
    public async Task UpdateAsync(FundTransferRequest entity)
    {
        const string sql = """
                    UPDATE Trs_DarkhastEnteghal 
                       SET
                       Az_Sandog = @FromCashDeskCode,
                       Be_sandog = @ToCashDeskCode,
                       Az_Bank = @FromBankAccountCode,
                       Be_Bank = @ToBankAccountCode,
                       Az_TarafH = @FromCorrespondentCode,
                       Be_TarafH = @ToCorrespondentCode,
                       Az_Moain = @FromSubsidiaryAccountCode,
                       Be_Moain = @ToSubsidiaryAccountCode,
                       Az_Project = @FromProjectAccountCode,
                       Be_Project = @ToProjectAccountCode,
                       Az_MarkazHazineh = @FromCostCenterAccountCode,
                       Be_MarkazHazineh = @ToCostCenterAccountCode,
                       DateRequest = @DateFa,
                       DateRequestM = @Date,
                       SummeryRequest = @Summary,
                       Mablagh = @FromAmount,
                       Mablagh_Be = @ToAmount,
                       ZaribArzBase = @CurrencyRate,
                       Karmozd = @Commission
                    WHERE Code = @Code 
                    """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Both values are longs written into the SQL as numbers. The stored serial drives the document
    /// joins in GetSql, and UnLinkTreasuryDocumentAsync clears it again by serial.
    /// </summary>
    public async Task UpdateTrsDocumentSerialAsync(long code, long trsDocumentSerial)
    {
        var sql = $"UPDATE Trs_DarkhastEnteghal SET Id_SanadTrs = {trsDocumentSerial} WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Rows with State 1 are kept even when their Code is listed, and no error reports that they
    /// were skipped.
    /// </summary>
    public async Task DeleteAsync(IEnumerable<long> codes)
    {
        var sql = $"""
                         DELETE Trs_DarkhastEnteghal 
                         WHERE State<>1 
                             AND Code IN ({codes.Join()}) 
                         """;

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Null both for an unknown Code and for a row GetSql filters out, such as one with State 1 or
    /// no linked document in the current fiscal year.
    /// </summary>
    public async Task<FundTransferRequestDto?> GetAsync(long code)
    {
        var sql = GetSql(code: code);

        return await _connectionContext.QueryFirstOrDefaultAsync<FundTransferRequestDto>(sql);
    }

    /// <summary>
    /// Narrows the shared query by type and selected codes, then hands filter, page number and sort
    /// to the inherited GetAllAsync.
    /// </summary>
    public async Task<ResultSet<FundTransferRequestDto>> GetAllAsync(FundTransferRequestType type, 
        string? selectionCriteria = null, string? filter = null, string? sort = null, int pageNo = 0)
    {
        var sql = GetSql(type: type, selectionCriteria: selectionCriteria);

        return await GetAllAsync<FundTransferRequestDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Same narrowed query as GetAllAsync, but passed with actionFooter and filter to the inherited
    /// GetActionFooterAsync instead of being paged.
    /// </summary>
    public async Task<FundTransferRequestActionDto> GetAllActionAsync(FundTransferRequestType type, 
        string actionFooter, string? selectionCriteria = null, string? filter = null)
    {
        var sql = GetSql(type: type, selectionCriteria: selectionCriteria);

        return await GetActionFooterAsync<FundTransferRequestActionDto>(actionFooter, sql, filter);
    }

    /// <summary>
    /// Each filter is added only when its list has items. With neither list given, the Id_SanadTrs
    /// of every row that has one is returned, across all fiscal years and states.
    /// </summary>
    public async Task<IEnumerable<long>> GetTrsDocumentSerialsAsync(IEnumerable<long>? trsDocumentSerials = null, IEnumerable<long>? codes = null)
    {
        // The two optional filters are joined with AND. With both lists given, a serial must
        // appear in trsDocumentSerials and belong to a request whose Code is in codes.
        var sql = $"""
                   SELECT Id_SanadTrs 
                     FROM Trs_DarkhastEnteghal WITH(NOLOCK) 
                    WHERE Id_SanadTrs IS NOT NULL
                    {(trsDocumentSerials != null && trsDocumentSerials.Any() ? ("AND Id_SanadTrs IN (" + trsDocumentSerials.Join() + ")") : "")} 
                    {(codes != null && codes.Any() ? ("AND Code IN (" + codes.Join() + ")") : "")} 
                   """;

        return await _connectionContext.QueryAsync<long>(sql);
    }

    /// <summary>
    /// Clears the link on every request pointing at any of the serials, whatever its State or year;
    /// those requests then fail the fiscal year test in GetSql.
    /// </summary>
    public async Task UnLinkTreasuryDocumentAsync(IEnumerable<long> trsDocumentSerials)
    {
        // The raw literal ends at the open bracket and is joined with the "{0}) " text, which
        // string.Format below fills with the joined serials.
        const string sql = """
                             UPDATE Trs_DarkhastEnteghal
                                SET Id_SanadTrs = NULL 
                              WHERE Id_SanadTrs IN (
                           """ + "{0}) ";

        await _connectionContext.ExecuteAsync(string.Format(sql, trsDocumentSerials.Join()));
    }

    #region Privates
    /// <summary>
    /// Column aliases are the property names Dapper maps onto FundTransferRequestDto. Testing
    /// T2.SalMali in WHERE makes the LEFT JOIN to Trs_SanadS act as an inner join. Amount,
    /// BaseAmount and currency come from Trs_RizSanad lines with CodeLinkRiz NULL, and the INNER
    /// JOIN to HS_Arzha requires such a line. A document with two such lines returns the request
    /// twice.
    /// </summary>
    private string GetSql(long? code = null,FundTransferRequestType? type = null,string? selectionCriteria = null)
    {
        // Each transfer type adds IS NOT NULL tests on one source and one target column; no type,
        // or another value, adds none. BankAccountToCashDesk, for example, keeps rows with Az_Bank
        // and Be_sandog set. The tests overlap, so a row with Az_Sandog, Be_sandog and Be_bank all
        // set passes two types.
        return $"""
                SELECT 
                   T1.Code,
                   FromCashDeskCode = Az_Sandog,
                   FromCashDeskName = Sn1.namemasul,
                   ToCashDeskCode = Be_sandog,
                   ToCashDeskName = Sn2.namemasul,
                   FromBankAccountCode = Az_Bank,
                   FromBankAccountName = Bn1.NAME,
                   ToBankAccountCode = Be_bank,
                   ToBankAccountName = Bn2.NAME,
                   FromCorrespondentCode = Az_TarafH,
                   FromCorrespondentName = Th1.FullNameFamil,
                   ToCorrespondentCode = Be_TarafH,
                   ToCorrespondentName = Th2.FullNameFamil,
                   FromSubsidiaryAccountCode = Az_Moain,
                   FromSubsidiaryAccountName = M1.Name,
                   ToSubsidiaryAccountCode = Be_Moain,
                   ToSubsidiaryAccountName = M2.Name,
                   FromProjectAccountCode = Az_Project,
                   FromProjectAccountName = Tf1.Name,
                   FromProjectAccountId = Tf1.Id,
                   ToProjectAccountCode = Be_Project,
                   ToProjectAccountName = Tf2.Name,
                   ToProjectAccountId = Tf2.Id,
                   FromCostCenterAccountCode = Az_MarkazHazineh,
                   FromCostCenterAccountName = Tf3.Name,
                   FromCostCenterAccountId = Tf3.Id,
                   ToCostCenterAccountCode = Be_MarkazHazineh,
                   ToCostCenterAccountName = Tf4.Name,
                   ToCostCenterAccountId = Tf4.Id,
                   Amount = Rz.Currency,
                   IssuerUserCode = CodeUserRequest,
                   TrsDocumentSerial = Id_SanadTrs,
                   TrsDocumentNumber = T2.CodeAtfSanad,
                   TrsDocumentDate = T2.Datem,
                   Summary = SummeryRequest,
                   Date = DateRequestM,
                   CurrencyRate = ZaribArzBase,
                   CurrencyTypeCode = Rz.CodeArz,
                   CurrencyTypeName = Cu.Name,
                   Commission = T1.Karmozd,
                   BaseAmount = Rz.mablagh
                FROM Trs_DarkhastEnteghal T1 WITH(NOLOCK) 
                LEFT JOIN Trs_SanadS T2 ON T2.Code = T1.Id_SanadTrs 
                LEFT JOIN Trs_RizSanad Rz ON Rz.CodeSanadS = T1.id_sanadtrs AND Rz.CodeLinkRiz IS NULL
                LEFT JOIN khz_sandogh Sn1 ON Sn1.Code = T1.az_sandog 
                LEFT JOIN khz_sandogh Sn2 ON Sn2.code = T1.be_sandog 
                LEFT JOIN bank Bn1 ON Bn1.code = T1.az_bank 
                LEFT JOIN bank Bn2 ON Bn2.code = T1.be_bank 
                LEFT JOIN TarafHV Th1 ON Th1.Code = T1.Az_TarafH
                LEFT JOIN TarafHV Th2 ON Th2.Code = T1.Be_TarafH
                LEFT JOIN TblMoain M1 ON M1.Code = T1.Az_Moain
                LEFT JOIN TblMoain M2 ON M2.Code = T1.Be_Moain
                LEFT JOIN TblTafzili Tf1 ON Tf1.Code = T1.Az_Project
                LEFT JOIN TblTafzili Tf2 ON Tf2.Code = T1.Be_Project
                LEFT JOIN TblTafzili Tf3 ON Tf3.Code = T1.Az_MarkazHazineh
                LEFT JOIN TblTafzili Tf4 ON Tf4.Code = T1.Be_MarkazHazineh
                INNER JOIN HS_Arzha Cu ON Cu.Code = Rz.CodeArz
                WHERE 1=1
                   AND T2.SalMali = {_fiscalYear}
                   AND T1.State <> 1
                   {(code.HasValue ? $"AND T1.Code = {code}" : "")}
                   {(type.HasValue && type.Value == FundTransferRequestType.CashDeskToCashDesk ? " AND Az_Sandog IS NOT NULL AND Be_sandog IS NOT NULL " :"")}
                   {(type.HasValue && type.Value == FundTransferRequestType.CashDeskToBankAccount ? " AND Az_Sandog IS NOT NULL AND Be_bank IS NOT NULL " :"")}
                   {(type.HasValue && type.Value == FundTransferRequestType.BankAccountToBankAccount ? " AND Az_Bank IS NOT NULL AND Be_bank IS NOT NULL " :"")}
                   {(type.HasValue && type.Value == FundTransferRequestType.BankAccountToCashDesk ? " AND Az_Bank IS NOT NULL AND Be_sandog IS NOT NULL " :"")}
                   {(type.HasValue && type.Value == FundTransferRequestType.CorrespondentToCorrespondent ? " AND Az_TarafH IS NOT NULL AND Be_TarafH IS NOT NULL " :"")}
                   {(selectionCriteria.IsNotEmpty() ? $"AND T1.Code IN ({ToCodeList(selectionCriteria!)})" : "")}
                """;
    }

    /// <summary>
    /// Entries are trimmed and empty ones dropped, so "12, 7,,30 " yields 12, 7 and 30, which the
    /// Join extension then joins. A non-integer entry throws FormatException, and one past the long
    /// range throws OverflowException.
    /// </summary>
    private static string ToCodeList(string selectionCriteria)
    {
        return selectionCriteria
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(x => long.Parse(x, NumberStyles.Integer, CultureInfo.InvariantCulture))
            .Join();
    }
    #endregion
}
