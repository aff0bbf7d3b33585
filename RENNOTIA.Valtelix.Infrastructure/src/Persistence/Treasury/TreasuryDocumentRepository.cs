using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.General;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.Treasury;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

/// <summary>
/// Treasury documents: headers in Trs_SanadS, lines in Trs_Rizsanad and the cheques the lines move
/// in CHAK (received and issued cheques together, told apart by chek_in). Each operation is two
/// lines: the leading line (CodeLinkRiz NULL) and the other, whose CodeLinkRiz holds the leading
/// line's CodeRiz. The From line leads but in the operations of TreasuryDocument.ToLeadOperations,
/// where the To line does (ToLeadSql lists them). A cheque's operations all carry its code in
/// Code_Chek, and each operation after the first names the line it follows in BaseCode.
/// </summary>
internal sealed class TreasuryDocumentRepository : GenericRepository, ITreasuryDocumentRepository
{
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public TreasuryDocumentRepository(IConnectionContext connectionContext, ITranslate translate, ITokenHelper tokenHelper)
        : base(connectionContext)
    {
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    /// <summary>
    /// Fiscal year of the login, read on each call.
    /// </summary>
    private short CurrentYear => _tokenHelper.LoginInfo.CurrentYear.ToShort();

    #region Write
    public async Task InsertAsync(TreasuryDocument entity)
    {
        // Serial and Number are generated only when the entity carries zero or less: the serial
        // from MAX+1 over the whole table, the number from MAX+1 within the document's fiscal
        // year. The output parameters copy both back onto the entity before the lines are stored.
        var sql = $@"{(entity.Serial <= 0 ? "SET @Serial = (SELECT ISNULL(MAX(Code),0)+1 FROM Trs_SanadS WITH(NOLOCK))" : "")}
{(entity.Number <= 0 ? "SET @Number = (SELECT ISNULL(MAX(CodeAtfSanad),0)+1 FROM Trs_SanadS WITH(NOLOCK) WHERE SalMali = @FiscalYear)" : "")}
INSERT INTO Trs_SanadS(
   Code,
   CodeAtfSanad,
   Datem,
   SalMali,
   Summery,
   IssuerUserCode,
   CodeHs_Sanad,
   Type,
   SubSystem,
   IsConfirmed,
   RegDate)
VALUES(
   @Serial,
   @Number,
   @Date,
   @FiscalYear,
   @Summary,
   @IssuerUserCode,
   @AccDocumentNumber,
   @Type,
   @SubSystem,
   0,
   GETDATE())";

        var param = new DynamicParameters();
        param.Add("Serial", entity.Serial, DbType.Int64, ParameterDirection.InputOutput);
        param.Add("Number", entity.Number, DbType.Int64, ParameterDirection.InputOutput);
        param.Add("Date", entity.Date);
        param.Add("FiscalYear", entity.FiscalYear);
        param.Add("Summary", entity.Summary);
        param.Add("IssuerUserCode", entity.IssuerUserCode);
        param.Add("AccDocumentNumber", entity.AccDocumentNumber);
        param.Add("Type", entity.Type);
        param.Add("SubSystem", entity.SubSystem);

        await _connectionContext.ExecuteAsync(sql, param);

        entity.Serial = param.Get<long>("Serial");
        entity.Number = param.Get<long>("Number");

        await SaveItemsAsync(entity);
    }

    public async Task UpdateAsync(TreasuryDocument entity)
    {
        // The fiscal year, issuer and confirmation stay as stored. A number of zero or less keeps
        // the stored number, and a null type or subsystem keeps the stored one (the edit handler
        // builds its entity without them, and the cheque opening document is found by its type).
        const string sql = @"UPDATE Trs_SanadS SET
   CodeAtfSanad = CASE WHEN @Number > 0 THEN @Number ELSE CodeAtfSanad END,
   Datem = @Date,
   Summery = @Summary,
   Type = ISNULL(@Type, Type),
   SubSystem = ISNULL(@SubSystem, SubSystem)
WHERE Code = @Serial";

        await _connectionContext.ExecuteAsync(sql, new
        {
            entity.Number,
            entity.Date,
            entity.Summary,
            entity.Type,
            entity.SubSystem,
            entity.Serial
        });

        // An operation is kept when its leading line comes back with its stored code; the other is
        // found again through CodeLinkRiz. Every other line of the document is removed first, so
        // the lines written below are never deleted again.
        var keptCodes = entity.Items.Where(x => x.LinkCode == null && x.Code > 0).Select(x => x.Code).ToList();

        const string removedSql = @"SELECT CodeRiz
FROM Trs_Rizsanad
WHERE CodeSanadS = @Serial
  AND CodeRiz NOT IN @KeptCodes
  AND ISNULL(CodeLinkRiz, 0) NOT IN @KeptCodes";

        var removedCodes = (await _connectionContext.QueryAsync<long>(removedSql, new { entity.Serial, KeptCodes = keptCodes })).ToList();
        if (removedCodes.Count > 0)
        {
            await DeleteItemsAsync(removedCodes);
        }

        await SaveItemsAsync(entity);
    }

    public async Task UpdateAccDocumentNumberAsync(long serial, long? accDocumentNumber)
    {
        // A null number clears the link to the accounting document.
        const string sql = "UPDATE Trs_SanadS SET CodeHs_Sanad = @AccDocumentNumber WHERE Code = @Serial";

        await _connectionContext.ExecuteAsync(sql, new { AccDocumentNumber = accDocumentNumber, Serial = serial });
    }

    public async Task UpdateStateAsync(IEnumerable<long> serials, bool isConfirmed)
    {
        const string sql = "UPDATE Trs_SanadS SET IsConfirmed = @IsConfirmed WHERE Code IN @Serials";

        await _connectionContext.ExecuteAsync(sql, new { IsConfirmed = isConfirmed, Serials = serials.ToList() });
    }

    public async Task UpdateAccountAsync(long fromSubsidiaryAccountCode, long toSubsidiaryAccountCode, long? fromDetailAccountCode, long? toDetailAccountCode,
        long? fromCostCenterAccountCode, long? toCostCenterAccountCode, long? fromProjectAccountCode, long? toProjectAccountCode)
    {
        // Lines of the current fiscal year on the from subsidiary account (and on each from level
        // that is given) move to the to accounts. A level whose pair is both null is left as it
        // is; a level with any code given takes the to code, so a null to code clears it.
        const string sql = @"UPDATE Rz SET
   CodeMoain = @ToSubsidiaryAccountCode,
   Tf4 = CASE WHEN @FromDetailAccountCode IS NULL AND @ToDetailAccountCode IS NULL THEN Rz.Tf4 ELSE @ToDetailAccountCode END,
   MHazineh = CASE WHEN @FromCostCenterAccountCode IS NULL AND @ToCostCenterAccountCode IS NULL THEN Rz.MHazineh ELSE @ToCostCenterAccountCode END,
   Project = CASE WHEN @FromProjectAccountCode IS NULL AND @ToProjectAccountCode IS NULL THEN Rz.Project ELSE @ToProjectAccountCode END
FROM Trs_Rizsanad Rz
INNER JOIN Trs_SanadS S ON S.Code = Rz.CodeSanadS
WHERE S.SalMali = @FiscalYear
  AND Rz.CodeMoain = @FromSubsidiaryAccountCode
  AND (@FromDetailAccountCode IS NULL OR Rz.Tf4 = @FromDetailAccountCode)
  AND (@FromCostCenterAccountCode IS NULL OR Rz.MHazineh = @FromCostCenterAccountCode)
  AND (@FromProjectAccountCode IS NULL OR Rz.Project = @FromProjectAccountCode)";

        await _connectionContext.ExecuteAsync(sql, new
        {
            FiscalYear = CurrentYear,
            FromSubsidiaryAccountCode = fromSubsidiaryAccountCode,
            ToSubsidiaryAccountCode = toSubsidiaryAccountCode,
            FromDetailAccountCode = fromDetailAccountCode,
            ToDetailAccountCode = toDetailAccountCode,
            FromCostCenterAccountCode = fromCostCenterAccountCode,
            ToCostCenterAccountCode = toCostCenterAccountCode,
            FromProjectAccountCode = fromProjectAccountCode,
            ToProjectAccountCode = toProjectAccountCode
        });
    }

    public async Task DeleteAsync(IEnumerable<long> serials)
    {
        // Lines go before their headers, so no line is left pointing at a deleted document.
        var serialList = serials.ToList();
        var itemCodes = (await _connectionContext.QueryAsync<long>(
            "SELECT CodeRiz FROM Trs_Rizsanad WHERE CodeSanadS IN @Serials", new { Serials = serialList })).ToList();

        if (itemCodes.Count > 0)
        {
            await DeleteItemsAsync(itemCodes);
        }

        await _connectionContext.ExecuteAsync("DELETE Trs_SanadS WHERE Code IN @Serials", new { Serials = serialList });
    }
    #endregion

    #region Documents
    public async Task<ResultSet<TreasuryDocumentHeaderDto>> GetAllAsync(short fiscalYear, bool onlyTrs = false, int? issuerUserCode = null,
        IEnumerable<TrsOperationType>? trsOperationType = null, long? branchCode = null,
        DateTime? fromDate = null, DateTime? toDate = null, long? fromNumber = null, long? toNumber = null, bool? isConfirm = null,
        ShopSystemType? subSystem = null, string? selectedSerials = null, string? filter = null, string? sort = null,
        int pageNo = -1, string? fields = null)
    {
        var (sql, param) = GetHeaderSql(fiscalYear, onlyTrs, issuerUserCode, trsOperationType, branchCode, fromDate, toDate,
            fromNumber, toNumber, isConfirm, subSystem, selectedSerials);

        return await GetAllAsync<TreasuryDocumentHeaderDto>(sql, filter, pageNo, sort, fields, param);
    }

    public async Task<TreasuryDocumentActionDto> GetActionAsync(string actionFooter, short fiscalYear, bool onlyTrs = false,
        int? issuerUserCode = null, IEnumerable<TrsOperationType>? trsOperationType = null, long? branchCode = null,
        DateTime? fromDate = null, DateTime? toDate = null, long? fromNumber = null, long? toNumber = null,
        bool? isConfirm = null, ShopSystemType? subSystem = null, string? selectedSerials = null, string? filter = null)
    {
        // The footer runs over the same rows as GetAllAsync.
        var (sql, param) = GetHeaderSql(fiscalYear, onlyTrs, issuerUserCode, trsOperationType, branchCode, fromDate, toDate,
            fromNumber, toNumber, isConfirm, subSystem, selectedSerials);

        return await GetActionFooterAsync<TreasuryDocumentActionDto>(actionFooter, sql, filter!, param);
    }

    public async Task<TreasuryDocumentDto> GetAsync(long serial, string? filter = null, string? sort = null, TrsOperationType? operationType = null)
    {
        // With an operation type, a document without a line of that type counts as not found.
        var sql = $@"SELECT
   Serial = S.Code,
   Number = S.CodeAtfSanad,
   [Date] = S.Datem,
   Summary = S.Summery,
   IsConfirmed = ISNULL(S.IsConfirmed, 0),
   AccDocumentNumber = S.CodeHs_Sanad,
   S.IssuerUserCode,
   FiscalYear = S.SalMali,
   SubSystemCode = CAST(S.SubSystem AS tinyint)
FROM Trs_SanadS S WITH(NOLOCK)
WHERE S.Code = @Serial
{(operationType.HasValue ? "AND EXISTS (SELECT 1 FROM Trs_Rizsanad R WHERE R.CodeSanadS = S.Code AND R.CodeNoeAmaliyat = @TrsOperationType)" : "")}";

        // An unknown serial gives null, which the callers test for.
        var result = await _connectionContext.QueryFirstOrDefaultAsync<TreasuryDocumentDto>(sql,
            new { Serial = serial, TrsOperationType = (int?)operationType });
        if (result == null)
        {
            return null!;
        }

        // The lines can be narrowed to one operation type, as the receipt and payment views do.
        result.Items = (await GetAllItemsAsync(serial, operationType, filter, sort)).Result;

        return result;
    }

    public async Task<ResultSet<TreasuryDocumentItemDto>> GetAllItemsAsync(long? serial, TrsOperationType? trsOperationType = null,
        string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Without a serial the lines of every document of the current fiscal year are listed.
        // Lines come in the order they were stored (the leading line first) unless a sort is given.
        var sql = $@"SELECT
   Code = L.CodeRiz,
   BankAccountCode = L.CodeBank,
   L.BankAccountName,
   CashDeskCode = L.CodeSandog,
   L.CashDeskName,
   CorrespondentCode = L.CodeTarafHesab,
   L.CorrespondentName,
   CostIncomeTypeCode = L.CodeHazinehDaramad,
   L.CostIncomeTypeName,
   SubsidiaryAccountCode = L.CodeMoain,
   L.SubsidiaryAccountName,
   DetailAccountCode = L.Tf4,
   L.DetailAccountName,
   CostCenterAccountCode = L.MHazineh,
   L.CostCenterAccountName,
   ProjectAccountCode = L.Project,
   L.ProjectAccountName,
   Amount = L.Currency,
   BaseAmount = L.Mablagh,
   CurrencyTypeCode = L.CodeArz,
   CurrencyTypeName = Cu.Name,
   CurrencyTypeDecimalCount = Cu.DecimalCount,
   CurrencyRate = L.ZaribArz,
   ChequeDate = C.Date_VosulM,
   ChequeNumber = CAST(C.Chk_No AS nvarchar(50)),
   ChequeSayadId = C.SayadId,
   ChequeType = C.CheckType,
   ChequeCode = C.Code,
   ChequeSummary = C.ChkTozihat,
   ChequePhoneNo = C.TelCheck,
   BankName = C.NameBank,
   ChequeBookCode = C.Code_Dastachak,
   ChequeBookName = D.Name,
   LinkCode = L.CodeLinkRiz,
   TrsOperationTypeCode = L.CodeNoeAmaliyat,
   TrsOperationTypeName = {GetOperationTypeNameSql("L.CodeNoeAmaliyat")},
   TrackingCode = L.Code_Paygri,
   TrackingDate = L.Date_Paygri,
   Summary = L.Sumery,
   L.Commission,
   AccountName = L.AssignorName,
   FromTo = Ot.AssignorName,
   ChequeDateLocal = dbo.GN_FN_FarsiDate(C.Date_VosulM),
   L.CashFlowCode
FROM ({LineSql}) L
INNER JOIN Trs_SanadS S WITH(NOLOCK) ON S.Code = L.CodeSanadS
LEFT JOIN ({LineSql}) Ot ON Ot.CodeRiz = L.CodeLinkRiz OR Ot.CodeLinkRiz = L.CodeRiz
LEFT JOIN HS_Arzha Cu WITH(NOLOCK) ON Cu.Code = L.CodeArz
LEFT JOIN CHAK C WITH(NOLOCK) ON C.Code = L.Code_Chek
LEFT JOIN DASTACHAK D WITH(NOLOCK) ON D.Code = C.Code_Dastachak
WHERE 1=1
{(serial.HasValue ? "AND L.CodeSanadS = @Serial" : "AND S.SalMali = @FiscalYear")}
{(trsOperationType.HasValue ? "AND L.CodeNoeAmaliyat = @TrsOperationType" : "")}";

        return await GetAllAsync<TreasuryDocumentItemDto>(sql, filter, pageNo, sort.IsEmpty() ? "Code" : sort, param: new
        {
            Serial = serial,
            FiscalYear = CurrentYear,
            TrsOperationType = (int?)trsOperationType
        });
    }

    public async Task<IEnumerable<TreasuryDocumentHeaderLiteDto>> GetAllHeaderAsync(IEnumerable<long> serials, short fiscalYear = 0)
    {
        // A fiscal year of zero reads the documents of any year.
        const string sql = @"SELECT
   AccDocumentNumber = ISNULL(CodeHs_Sanad, 0),
   FiscalYear = SalMali,
   IsConfirmed = ISNULL(IsConfirmed, 0),
   Serial = Code,
   Number = CodeAtfSanad
FROM Trs_SanadS WITH(NOLOCK)
WHERE Code IN @Serials
  AND (@FiscalYear = 0 OR SalMali = @FiscalYear)";

        return await _connectionContext.QueryAsync<TreasuryDocumentHeaderLiteDto>(sql, new { Serials = serials.ToList(), FiscalYear = fiscalYear });
    }

    public async Task<long> GetMaxNumberAsync()
    {
        // The next free number of the current fiscal year; a preview, not a reservation.
        const string sql = "SELECT ISNULL(MAX(CodeAtfSanad),0)+1 FROM Trs_SanadS WITH(NOLOCK) WHERE SalMali = @FiscalYear";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { FiscalYear = CurrentYear });
    }

