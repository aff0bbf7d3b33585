/*
 * Stores scale records in Gn_Scales and rebuilds the SADR_Item table that the scales work from,
 * using the product, part-property, price-list and barcode tables. Inserts and updates bind
 * Scale's properties by name through DynamicParameters, and inserts read the new identity back
 * into entity.Code. Reads share GetSql, which yields every scale or, given a code, one row.
 * GetScaleProductByBarcodeAsync joins scale totals and details to SADR_Item, so it only finds PLUs
 * that the last RefreshAsync wrote.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class ScaleRepository : GenericRepository, IScaleRepository
{
    public ScaleRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task InsertAsync(Scale entity)
    {
        var sql = @"INSERT INTO Gn_Scales (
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

        // Code is an output parameter, so the SCOPE_IDENTITY() value set in the batch is copied
        // into entity.Code once the command completes.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
            .Output<Scale>(entity, x => x.Code));
    }

    public async Task UpdateAsync(Scale entity)
    {
        var sql = @"UPDATE Gn_Scales
SET Scales_No = @Number,
	ScalesType = @Type,
	Name = @Name,
	Ip_Scales = @Ip,
	Flag_Weight = @WeightFlag,
	Flag_Some = @NumericFlag,
	PrintFormat = @PrintFormat,
	BarcodeFormat = @BarcodeFormat
WHERE Code = @Code";

        // Every listed column is overwritten from the entity, so callers pass a fully populated
        // Scale; a Code that matches no row changes nothing and raises no error here.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $"DELETE Gn_Scales WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<Application.DTOs.Sale.Scale.ScaleDto?> GetAsync(long code)
    {
        var sql = GetSql(code);
        // Yields null when no scale has this code, because GetSql appends the Code condition and
        // QueryFirstOrDefaultAsync returns default on an empty result.
        return await _connectionContext.QueryFirstOrDefaultAsync<Application.DTOs.Sale.Scale.ScaleDto>(sql);
    }

    public async Task<Application.Responses.ResultSet<Application.DTOs.Sale.Scale.ScaleDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = 0)
    {
        var sql = GetSql();
        // The inherited helper takes the page number before the sort, the reverse of this method's
        // own parameter order.
        return await this.GetAllAsync<Application.DTOs.Sale.Scale.ScaleDto>(sql, filter, pageNo, sort);
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        var sql = $"SELECT COUNT(*) FROM Gn_Scales WHERE Code = {code}";
        // COUNT(*) is read as a long, and any count above zero means the scale exists.
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// Replaces the whole SADR_Item table in one batch. Each null argument falls back to a fixed
    /// value: 1 for print format, 0 for barcode format, 27 for the weight flag and 29 for the
    /// numeric flag. The flag column takes the weight flag when BarcodeType is 1 and the numeric
    /// flag otherwise.
    /// </summary>
    public async Task RefreshAsync(int? printFormat, int? barcodeFormat, int? weightFlag, int? numericFlag)
    {
        // Only products with BarcodeType 1 or 2 are written, one row per part property. Shenaseh
        // gets '-' and the part code appended, for example A12 with part 5 gives A12-5, or stays
        // bare without a part. The barcode is the product's lowest-Id barcode, else the part's
        // BarcodePart. The price matches the product's unit and the same part, with a missing part
        // matched through -1.
        var sql = @$"DELETE FROM SADR_Item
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
   {printFormat ?? 1},
   0,
   {barcodeFormat ?? 0},
   Falg = CASE WHEN BarcodeType=1 THEN {weightFlag ?? 27} ELSE {numericFlag ?? 29} END,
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

    public async Task<IEnumerable<Application.DTOs.Sale.Scale.ProductScaleDto>> GetScaleProductByBarcodeAsync(string barcode)
    {
        // Returns one row per detail line of the total whose barcode matches. The inner join to
        // SADR_Item drops PLUs missing from the last refresh, while the left join to Kala leaves
        // product fields null for unmatched PLUs. An unknown barcode gives an empty sequence.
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
        return await _connectionContext.QueryAsync<Application.DTOs.Sale.Scale.ProductScaleDto>(sql, new { Barcode = barcode });
    }

    /// <summary>
    /// WHERE 1=1 lets the optional Code condition be appended with AND; without a code every scale
    /// is returned. AggregateFlag is the constant 25 on each row, and TypeName is only non-empty
    /// for ScalesType 1.
    /// </summary>
    private static string GetSql(long? code = null)
        => @"SELECT Code,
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
" + (code.HasValue ? $"AND Code = {code}" : "");
}
