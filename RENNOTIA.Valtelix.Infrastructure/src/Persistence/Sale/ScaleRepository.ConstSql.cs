/*
 * Stores scale settings in Gn_Scales through Dapper, binding entity properties to columns by
 * parameter name, and rebuilds SADR_Item from Kala, price-list, part-property and barcode rows.
 * Reads share one SELECT that renames columns to DTO names. That SELECT is either filtered by Code
 * for a single scale or passed with filter, sort and page to the base class's paged query. Barcode
 * lookups join SADR_Total and SADR_Detail back to SADR_Item and Kala.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class ScaleRepository : GenericRepository, IScaleRepository
{
    public ScaleRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task InsertAsync(Scale entity)
    {
        // Code is not in the column list; SCOPE_IDENTITY() returns the identity generated in this
        // batch, and assigning it to @Code exposes the new key.
        const string sql = @"INSERT INTO Gn_Scales (
	Scales_No,
	ScalesType,
	Name,
	Ip_Scales,
	Flag_Weight,
	Flag_Some,
	PrintFormat,
	BarcodeFormat)
VALUES (
	@Number,
	@Type,
	@Name,
	@Ip,
	@WeightFlag,
	@NumericFlag,
	@PrintFormat,
	@BarcodeFormat)
SET @Code = SCOPE_IDENTITY()";
        // Dapper's Output registers Code as an output parameter and copies its value back onto
        // entity once the statement has run.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(Scale entity)
    {
        const string sql = @"UPDATE Gn_Scales
SET Scales_No = @Number,
	ScalesType = @Type,
	Name = @Name,
	Ip_Scales = @Ip,
	Flag_Weight = @WeightFlag,
	Flag_Some = @NumericFlag,
	PrintFormat = @PrintFormat,
	BarcodeFormat = @BarcodeFormat
WHERE Code = @Code";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $"DELETE Gn_Scales WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<ScaleDto> GetAsync(long code)
    {
        var sql = GetSql(code);
        return await _connectionContext.QueryFirstOrDefaultAsync<ScaleDto>(sql);
    }

    public async Task<ResultSet<ScaleDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = 0)
    {
        var sql = GetSql();
        return await GetAllAsync<ScaleDto>(sql, filter, pageNo, sort);
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        var sql = $"SELECT COUNT(*) FROM Gn_Scales WHERE Code = {code}";

        // COUNT(*) is read as long, so any matching row makes the result true.
        return (await _connectionContext.ExecuteScalarAsync<long>(sql) > 0);
    }

    public async Task RefreshAsync(int? printFormat, int? barcodeFormat, int? weightFlag, int? numericFlag)
    {
        // Empties SADR_Item and refills it in one batch with one row per Kala and part property
        // where BarcodeType is 1 or 2, so a Kala with three An_PartProperty rows yields three
        // rows. Null arguments fall back to print format 1, barcode format 0, weight flag 27 and
        // numeric flag 29; with weightFlag null, a BarcodeType 1 row gets BarFlags 27. Prices
        // match on unit and part property, and ISNULL(...,-1) pairs a Kala with no part to a price
        // row with no CodePartProperty. The barcode comes from the An_BarCodeKala row with the
        // smallest id, falling back to the part's BarcodePart.
        var sql = $@"DELETE FROM SADR_Item
INSERT INTO SADR_Item ( 
   Id,
   IDitem,
   ItemClassCode,
   PluNo,
   PluUnit,
   UnitPrice,
   PrintFormat,
   PluCost,
   BarFormat,
   BarFlags,
   ItemCode,
   IndexBarcode,
   Tare,
   ShelfDate,
   ShelfDatePrint,
   SaleDatePrint,
   SaleTimePrint,
   OnlyTare,
   TaxNo,
   TaxRate,
   PluName,
   Text1,
   Text2,
   Text3,
   Text4,
   Text5,
   Text6,
   Text7,
   DeleteFlag,
   SendFlag,
   TimeStamp)
SELECT NULL,
   NULL,
   0,
   ka.Code,
   BarcodeType,
   price=pr.Price0,
   {printFormat.GetValueOrDefault(1)},
   0,
   {barcodeFormat.GetValueOrDefault()},
   Falg = CASE WHEN BarcodeType=1 THEN {weightFlag.GetValueOrDefault(27)} ELSE {numericFlag.GetValueOrDefault(29)} END,
   Shenaseh = shenaseh + ISNULL('-' + CAST(p.Code as varchar), ''),
   barcode = ISNULL(Br.BarCode,p.BarcodePart),
   0,
   0,
   8,
   0,
   0,
   0,
   0,
   0,
   name = LTRIM(RTRIM(ISNULL(P.Name,Ka.Name))),
   '',
   '',
   '',
   '',
   '',
   '',
   '',
   0,
   1,
   NULL  
FROM Kala Ka 
LEFT JOIN An_PartProperty p ON P.Codekala = Ka.Code 
LEFT JOIN Sl_PriceList Pr ON Pr.CodeKala = Ka.Code 
                         AND Pr.CodeUnit = Ka.Unit 
                         AND ISNULL(Pr.CodePartProperty,-1) = ISNULL(P.Code,-1)
LEFT JOIN (
           SELECT Br.BarCode, 
                  Br.CodeKala
           FROM An_BarCodeKala Br 
           INNER JOIN (
                       SELECT CodeKala,
                              Id=MIN(id) 
                       FROM An_BarCodeKala 
                       GROUP BY CodeKala
                      ) T ON T.Id = Br.Id 
           ) Br ON Br.CodeKala = Ka.Code
WHERE BarcodeType IN (1,2) ";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<IEnumerable<ProductScaleDto>> GetScaleProductByBarcodeAsync(string barcode)
    {
        // Returns one row per SADR_Detail line of the SADR_Total whose Totalbarcode matches; lines
        // whose PluNo has no SADR_Item row are dropped, and Kala fields are null when no Kala has
        // that code.
        var sql = @"SELECT ProductCode = Gh.Code,
   ProductName = Gh.Name,
   BarcodeType = Gh.BarcodeType,
   Weight = Ar.Weight,
   Qty = Ar.QTY  
FROM SADR_Total Sn  
INNER JOIN SADR_Detail Ar ON Sn.TotalID = Ar.TotalID  
INNER JOIN SADR_Item Ka ON Ka.PluNo = Ar.PluNo  
LEFT JOIN kala GH ON Gh.Code = Ar.PluNo  
WHERE Sn.Totalbarcode = @Barcode";

        return await _connectionContext.QueryAsync<ProductScaleDto>(sql, new { Barcode = barcode });
    }

    private static string GetSql(long? code = null)
    {
        // WHERE 1=1 lets the Code condition be appended with AND, or left off for the full list;
        // AggregateFlag is the constant 25 on every row.
        return @"SELECT Code,
    Name,
    Number = Scales_No,
    Type = ScalesType,
    TypeName = CASE WHEN ScalesType = 1 THEN N'صدر' ELSE '' END,
    Ip = Ip_Scales,
    WeightFlag = Flag_Weight,
    NumericFlag = Flag_Some,
    AggregateFlag = 25,
    PrintFormat,
    BarcodeFormat
FROM Gn_Scales 
WHERE 1=1
" + (code.HasValue ? $@"AND Code = {code}" : "");
    }
}