    public async Task<long> GetCountAsync(DateTime? fromDate, DateTime? toDate, long? serial = null)
    {
        // Counts documents dated within the range, both ends included by day. The given serial
        // (the document being edited) is not counted.
        const string sql = @"SELECT COUNT(*)
FROM Trs_SanadS WITH(NOLOCK)
WHERE (@FromDate IS NULL OR CAST(Datem AS date) >= CAST(@FromDate AS date))
  AND (@ToDate IS NULL OR CAST(Datem AS date) <= CAST(@ToDate AS date))
  AND (@Serial IS NULL OR Code <> @Serial)";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { FromDate = fromDate, ToDate = toDate, Serial = serial });
    }

    public async Task<long> GetChequeOpeningSerialAsync()
    {
        // The cheque opening document is the one of type 2 in the current fiscal year; 0 when
        // there is none.
        const string sql = "SELECT TOP 1 Code FROM Trs_SanadS WITH(NOLOCK) WHERE SalMali = @FiscalYear AND Type = 2 ORDER BY Code";

        return await _connectionContext.ExecuteScalarAsync<long?>(sql, new { FiscalYear = CurrentYear }) ?? 0;
    }

    public async Task<bool> IsNumberExistsAsync(long number, long? serial = null)
    {
        const string sql = @"SELECT COUNT(*)
FROM Trs_SanadS WITH(NOLOCK)
WHERE SalMali = @FiscalYear
  AND CodeAtfSanad = @Number
  AND (@Serial IS NULL OR Code <> @Serial)";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { FiscalYear = CurrentYear, Number = number, Serial = serial }) > 0;
    }

