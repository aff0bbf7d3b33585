/*
 * Reads tax definitions from Sl_Tax and works out, per product, the tax and toll rates that apply
 * for an optional date and document type. GetProductsAsync adds SQL conditions only for the
 * arguments given. The fiscal year for default rates comes from the token helper's login info, and
 * 0 is used when there is none.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;
using RENNOTIA.Valtelix.Application.Models;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class ValueAddedTaxRepository : GenericRepository, IValueAddedTaxRepository
{
    private ITokenHelper _tokenHelper;

    public ValueAddedTaxRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
    }

    public async Task<CodeNameModel?> GetAsync(int code)
    {
        var sql = $@"SELECT Code
      ,Name
  FROM Sl_Tax
 WHERE Code = {code}";
        // Yields null when no tax has the code.
        return await _connectionContext.QueryFirstOrDefaultAsync<CodeNameModel>(sql);
    }

    public async Task GetByDocumentTypeAsync(int documentTypeCode, DateTime? date = null)
    {

    }
    public async Task<bool> HasLinkDocumentTypeAsync(int documentTypeCode)
    {
        var sql = $"SELECT COUNT(*) FROM Sl_LinkTaxFacorType WHERE CodeFactorType = {documentTypeCode}";
        // True when at least one tax is linked to the document type.
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// Every product appears at least once. The left join to El adds a row for each matching tax
    /// detail and linked document type, and Tax and Toll fall back to the defaults in Am when El
    /// has none. A document type code is only applied when it converts to a positive number.
    /// </summary>
    public async Task<IEnumerable<ValueAddedTaxProductDto>> GetProductsAsync(DateTime? date = null, long? documentTypeCode = null, long? productCode = null)
    {
        // The product filter wraps the whole derived result.
        var where = productCode.HasValue ? $" WHERE result.ProductCode={productCode.GetValueOrDefault()}" : "";
        // Details are ranked per tax, newest FromDate first, then highest code. With a date, only
        // details starting on or before it are kept, and only rank 1 joins, so each tax uses its
        // latest detail at that date. Without a date, every detail row joins, one output row each.
        var sql = @$"SELECT ProductCode,ProductName,ProductId,ProductTaxInPrice,Tax,Toll,DocumentTypeCode,FromDate,Code FROM
(SELECT
   ProductCode = Ka.Code,
   ProductName=Ka.Name,
   ProductId= Ka.Shenaseh,
   ProductTaxInPrice = Ka.TaxInPrice,
   Tax = ISNULL(El.TaxValue, Am.Maleyat),
   Toll = ISNULL(El.TollValue, Am.Avarez),
   DocumentTypeCode = El.CodeFactorType,
   FromDate = El.FromDate,
   Code=Ka.TaxType
FROM Kala Ka 
LEFT JOIN (
   SELECT 
       Tx.Name,
       Codekala = ka.Code,
       Dt.TaxValue,
       Dt.TollValue,
       Dt.CodeSl_Tax,
       Li.CodeFactorType,
       FromDate
   FROM Kala Ka 
   INNER JOIN Sl_Tax Tx ON Ka.TaxType = Tx.Code 
   INNER JOIN(
       SELECT 
           C = RANK() OVER(PARTITION BY CodeSl_Tax ORDER BY FromDate DESC, code DESC),
           TaxValue,
           TollValue,
           CodeSl_Tax,
           FromDate
       FROM Sl_DetailTax 
       WHERE 1=1
       {(date.HasValue ? " AND CAST(FromDate as Date) <= " + date.GetSystemDateToSql() + " " : "")}
   )Dt ON Dt.CodeSl_Tax = Tx.Code 
   {(date.HasValue ? " AND C = 1 " : "")} 
   INNER JOIN Sl_LinkTaxFacorType Li ON Li.CodeSl_Tax = Tx.Code 
   {(documentTypeCode.ToLong() > 0 ? $" AND Li.CodeFactorType = {documentTypeCode} " : "")}
)El ON El.codekala = Ka.Code 
LEFT JOIN (
   SELECT 
       codetaxType = 2,
       Avarez = ISNULL((
           SELECT TOP 1 CAST(REPLACE(Qty, '%', SPACE(0)) as float) 
           FROM Sl_DefaultElements 
           WHERE 1=1
               {(documentTypeCode.ToLong() > 0 ? $" AND (CodeSanadType = {documentTypeCode} or CodeSanadType IS NULL) " : "")} 
               AND (SalMali = {_tokenHelper.LoginInfo?.CurrentYear ?? 0} OR salmali IS NULL) 
               AND CodeAmel = 1 
           ORDER BY CodeSanadType DESC, SalMali DESC 
           ),0),
       Maleyat = ISNULL((
           SELECT TOP 1 CAST(REPLACE(Qty, '%', Space(0)) as float) 
           FROM Sl_DefaultElements 
           WHERE 1=1
               {(documentTypeCode.ToLong() > 0 ? $" AND (CodeSanadType = {documentTypeCode} OR CodeSanadType IS NULL) " : "")} 
               AND (SalMali = {_tokenHelper.LoginInfo?.CurrentYear ?? 0} OR salmali IS NULL) 
               AND CodeAmel = 2 
           ORDER BY CodeSanadType DESC, SalMali DESC 
           ),0) 
)Am ON Am.codetaxType = Ka.TaxType ) result {where}";
        // Am has a single row with codetaxType 2, so only products with TaxType 2 get defaults.
        // Each default is the first Sl_DefaultElements Qty for CodeAmel 1 (toll) or 2 (tax), with
        // '%' stripped and the rest cast to float; for example, '9%' gives 9. Because descending
        // order puts NULLs last, rows for the given document type and year win over rows with
        // nulls. When no row is found the default is 0.
        return await _connectionContext.QueryAsync<ValueAddedTaxProductDto>(sql);
    }
    public async Task<Application.Responses.ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);
        const string sql = "SELECT Code,Name FROM Sl_Tax";
        // The SQL already selects only Code and Name, so no column list is passed; page 1 is
        // requested, with the inherited combo helpers supplying the sort and filter.
        return await this.GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
    }
}