    public async Task<IEnumerable<long>> GetLinkedDocumentNumbersAsync(IEnumerable<long> serials)
    {
        // Serials of the given documents whose lines another document's lines are based on.
        const string sql = @"SELECT DISTINCT Rz.CodeSanadS
FROM Trs_Rizsanad Rz WITH(NOLOCK)
INNER JOIN Trs_Rizsanad Nx WITH(NOLOCK) ON Nx.BaseCode = Rz.CodeRiz
WHERE Rz.CodeSanadS IN @Serials
  AND Nx.CodeSanadS NOT IN @Serials";

        return await _connectionContext.QueryAsync<long>(sql, new { Serials = serials.ToList() });
    }

    public async Task<IEnumerable<long>> GetLinkSaleSystemAsync(IEnumerable<long> serials)
    {
        // Documents issued from the sales system as the settlement of an invoice.
        const string sql = "SELECT DISTINCT Id_SanadTrs FROM Factor_TasvehTrs WITH(NOLOCK) WHERE Id_SanadTrs IN @Serials";

        return await _connectionContext.QueryAsync<long>(sql, new { Serials = serials.ToList() });
    }

    public async Task<IEnumerable<long>> GetLinkSaleSystemPosAsync(IEnumerable<long> serials)
    {
        // Documents issued when a POS cash desk was closed, for its sales or its returns.
        const string sql = @"SELECT Id_TrsSanad FROM Sl_PosSystemOpenClose WITH(NOLOCK) WHERE Id_TrsSanad IN @Serials
UNION
SELECT Id_TrsSanadRet FROM Sl_PosSystemOpenClose WITH(NOLOCK) WHERE Id_TrsSanadRet IN @Serials";

        return await _connectionContext.QueryAsync<long>(sql, new { Serials = serials.ToList() });
    }
    #endregion

    #region Cheques
    public async Task<ResultSet<ChequeDto>> GetAllChequeAsync(bool isChequeIn, IEnumerable<TrsOperationType>? trsOperationTypes = null, bool? isGaurantee = null,
        short? year = null, DateTime? endSalMali = null,
        string? selectionCriteria = null, string? filter = null, string? sort = null, int pageNo = -1)
    {
        var (sql, param) = GetChequeSql(isChequeIn, trsOperationTypes, isGaurantee, year, endSalMali, selectionCriteria);

        return await GetAllAsync<ChequeDto>(sql, filter, pageNo, sort, param: param);
    }

    public async Task<ChequeActionDto> GetChequeActionAsync(string actionFooter, bool isChequeIn, IEnumerable<TrsOperationType>? trsOperationTypes = null,
        bool? isGaurantee = null, short? fiscalYear = null, DateTime? documentToDate = null, string? selectionCriteria = null, string? filter = null)
    {
        // The footer runs over the same rows as GetAllChequeAsync.
        var (sql, param) = GetChequeSql(isChequeIn, trsOperationTypes, isGaurantee, fiscalYear, documentToDate, selectionCriteria);

        return await GetActionFooterAsync<ChequeActionDto>(actionFooter, sql, filter!, param);
    }

    public async Task<ResultSet<ChequeOutLiteDto>> GetAllChequeOutAsync(IEnumerable<long>? serials = null, IEnumerable<long>? articleCodes = null,
        long? chequeBookCode = null, DateTime? date = null, DateTime? fromDate = null, DateTime? toDate = null,
        bool? includeCanceledCheques = null, string? filter = null, string? sort = null, int pageNo = -1)
    {
        // serials are treasury document serials and articleCodes line codes: a cheque matches when
        // one of its lines does. date picks one due date; fromDate and toDate a range, each end
        // included by day. Cancelled cheques are left out unless asked for.
        var sql = $@"SELECT
   C.Code,
   Number = CAST(C.Chk_No AS nvarchar(50)),
   [Date] = C.Date_VosulM,
   DateLocal = dbo.GN_FN_FarsiDate(C.Date_VosulM),
   ChequeBookCode = C.Code_Dastachak,
   ChequeBookName = D.Name,
   CorrespondentCode = C.Code_TarafH,
   CorrespondentName = Th.FullNameFamil,
   CorrespondentMobileNo = Th.MobileNo,
   CorrespondentEmail = Th.Email,
   CorrespondentNationalCode = Th.CodeMelli,
   Amount = C.Mablagh,
   Summary = C.ChkTozihat,
   D.PrintForm,
   BankAccountCode = D.Code_Bank,
   BankAccountName = Bn.Name
FROM CHAK C WITH(NOLOCK)
LEFT JOIN DASTACHAK D WITH(NOLOCK) ON D.Code = C.Code_Dastachak
LEFT JOIN Bank Bn WITH(NOLOCK) ON Bn.Code = D.Code_Bank
LEFT JOIN TarafHV Th WITH(NOLOCK) ON Th.Code = C.Code_TarafH
WHERE C.chek_in = 0
{(serials != null ? "AND EXISTS (SELECT 1 FROM Trs_Rizsanad R WHERE R.Code_Chek = C.Code AND R.CodeSanadS IN @Serials)" : "")}
{(articleCodes != null ? "AND EXISTS (SELECT 1 FROM Trs_Rizsanad R WHERE R.Code_Chek = C.Code AND R.CodeRiz IN @ArticleCodes)" : "")}
{(chequeBookCode.HasValue ? "AND C.Code_Dastachak = @ChequeBookCode" : "")}
{(date.HasValue ? "AND CAST(C.Date_VosulM AS date) = CAST(@Date AS date)" : "")}
{(fromDate.HasValue ? "AND CAST(C.Date_VosulM AS date) >= CAST(@FromDate AS date)" : "")}
{(toDate.HasValue ? "AND CAST(C.Date_VosulM AS date) <= CAST(@ToDate AS date)" : "")}
{(includeCanceledCheques == true ? "" : $"AND NOT EXISTS (SELECT 1 FROM Trs_Rizsanad R WHERE R.Code_Chek = C.Code AND R.CodeNoeAmaliyat = {(int)TrsOperationType.PaymentChequeCanceled})")}";

        return await GetAllAsync<ChequeOutLiteDto>(sql, filter, pageNo, sort, param: new
        {
            Serials = serials?.ToList(),
            ArticleCodes = articleCodes?.ToList(),
            ChequeBookCode = chequeBookCode,
            Date = date,
            FromDate = fromDate,
            ToDate = toDate
        });
    }

    public async Task<ResultSet<ChequeInLiteDto>> GetAllChequeInAsync(IEnumerable<long>? serials = null, IEnumerable<long>? articleCodes = null, DateTime? date = null)
    {
        var sql = $@"{ChequeInLiteSql}
{(serials != null ? "AND EXISTS (SELECT 1 FROM Trs_Rizsanad R WHERE R.Code_Chek = C.Code AND R.CodeSanadS IN @Serials)" : "")}
{(articleCodes != null ? "AND EXISTS (SELECT 1 FROM Trs_Rizsanad R WHERE R.Code_Chek = C.Code AND R.CodeRiz IN @ArticleCodes)" : "")}
{(date.HasValue ? "AND CAST(C.Date_VosulM AS date) = CAST(@Date AS date)" : "")}";

        return await GetAllAsync<ChequeInLiteDto>(sql, param: new
        {
            Serials = serials?.ToList(),
            ArticleCodes = articleCodes?.ToList(),
            Date = date
        });
    }

    public async Task<ResultSet<ReceivedChequeByMaturityDateDto>> GetReceiptChequeByMaturityDateAsync(string maturityDateLocal)
    {
        // The local date is compared as text with the local form of the due date. Cheques already
        // cashed or handed back to their owner are left out.
        var sql = $@"{ChequeInLiteSql}
AND dbo.GN_FN_FarsiDate(C.Date_VosulM) = @MaturityDateLocal
AND NOT EXISTS (
   SELECT 1 FROM Trs_Rizsanad R
   WHERE R.Code_Chek = C.Code
     AND R.CodeNoeAmaliyat IN ({(int)TrsOperationType.ChequeToBankDirect},{(int)TrsOperationType.ChequeDuringCashDeclaration},{(int)TrsOperationType.ChequeToCashDeskDirect},{(int)TrsOperationType.ChequeToOwner}))";

        return await GetAllAsync<ReceivedChequeByMaturityDateDto>(sql, param: new { MaturityDateLocal = maturityDateLocal });
    }

    public async Task<IEnumerable<ChequeTurnoverDto>> GetChequeInTurnoverAsync(long chequeCode)
        => await GetChequeTurnoverAsync(chequeCode, true);

    public async Task<IEnumerable<ChequeTurnoverDto>> GetChequeOutTurnoverAsync(long chequeCode)
        => await GetChequeTurnoverAsync(chequeCode, false);

    public async Task<long> GetLastChequeOperationDocumentSerialAsync(long chequeCode, bool isChequeIn)
    {
        // The document of the cheque's latest line; 0 when the cheque has none.
        const string sql = @"SELECT TOP 1 Rz.CodeSanadS
FROM Trs_Rizsanad Rz WITH(NOLOCK)
INNER JOIN CHAK C WITH(NOLOCK) ON C.Code = Rz.Code_Chek
WHERE C.Code = @ChequeCode
  AND C.chek_in = @IsChequeIn
ORDER BY Rz.CodeRiz DESC";

        return await _connectionContext.ExecuteScalarAsync<long?>(sql, new { ChequeCode = chequeCode, IsChequeIn = isChequeIn }) ?? 0;
    }

    public async Task<bool> IsChequeIssuedAsync(long chequeBookCode, long chequeNumber)
    {
        const string sql = "SELECT COUNT(*) FROM CHAK WITH(NOLOCK) WHERE chek_in = 0 AND Code_Dastachak = @ChequeBookCode AND Chk_No = @ChequeNumber";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { ChequeBookCode = chequeBookCode, ChequeNumber = chequeNumber }) > 0;
    }

    public async Task<IEnumerable<CodeNameModel>> GetBankNamesAsync()
    {
        // The bank names written on received cheques, each once, numbered in name order.
        const string sql = @"SELECT
   Code = ROW_NUMBER() OVER (ORDER BY NameBank),
   Name = NameBank
FROM (
   SELECT DISTINCT NameBank = LTRIM(RTRIM(NameBank))
   FROM CHAK WITH(NOLOCK)
   WHERE chek_in = 1
     AND LEN(LTRIM(RTRIM(ISNULL(NameBank, '')))) > 0
) T";

        return await _connectionContext.QueryAsync<CodeNameModel>(sql);
    }
    #endregion

    #region Links
    public async Task<bool> HasLinkFiscalYearAsync(short fiscalYear)
        => await ExistsAsync("SELECT COUNT(*) FROM Trs_SanadS WITH(NOLOCK) WHERE SalMali = @Code", fiscalYear);

    public async Task<bool> HasLinkCorrespondentAsync(long correspondentCode)
        => await ExistsAsync("SELECT COUNT(*) FROM Trs_Rizsanad WITH(NOLOCK) WHERE CodeTarafHesab = @Code", correspondentCode);

    public async Task<bool> HasLinkCorrespondentWithChequeAsync(long correspondentCode)
        => await ExistsAsync("SELECT COUNT(*) FROM CHAK WITH(NOLOCK) WHERE Code_TarafH = @Code", correspondentCode);

    public async Task<bool> HasLinkChequeBookAsync(long chequeBookCode)
        => await ExistsAsync("SELECT COUNT(*) FROM CHAK WITH(NOLOCK) WHERE Code_Dastachak = @Code", chequeBookCode);

    public async Task<bool> HasLinkCostIncomeAsync(long costIncomeCode)
        => await ExistsAsync("SELECT COUNT(*) FROM Trs_Rizsanad WITH(NOLOCK) WHERE CodeHazinehDaramad = @Code", costIncomeCode);

    public async Task<bool> HasLinkCashDeskAsync(long cashDeskCode)
        => await ExistsAsync("SELECT COUNT(*) FROM Trs_Rizsanad WITH(NOLOCK) WHERE CodeSandog = @Code", cashDeskCode);

    public async Task<bool> HasLinkBankAccountAsync(long bankAccountCode)
        => await ExistsAsync("SELECT COUNT(*) FROM Trs_Rizsanad WITH(NOLOCK) WHERE CodeBank = @Code", bankAccountCode);

    public async Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode)
        => await ExistsAsync("SELECT COUNT(*) FROM Trs_Rizsanad WITH(NOLOCK) WHERE CodeMoain = @Code", subsidiaryAccountCode);

    public async Task<bool> HasLinkUserAsync(int userCode)
        => await ExistsAsync("SELECT COUNT(*) FROM Trs_SanadS WITH(NOLOCK) WHERE IssuerUserCode = @Code", userCode);

    /// <summary>
    /// True when a later line is based on this line or, for a leading line, on its linked line: the
    /// cheque has gone on to another operation.
    /// </summary>
    public async Task<bool> HasLinkItemAsync(long itemCode)
        => await ExistsAsync(@"SELECT COUNT(*)
FROM Trs_Rizsanad WITH(NOLOCK)
WHERE BaseCode = @Code
   OR BaseCode IN (SELECT CodeRiz FROM Trs_Rizsanad WITH(NOLOCK) WHERE CodeLinkRiz = @Code)", itemCode);
    #endregion

    #region Log
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // Without login info the entry is written with user code 0.
        await InsertGeneralLogAsync(description,
            operationName,
            _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
            keyValue,
            "Serial",
            _translate.GetValue("سند خزانه"));
    }

    public async Task InsertLogAsync(string logContent, string operationName)
        => await InsertLogAsync(logContent, operationName, "");
    #endregion

    #region Utilities
    /// <summary>
    /// One row per line with the names of its assignor and accounts. AssignorName is the name of
    /// whichever side the line names: bank account, cash desk, correspondent, cost/income heading,
    /// or else its subsidiary account.
    /// </summary>
    private const string LineSql = @"SELECT Rz.*,
   BankAccountName = Bn.Name,
   CashDeskName = Sn.NameMasul,
   CorrespondentName = Th.FullNameFamil,
   CostIncomeTypeName = Hd.Name,
   SubsidiaryAccountName = Mo.Name,
   DetailAccountName = Tf4.Name,
   CostCenterAccountName = TfMh.Name,
   ProjectAccountName = TfPr.Name,
   AssignorName = COALESCE(Bn.Name, Sn.NameMasul, Th.FullNameFamil, Hd.Name, Mo.Name)
FROM Trs_Rizsanad Rz WITH(NOLOCK)
LEFT JOIN Bank Bn WITH(NOLOCK) ON Bn.Code = Rz.CodeBank
LEFT JOIN Khz_Sandogh Sn WITH(NOLOCK) ON Sn.Code = Rz.CodeSandog
LEFT JOIN TarafHV Th WITH(NOLOCK) ON Th.Code = Rz.CodeTarafHesab
LEFT JOIN Trs_Hazineh_Daramad Hd WITH(NOLOCK) ON Hd.Code = Rz.CodeHazinehDaramad
LEFT JOIN TblMoain Mo WITH(NOLOCK) ON Mo.Code = Rz.CodeMoain
LEFT JOIN TblTafzili Tf4 WITH(NOLOCK) ON Tf4.Code = Rz.Tf4
LEFT JOIN TblTafzili TfMh WITH(NOLOCK) ON TfMh.Code = Rz.MHazineh
LEFT JOIN TblTafzili TfPr WITH(NOLOCK) ON TfPr.Code = Rz.Project";

    /// <summary>
    /// Received cheques in their short form; callers add their own AND conditions.
    /// </summary>
    private const string ChequeInLiteSql = @"SELECT
   C.Code,
   Number = CAST(C.Chk_No AS nvarchar(50)),
   [Date] = C.Date_VosulM,
   DateLocal = dbo.GN_FN_FarsiDate(C.Date_VosulM),
   CorrespondentCode = C.Code_TarafH,
   CorrespondentName = Th.FullNameFamil,
   CorrespondentMobileNo = Th.MobileNo,
   CorrespondentEmail = Th.Email,
   Amount = C.Mablagh,
   Summary = C.ChkTozihat
FROM CHAK C WITH(NOLOCK)
LEFT JOIN TarafHV Th WITH(NOLOCK) ON Th.Code = C.Code_TarafH
WHERE C.chek_in = 1";

    /// <summary>The operation types whose To line leads, as a SQL list.</summary>
    private static string ToLeadSql => string.Join(",", TreasuryDocument.ToLeadOperations.Select(x => (int)x));

    private async Task<bool> ExistsAsync(string sql, long code)
        => await _connectionContext.ExecuteScalarAsync<long>(sql, new { Code = code }) > 0;

    /// <summary>
    /// Writes the lines of a stored header. New lines (code zero or less) get MAX+1 codes, and a linked
    /// line's temporary link is replaced by the code its leading line received. A linked line of a
    /// kept operation comes with a temporary code; it takes over the stored line linked to its
    /// leading line.
    /// </summary>
    private async Task SaveItemsAsync(TreasuryDocument entity)
    {
        var storedCodes = new Dictionary<long, long>();
        var savedCheques = new HashSet<TrsChequeDto>(ReferenceEqualityComparer.Instance);

        foreach (var item in entity.Items)
        {
            if (item.LinkCode.HasValue && storedCodes.TryGetValue(item.LinkCode.Value, out var fromCode))
            {
                item.LinkCode = fromCode;
            }

            var chequeCode = await SaveChequeAsync(item, savedCheques);

            if (item.Code <= 0 && item.LinkCode > 0)
            {
                var storedToCode = await _connectionContext.ExecuteScalarAsync<long?>(
                    "SELECT TOP 1 CodeRiz FROM Trs_Rizsanad WHERE CodeSanadS = @Serial AND CodeLinkRiz = @LinkCode",
                    new { entity.Serial, item.LinkCode });
                if (storedToCode > 0)
                {
                    item.Code = storedToCode.Value;
                }
            }

            if (item.Code > 0)
            {
                await UpdateItemAsync(item, entity.Serial, chequeCode);
            }
            else
            {
                var temporaryCode = item.Code;
                await InsertItemAsync(item, entity.Serial, chequeCode);
                storedCodes[temporaryCode] = item.Code;
            }
        }
    }

    private async Task InsertItemAsync(TreasuryDocumentItem item, long serial, long? chequeCode)
    {
        // The line key comes from MAX(CodeRiz)+1 over the whole table and is copied back to
        // item.Code through the output parameter.
        const string sql = @"SET @CodeRiz = (SELECT ISNULL(MAX(CodeRiz),0)+1 FROM Trs_Rizsanad WITH(NOLOCK))
INSERT INTO Trs_Rizsanad(
   CodeRiz,
   CodeSanadS,
   CodeLinkRiz,
   CodeNoeAmaliyat,
   CodeBank,
   CodeSandog,
   CodeTarafHesab,
   CodeHazinehDaramad,
   CodeMoain,
   Tf4,
   MHazineh,
   Project,
   Currency,
   Mablagh,
   CodeArz,
   ZaribArz,
   Commission,
   BaseCode,
   Code_Paygri,
   Date_Paygri,
   Sumery,
   Code_Chek,
   CashFlowCode)
VALUES(
   @CodeRiz,
   @CodeSanadS,
   @CodeLinkRiz,
   @CodeNoeAmaliyat,
   @CodeBank,
   @CodeSandog,
   @CodeTarafHesab,
   @CodeHazinehDaramad,
   @CodeMoain,
   @Tf4,
   @MHazineh,
   @Project,
   @Currency,
   @Mablagh,
   @CodeArz,
   @ZaribArz,
   @Commission,
   @BaseCode,
   @Code_Paygri,
   @Date_Paygri,
   @Sumery,
   @Code_Chek,
   @CashFlowCode)";

        var param = GetItemParameters(item, serial, chequeCode);
        await _connectionContext.ExecuteAsync(sql, param);
        item.Code = param.Get<long>("CodeRiz");
    }

    private async Task UpdateItemAsync(TreasuryDocumentItem item, long serial, long? chequeCode)
    {
        // The CodeSanadS condition stops a line of another document from being changed here.
        const string sql = @"UPDATE Trs_Rizsanad SET
   CodeLinkRiz = @CodeLinkRiz,
   CodeNoeAmaliyat = @CodeNoeAmaliyat,
   CodeBank = @CodeBank,
   CodeSandog = @CodeSandog,
   CodeTarafHesab = @CodeTarafHesab,
   CodeHazinehDaramad = @CodeHazinehDaramad,
   CodeMoain = @CodeMoain,
   Tf4 = @Tf4,
   MHazineh = @MHazineh,
   Project = @Project,
   Currency = @Currency,
   Mablagh = @Mablagh,
   CodeArz = @CodeArz,
   ZaribArz = @ZaribArz,
   Commission = @Commission,
   BaseCode = @BaseCode,
   Code_Paygri = @Code_Paygri,
   Date_Paygri = @Date_Paygri,
   Sumery = @Sumery,
   Code_Chek = @Code_Chek,
   CashFlowCode = @CashFlowCode
WHERE CodeRiz = @CodeRiz
  AND CodeSanadS = @CodeSanadS";

        await _connectionContext.ExecuteAsync(sql, GetItemParameters(item, serial, chequeCode));
    }

    private static DynamicParameters GetItemParameters(TreasuryDocumentItem item, long serial, long? chequeCode)
    {
        // The assignor's code goes to the column of its kind; a side with no assignor is given by
        // its accounts alone.
        var param = new DynamicParameters();
        param.Add("CodeRiz", item.Code, DbType.Int64, ParameterDirection.InputOutput);
        param.Add("CodeSanadS", serial);
        param.Add("CodeLinkRiz", item.LinkCode);
        param.Add("CodeNoeAmaliyat", (int)item.TrsOperationType);
        param.Add("CodeBank", item.AssignorType == AssignorType.BankAccount ? item.AssignorCode : null);
        param.Add("CodeSandog", item.AssignorType == AssignorType.CashDesk ? item.AssignorCode : null);
        param.Add("CodeTarafHesab", item.AssignorType == AssignorType.Correspondent ? item.AssignorCode : null);
        param.Add("CodeHazinehDaramad", item.AssignorType == AssignorType.CostIncomeType ? item.AssignorCode : null);
        param.Add("CodeMoain", item.Account?.SubsidiaryCode);
        param.Add("Tf4", item.Account?.DetailCode);
        param.Add("MHazineh", item.Account?.CostCenterCode);
        param.Add("Project", item.Account?.ProjectCode);
        param.Add("Currency", item.CurrencyAmount);
        param.Add("Mablagh", item.BaseAmount);
        param.Add("CodeArz", item.Currency?.CurrencyTypeCode);
        // A missing rate counts as 1, as the line's base amount takes it.
        param.Add("ZaribArz", item.Currency?.Rate ?? 1);
        param.Add("Commission", item.Commission);
        param.Add("BaseCode", item.BaseCode);
        param.Add("Code_Paygri", item.Tracking?.Code);
        param.Add("Date_Paygri", item.Tracking?.Date);
        param.Add("Sumery", item.Summary);
        param.Add("Code_Chek", chequeCode);
        param.Add("CashFlowCode", item.CashFlowCode);
        return param;
    }

    /// <summary>
    /// Stores the cheque a line moves and returns its code. Both lines of an operation share one
    /// cheque object, so it is written once: a cheque without a code is added to CHAK and the code
    /// is kept on the object; a stored cheque is rewritten only by the operation that brings it in
    /// (receive or payment), later operations only point at it.
    /// </summary>
    private async Task<long?> SaveChequeAsync(TreasuryDocumentItem item, HashSet<TrsChequeDto> savedCheques)
    {
        TrsChequeDto? cheque = (TrsChequeDto?)item.ChequeIn ?? item.ChequeOut;
        if (cheque == null)
        {
            return null;
        }

        if (savedCheques.Add(cheque))
        {
            var isChequeIn = item.ChequeIn != null;
            var operationType = (TrsOperationType)item.TrsOperationType;
            var isOrigin = operationType == TrsOperationType.Receive || operationType == TrsOperationType.Payment;

            var param = new DynamicParameters();
            param.Add("Code", cheque.Code ?? 0, DbType.Int64, ParameterDirection.InputOutput);
            param.Add("IsChequeIn", isChequeIn);
            param.Add("Number", cheque.Number);
            param.Add("SayadId", cheque.SayadId);
            param.Add("Date", cheque.Date);
            param.Add("CorrespondentCode", cheque.CorrespondentCode);
            param.Add("ChequeBookCode", item.ChequeOut?.ChequeBookCode);
            param.Add("Type", cheque.Type);
            param.Add("BankName", item.ChequeIn?.BankName);
            param.Add("PhoneNo", item.ChequeIn?.PhoneNo);
            param.Add("Summary", cheque.Summary);
            param.Add("IsBounced", item.ChequeIn?.IsBounced ?? false);
            param.Add("Amount", item.BaseAmount);

            if (cheque.Code is null or <= 0)
            {
                const string insertSql = @"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM CHAK WITH(NOLOCK))
INSERT INTO CHAK(
   Code,
   chek_in,
   Chk_No,
   SayadId,
   Date_VosulM,
   Code_TarafH,
   Code_Dastachak,
   CheckType,
   NameBank,
   TelCheck,
   ChkTozihat,
   IsBounced,
   Mablagh)
VALUES(
   @Code,
   @IsChequeIn,
   @Number,
   @SayadId,
   @Date,
   @CorrespondentCode,
   @ChequeBookCode,
   @Type,
   @BankName,
   @PhoneNo,
   @Summary,
   @IsBounced,
   @Amount)";

                await _connectionContext.ExecuteAsync(insertSql, param);
                cheque.Code = param.Get<long>("Code");
            }
            else if (isOrigin)
            {
                const string updateSql = @"UPDATE CHAK SET
   Chk_No = @Number,
   SayadId = @SayadId,
   Date_VosulM = @Date,
   Code_TarafH = @CorrespondentCode,
   Code_Dastachak = @ChequeBookCode,
   CheckType = @Type,
   NameBank = @BankName,
   TelCheck = @PhoneNo,
   ChkTozihat = @Summary,
   IsBounced = @IsBounced,
   Mablagh = @Amount
WHERE Code = @Code
  AND chek_in = @IsChequeIn";

                await _connectionContext.ExecuteAsync(updateSql, param);
            }
        }

        return cheque.Code;
    }

    /// <summary>
    /// Removes lines by code, and then the cheques only those lines pointed at, so a cheque
    /// brought in by a removed receive or payment does not stay behind.
    /// </summary>
    private async Task DeleteItemsAsync(IEnumerable<long> itemCodes)
    {
        var codes = itemCodes.ToList();
        var chequeCodes = (await _connectionContext.QueryAsync<long>(
            "SELECT DISTINCT Code_Chek FROM Trs_Rizsanad WHERE CodeRiz IN @Codes AND Code_Chek IS NOT NULL", new { Codes = codes })).ToList();

        await _connectionContext.ExecuteAsync("DELETE Trs_Rizsanad WHERE CodeRiz IN @Codes", new { Codes = codes });

        if (chequeCodes.Count > 0)
        {
            const string sql = @"DELETE CHAK
WHERE Code IN @ChequeCodes
  AND NOT EXISTS (SELECT 1 FROM Trs_Rizsanad R WHERE R.Code_Chek = CHAK.Code)";

            await _connectionContext.ExecuteAsync(sql, new { ChequeCodes = chequeCodes });
        }
    }

    /// <summary>
    /// One row per operation: the document header with its From line and its To line, whichever
    /// of them leads. A document without lines still gives one row.
    /// </summary>
    private (string Sql, DynamicParameters Param) GetHeaderSql(short fiscalYear, bool onlyTrs, int? issuerUserCode,
        IEnumerable<TrsOperationType>? trsOperationType, long? branchCode, DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isConfirm, ShopSystemType? subSystem, string? selectedSerials)
    {
        var operationTypes = trsOperationType?.Select(x => (int)x).ToList();
        var serials = selectedSerials.IsNotEmpty() ? ToCodeList(selectedSerials!) : null;

        var sql = $@"SELECT
   TrsTypeName = CASE WHEN S.Type = 2 THEN N'{Quote(_translate.GetValue("سند افتتاحیه چک"))}' ELSE N'{Quote(_translate.GetValue("سند خزانه"))}' END,
   Serial = S.Code,
   Number = S.CodeAtfSanad,
   FiscalYear = S.SalMali,
   [Date] = S.Datem,
   DateLocal = dbo.GN_FN_FarsiDate(S.Datem),
   S.RegDate,
   RegDateLocal = dbo.GN_FN_FarsiDate(S.RegDate),
   Description = S.Summery,
   [From] = Fr.AssignorName,
   [To] = Tl.AssignorName,
   Amount = ISNULL(Fr.Mablagh, 0),
   AccDocumentCode = S.CodeHs_Sanad,
   TrsOperationTypeCode = ISNULL(Fr.CodeNoeAmaliyat, 0),
   TrsOperationTypeName = ISNULL({GetOperationTypeNameSql("Fr.CodeNoeAmaliyat")}, N''),
   Summary = Fr.Sumery,
   InvoiceSerial = Ft.Factor_No,
   TransferCode = Dt.Code,
   FromCashDeskCode = Fr.CodeSandog,
   ToCashDeskCode = Tl.CodeSandog,
   FromBankCode = Fr.CodeBank,
   ToBankCode = Tl.CodeBank,
   TrackingCode = Fr.Code_Paygri,
   TrackingDate = Fr.Date_Paygri,
   IsConfirm = ISNULL(S.IsConfirmed, 0),
   IsConfirmName = CASE WHEN S.IsConfirmed = 1 THEN N'{Quote(_translate.Confirmed)}' ELSE N'{Quote(_translate.NotConfirmed)}' END,
   IssuerUserName = ISNULL(Us.UserName, N''),
   IssuerUserCode = ISNULL(S.IssuerUserCode, 0),
   ReceivedChequeCode = CASE WHEN C.chek_in = 1 THEN C.Code END,
   PaidChequeCode = CASE WHEN C.chek_in = 0 THEN C.Code END,
   CurrencyTypeName = Cu.Name,
   CurrencyCode = ISNULL(Fr.CodeArz, 0),
   SubSystemCode = CAST(ISNULL(S.SubSystem, {(int)ShopSystemType.None}) AS int),
   SubSystemName = {GetSubSystemNameSql("S.SubSystem")},
   CashFlowCode = Fr.CashFlowCode,
   CashFlowName = Cf.Name
FROM Trs_SanadS S WITH(NOLOCK)
LEFT JOIN ({LineSql}) Fr ON Fr.CodeSanadS = S.Code
   AND CASE WHEN Fr.CodeNoeAmaliyat IN ({ToLeadSql}) THEN 1 ELSE 0 END = CASE WHEN Fr.CodeLinkRiz IS NULL THEN 0 ELSE 1 END
LEFT JOIN ({LineSql}) Tl ON Tl.CodeLinkRiz = Fr.CodeRiz OR Tl.CodeRiz = Fr.CodeLinkRiz
LEFT JOIN CHAK C WITH(NOLOCK) ON C.Code = Fr.Code_Chek
LEFT JOIN HS_Arzha Cu WITH(NOLOCK) ON Cu.Code = Fr.CodeArz
LEFT JOIN Trs_CashFlow Cf WITH(NOLOCK) ON Cf.Code = Fr.CashFlowCode
LEFT JOIN LUsers Us WITH(NOLOCK) ON Us.UserCode = S.IssuerUserCode
OUTER APPLY (SELECT TOP 1 Factor_No FROM Factor_TasvehTrs WITH(NOLOCK) WHERE Id_SanadTrs = S.Code) Ft
OUTER APPLY (SELECT TOP 1 Code FROM Trs_DarkhastEnteghal WITH(NOLOCK) WHERE Id_SanadTrs = S.Code) Dt
WHERE S.SalMali = @FiscalYear
{(onlyTrs ? "AND S.SubSystem IS NULL AND NOT EXISTS (SELECT 1 FROM Factor_TasvehTrs Lf WHERE Lf.Id_SanadTrs = S.Code)" : "")}
{(issuerUserCode.HasValue ? "AND S.IssuerUserCode = @IssuerUserCode" : "")}
{(operationTypes != null && operationTypes.Count > 0 ? "AND Fr.CodeNoeAmaliyat IN @TrsOperationTypes" : "")}
{(branchCode > 0 ? @"AND EXISTS (
   SELECT 1
   FROM Trs_Rizsanad Rb
   LEFT JOIN Khz_Sandogh Kb ON Kb.Code = Rb.CodeSandog
   LEFT JOIN Bank Bb ON Bb.Code = Rb.CodeBank
   INNER JOIN TblTafzili Tb ON Tb.Code = ISNULL(Kb.HesabNo, Bb.HesabNaghdi)
   WHERE Rb.CodeSanadS = S.Code
     AND Tb.CodeShobeh = @BranchCode)" : "")}
{(fromDate.HasValue ? "AND CAST(S.Datem AS date) >= CAST(@FromDate AS date)" : "")}
{(toDate.HasValue ? "AND CAST(S.Datem AS date) <= CAST(@ToDate AS date)" : "")}
{(fromNumber.HasValue ? "AND S.CodeAtfSanad >= @FromNumber" : "")}
{(toNumber.HasValue ? "AND S.CodeAtfSanad <= @ToNumber" : "")}
{(isConfirm.HasValue ? "AND ISNULL(S.IsConfirmed, 0) = @IsConfirm" : "")}
{(subSystem.HasValue ? "AND S.SubSystem = @SubSystem" : "")}
{(serials != null ? "AND S.Code IN @SelectedSerials" : "")}";

        var param = new DynamicParameters(new
        {
            FiscalYear = fiscalYear,
            IssuerUserCode = issuerUserCode,
            TrsOperationTypes = operationTypes,
            BranchCode = branchCode,
            FromDate = fromDate,
            ToDate = toDate,
            FromNumber = fromNumber,
            ToNumber = toNumber,
            IsConfirm = isConfirm,
            SubSystem = (int?)subSystem,
            SelectedSerials = serials
        });

        return (sql, param);
    }

    /// <summary>
    /// One row per cheque of the chosen side, at its latest operation: the linked line with the
    /// highest code, limited to documents up to the given fiscal year and date when they are
    /// given. The operation type filter applies to that latest operation.
    /// </summary>
    private (string Sql, DynamicParameters Param) GetChequeSql(bool isChequeIn, IEnumerable<TrsOperationType>? trsOperationTypes,
        bool? isGaurantee, short? year, DateTime? endSalMali, string? selectionCriteria)
    {
        var operationTypes = trsOperationTypes?.Select(x => (int)x).ToList();
        var chequeCodes = selectionCriteria.IsNotEmpty() ? ToCodeList(selectionCriteria!) : null;

        var sql = $@"SELECT
   DocumentDate = S.Datem,
   DocumentDateLocal = dbo.GN_FN_FarsiDate(S.Datem),
   DocumentSerial = S.Code,
   DocumentNumber = S.CodeAtfSanad,
   DocumentSummary = S.Summery,
   DocumentItemCode = Rz.CodeRiz,
   TrsOperationTypeCode = Rz.CodeNoeAmaliyat,
   TrsOperationTypeName = ISNULL({GetOperationTypeNameSql("Rz.CodeNoeAmaliyat")}, N''),
   Amount = Rz.Mablagh,
   ChequeCode = C.Code,
   ChequeDate = C.Date_VosulM,
   ChequeDateLocal = dbo.GN_FN_FarsiDate(C.Date_VosulM),
   ChequeNumber = CAST(C.Chk_No AS nvarchar(50)),
   ChequeStateName = {GetChequeStateNameSql("Rz.CodeNoeAmaliyat", "C.IsBounced")},
   ChequeSayadId = C.SayadId,
   ChequeAmount = Rz.Currency,
   ChequeType = ISNULL(C.CheckType, 0),
   ChequeSummary = C.ChkTozihat,
   IsChequeIn = C.chek_in,
   AccDocumentNumber = S.CodeHs_Sanad,
   CorrespondentCode = C.Code_TarafH,
   CorrespondentName = Th.FullNameFamil,
   LinkedSubsidiaryAccountCode = Rz.CodeMoain,
   CurrencyTypeCode = Rz.CodeArz,
   CurrencyTypeName = Cu.Name,
   CurrencyTypeDecimalCount = ISNULL(Cu.DecimalCount, 0),
   CurrencyRate = Rz.ZaribArz,
   BankAccountCashDeskCode = COALESCE(Rz.CodeBank, Rz.CodeSandog, Fr.CodeBank, Fr.CodeSandog),
   BankAccountCashDeskName = CASE
       WHEN Rz.CodeBank IS NOT NULL OR (Rz.CodeSandog IS NULL AND Fr.CodeBank IS NOT NULL) THEN Bn.Name
       ELSE Sn.NameMasul
   END,
   Summary = Rz.Sumery,
   NameBank = ISNULL(C.NameBank, Bc.Name)
FROM CHAK C WITH(NOLOCK)
CROSS APPLY (
   SELECT TOP 1 R.*
   FROM Trs_Rizsanad R WITH(NOLOCK)
   INNER JOIN Trs_SanadS S1 WITH(NOLOCK) ON S1.Code = R.CodeSanadS
   WHERE R.Code_Chek = C.Code
     AND R.CodeLinkRiz IS NOT NULL
     {(year.HasValue ? "AND S1.SalMali <= @Year" : "")}
     {(endSalMali.HasValue ? "AND CAST(S1.Datem AS date) <= CAST(@EndSalMali AS date)" : "")}
   ORDER BY R.CodeRiz DESC
) Rz
INNER JOIN Trs_SanadS S WITH(NOLOCK) ON S.Code = Rz.CodeSanadS
LEFT JOIN Trs_Rizsanad Fr WITH(NOLOCK) ON Fr.CodeRiz = Rz.CodeLinkRiz
LEFT JOIN Bank Bn WITH(NOLOCK) ON Bn.Code = COALESCE(Rz.CodeBank, Fr.CodeBank)
LEFT JOIN Khz_Sandogh Sn WITH(NOLOCK) ON Sn.Code = COALESCE(Rz.CodeSandog, Fr.CodeSandog)
LEFT JOIN DASTACHAK D WITH(NOLOCK) ON D.Code = C.Code_Dastachak
LEFT JOIN Bank Bc WITH(NOLOCK) ON Bc.Code = D.Code_Bank
LEFT JOIN TarafHV Th WITH(NOLOCK) ON Th.Code = C.Code_TarafH
LEFT JOIN HS_Arzha Cu WITH(NOLOCK) ON Cu.Code = Rz.CodeArz
WHERE C.chek_in = @IsChequeIn
{(operationTypes != null && operationTypes.Count > 0 ? "AND Rz.CodeNoeAmaliyat IN @TrsOperationTypes" : "")}
{(isGaurantee == true ? $"AND C.CheckType = {(int)Application.Enums.Treasury.ChequeType.Guarantee}" : "")}
{(isGaurantee == false ? $"AND ISNULL(C.CheckType, 0) <> {(int)Application.Enums.Treasury.ChequeType.Guarantee}" : "")}
{(chequeCodes != null ? "AND C.Code IN @ChequeCodes" : "")}";

        var param = new DynamicParameters(new
        {
            IsChequeIn = isChequeIn,
            TrsOperationTypes = operationTypes,
            Year = year,
            EndSalMali = endSalMali,
            ChequeCodes = chequeCodes
        });

        return (sql, param);
    }

    private async Task<IEnumerable<ChequeTurnoverDto>> GetChequeTurnoverAsync(long chequeCode, bool isChequeIn)
    {
        // One row per operation of the cheque, oldest first: the From line as From and the To
        // line as To, whichever of them leads. TrsArticleCode is the To line's code, the one a next
        // operation is based on.
        var sql = $@"SELECT
   FromCorrespondentCode = Fr.CodeTarafHesab,
   FromCorrespondentName = Fr.CorrespondentName,
   FromCashDeskCode = Fr.CodeSandog,
   FromCashDeskName = Fr.CashDeskName,
   FromBankAccountCode = Fr.CodeBank,
   FromBankAccountName = Fr.BankAccountName,
   FromSubsidiaryAccountCode = Fr.CodeMoain,
   FromSubsidiaryAccountName = Fr.SubsidiaryAccountName,
   FromDetailAccountCode = Fr.Tf4,
   FromDetailAccountName = Fr.DetailAccountName,
   FromCostCenterAccountCode = Fr.MHazineh,
   FromCostCenterAccountName = Fr.CostCenterAccountName,
   FromProjectAccountCode = Fr.Project,
   FromProjectAccountName = Fr.ProjectAccountName,
   ToCorrespondentCode = Tl.CodeTarafHesab,
   ToCorrespondentName = Tl.CorrespondentName,
   ToCashDeskCode = Tl.CodeSandog,
   ToCashDeskName = Tl.CashDeskName,
   ToBankAccountCode = Tl.CodeBank,
   ToBankAccountName = Tl.BankAccountName,
   ToSubsidiaryAccountCode = Tl.CodeMoain,
   ToSubsidiaryAccountName = Tl.SubsidiaryAccountName,
   ToDetailAccountCode = Tl.Tf4,
   ToDetailAccountName = Tl.DetailAccountName,
   ToCostCenterAccountCode = Tl.MHazineh,
   ToCostCenterAccountName = Tl.CostCenterAccountName,
   ToProjectAccountCode = Tl.Project,
   ToProjectAccountName = Tl.ProjectAccountName,
   TrsOperationType = Tl.CodeNoeAmaliyat,
   TrsOperationTypeName = ISNULL({GetOperationTypeNameSql("Tl.CodeNoeAmaliyat")}, N''),
   Amount = Tl.Currency,
   BaseAmount = Tl.Mablagh,
   ChequeDate = C.Date_VosulM,
   ChequeDateLocal = dbo.GN_FN_FarsiDate(C.Date_VosulM),
   ChequeNumber = CAST(C.Chk_No AS nvarchar(50)),
   ChequeSayadId = C.SayadId,
   ChequeType = ISNULL(C.CheckType, 0),
   ChequeCode = CAST(C.Code AS nvarchar(20)),
   ChequeSummary = C.ChkTozihat,
   Summary = Tl.Sumery,
   CurrencyTypeCode = Tl.CodeArz,
   CurrencyRate = Tl.ZaribArz,
   TrsDocumentSerial = S.Code,
   TrsDocumentNumber = S.CodeAtfSanad,
   AccDocumentNumber = ISNULL(S.CodeHs_Sanad, 0),
   TrsArticleCode = Tl.CodeRiz,
   ChequeBookCode = C.Code_Dastachak,
   [Date] = S.Datem,
   DateLocal = dbo.GN_FN_FarsiDate(S.Datem)
FROM CHAK C WITH(NOLOCK)
INNER JOIN Trs_Rizsanad Lk WITH(NOLOCK) ON Lk.Code_Chek = C.Code AND Lk.CodeLinkRiz IS NOT NULL
INNER JOIN ({LineSql}) Tl ON Tl.CodeRiz = CASE WHEN Lk.CodeNoeAmaliyat IN ({ToLeadSql}) THEN Lk.CodeLinkRiz ELSE Lk.CodeRiz END
LEFT JOIN ({LineSql}) Fr ON Fr.CodeRiz = CASE WHEN Lk.CodeNoeAmaliyat IN ({ToLeadSql}) THEN Lk.CodeRiz ELSE Lk.CodeLinkRiz END
INNER JOIN Trs_SanadS S WITH(NOLOCK) ON S.Code = Tl.CodeSanadS
WHERE C.Code = @ChequeCode
  AND C.chek_in = @IsChequeIn
ORDER BY Lk.CodeRiz";

        return await _connectionContext.QueryAsync<ChequeTurnoverDto>(sql, new { ChequeCode = chequeCode, IsChequeIn = isChequeIn });
    }

    /// <summary>
    /// The translated name of each operation type as a CASE over the given column; values with
    /// several enum names share one name.
    /// </summary>
    private string GetOperationTypeNameSql(string column)
    {
        var names = new (TrsOperationType Type, string Name)[]
        {
            (TrsOperationType.Receive, _translate.Receive),
            (TrsOperationType.Payment, _translate.Payment),
            (TrsOperationType.ChequeToBankDirect, _translate.GetValue("وصول مستقیم چک به بانک")),
            (TrsOperationType.ChequeToBankTransfer, _translate.GetValue("واگذار چک به بانک")),
            (TrsOperationType.ChequeDuringCashDeclaration, _translate.GetValue("اعلام وصول چک در جریان وصول")),
            (TrsOperationType.ChequeToCashDeskBack, _translate.GetValue("برگشت چک به صندوق")),
            (TrsOperationType.ChequeToCustomer, _translate.GetValue("خرج چک به طرف حساب")),
            (TrsOperationType.ChequeToOwner, _translate.GetValue("استرداد به صاحب چک")),
            (TrsOperationType.Transfer, _translate.Transfer),
            (TrsOperationType.ChequeToCashDeskDirect, _translate.GetValue("وصول مستقیم چک به صندوق")),
            (TrsOperationType.ChequeCost, _translate.GetValue("خرج چک بابت هزینه")),
            (TrsOperationType.ExpendedChequeToCashDeskBack, _translate.GetValue("برگشت چک خرج شده به صندوق")),
            (TrsOperationType.ChequeToCashDeskTransfer, _translate.GetValue("انتقال چک بین صندوق ها")),
            (TrsOperationType.PaymentChequeCashDeclaration, _translate.GetValue("اعلام وصول چک پرداختی")),
            (TrsOperationType.PaymentChequeCanceled, _translate.GetValue("ابطال چک پرداختی")),
            (TrsOperationType.PaymentChequeToOwner, _translate.GetValue("استرداد چک پرداختی"))
        };

        return $"CASE {column} " + string.Join(" ", names.Select(x => $"WHEN {(int)x.Type} THEN N'{Quote(x.Name)}'")) + " END";
    }

    /// <summary>
    /// The state of a cheque after its latest operation: bounced when so marked, otherwise
    /// cashed, deposited, spent, refunded, cancelled or still in hand.
    /// </summary>
    private string GetChequeStateNameSql(string operationColumn, string bouncedColumn)
    {
        return $@"CASE
       WHEN ISNULL({bouncedColumn}, 0) = 1 THEN N'{Quote(_translate.GetValue("برگشت شده"))}'
       WHEN {operationColumn} IN ({(int)TrsOperationType.ChequeToBankDirect},{(int)TrsOperationType.ChequeDuringCashDeclaration},{(int)TrsOperationType.ChequeToCashDeskDirect},{(int)TrsOperationType.PaymentChequeCashDeclaration}) THEN N'{Quote(_translate.GetValue("وصول شده"))}'
       WHEN {operationColumn} = {(int)TrsOperationType.ChequeToBankTransfer} THEN N'{Quote(_translate.GetValue("واریز شده"))}'
       WHEN {operationColumn} IN ({(int)TrsOperationType.ChequeToCustomer},{(int)TrsOperationType.ChequeCost}) THEN N'{Quote(_translate.GetValue("خرج شده"))}'
       WHEN {operationColumn} IN ({(int)TrsOperationType.ChequeToOwner},{(int)TrsOperationType.PaymentChequeToOwner}) THEN N'{Quote(_translate.GetValue("استرداد شده"))}'
       WHEN {operationColumn} = {(int)TrsOperationType.PaymentChequeCanceled} THEN N'{Quote(_translate.GetValue("ابطال شده"))}'
       ELSE N'{Quote(_translate.GetValue("در جریان"))}'
   END";
    }

    /// <summary>
    /// The translated description of each shop system as a CASE over the given column.
    /// </summary>
    private string GetSubSystemNameSql(string column)
    {
        var cases = Enum.GetValues<ShopSystemType>()
            .Where(x => x != ShopSystemType.None)
            .Select(x =>
            {
                var description = typeof(ShopSystemType).GetField(x.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? x.ToString();
                return $"WHEN {(int)x} THEN N'{Quote(_translate.GetValue(description))}'";
            });

        return $"CASE {column} {string.Join(" ", cases)} END";
    }

    private static string Quote(string? text) => (text ?? "").Replace("'", "''");

    /// <summary>
    /// Each entry is parsed as a long, so only numbers reach the query: " 5, 12,,7" gives 5, 12
    /// and 7. A non-numeric entry throws FormatException.
    /// </summary>
    private static List<long> ToCodeList(string codes)
        => codes.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(x => long.Parse(x, NumberStyles.Integer, CultureInfo.InvariantCulture))
            .ToList();
    #endregion
}
