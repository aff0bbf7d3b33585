/*
 * Reads and writes per-unit prices in Sl_PriceList, keyed by product, unit and optional property
 * code. Inserts and updates send the same stored procedure call, once per price row. GetAllAsync
 * builds a grid of every product or product property against each of its linked units, then hands
 * it to the inherited paging GetAllAsync. Deletion and single-price lookup write the codes
 * straight into the SQL text.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using Dapper;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class PriceListRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext),
   IPriceListRepository
{
   public async Task InsertAsync(IEnumerable<PriceList> entity)
   {
      // Insert has no SQL of its own; it sends exactly the same Sp_Sl_SavePriceList call as
      // UpdateAsync.
      await UpdateAsync(entity);
   }

   public async Task UpdateAsync(IEnumerable<PriceList> entity)
   {
      const string sql = """
      EXEC Sp_Sl_SavePriceList 
         @ProductCode
        ,@UnitCode
        ,@PropertyCode
        ,@Price0
        ,@Price1
        ,@Price2
        ,@Price3
        ,@Price4
        ,@Price5
        ,@Price6
      """;

      // Given a sequence, Dapper runs the command once per element, binding that element's
      // ProductCode, UnitCode, PropertyCode and Price0 to Price6; an empty sequence runs nothing.
      await _connectionContext.ExecuteAsync(sql, entity);
   }

   public async Task<ResultSet<PriceListDto>> GetAllAsync(long? productCode, string filter = null, string sort = null, int pageNo = -1)
   {
      // The derived table Ka gives one row per product, or one per property when An_PartProperty
      // rows exist. ProductId appends '-' and the property code, so Shenaseh A100 with property 7
      // becomes A100-7; with no property the NULL concatenation falls back to Shenaseh alone.
      // Products lacking a LinkKala_Unit row or a Kala_Grp group drop out, and missing prices read
      // as 0. The ISNULL(..., -1) match pairs property-less rows with price rows whose
      // CodePartProperty is NULL. The outer Pr alias is Sl_PriceList, so Pr.Code is the price
      // row's code.
      var sql = $"""
            SELECT ProductName
                  ,ProductCode
                  ,PropertyCode
                  ,ProductId
                  ,ProductGroupCode 
                  ,ProductGroupName = Gr.Name
                  ,UnitName = Un.Name
                  ,UnitCode = ISNULL(Pr.CodeUnit,Lu.CodeUnit)
                  ,UnitDecimalCount = Un.DecimalCount
                  ,MainUnitCode = Ka.MainUnitCode
                  ,Price0 = ISNULL(Price0,0)
                  ,Price1 = ISNULL(Price1,0)
                  ,Price2 = ISNULL(Price2,0)
                  ,Price3 = ISNULL(Price3,0)
                  ,Price4 = ISNULL(Price4,0)
                  ,Price5 = ISNULL(Price5,0)
                  ,Price6 = ISNULL(Price6,0)
                  ,UnitRatio = Sc.ZaribTabdil 
                  ,Pr.Code  
             FROM (
                    SELECT ProductId = Shenaseh + ISNULL('-' + CAST(Pr.Code AS varchar),'')
                          ,ProductName = LTRIM(RTRIM(ISNULL(Pr.Name, Ka.Name)))
                          ,ProductCode = Ka.Code
                          ,ProductGroupCode = ParentCode
                          ,PropertyCode = Pr.Code
                          ,MainUnitCode = Ka.Unit
                      FROM Kala Ka 
                      LEFT JOIN An_PartProperty Pr ON Pr.Codekala = Ka.Code 
                  )Ka 
            INNER JOIN LinkKala_Unit Lu ON Lu.CodeKala = Ka.ProductCode 
            INNER JOIN Kala_Grp Gr ON Gr.Code = Ka.ProductGroupCode
             LEFT JOIN Kala_Unit Un ON Un.Code = Lu.CodeUnit 
             LEFT JOIN AN_SecondaryKalaUnits SC ON SC.CodeUnit = Un.Code 
                                               AND SC.CodeKala = Lu.CodeKala 
             LEFT JOIN Sl_PriceList Pr ON Pr.codekala = Lu.CodeKala 
                                      AND Pr.CodeUnit = Lu.CodeUnit 
                                      AND ISNULL(Pr.CodePartProperty,-1) = ISNULL(Ka.PropertyCode,-1)
            WHERE 1=1 
            {(productCode > 0 ? "AND Ka.ProductCode = " + productCode : "")}        
        """;

      // A null or non-positive productCode makes the comparison false, leaving WHERE 1=1, so every
      // product is listed.
      return await this.GetAllAsync<PriceListDto>(sql, filter, pageNo, sort);
   }

   public async Task DeleteByProductAsync(long productCode, IEnumerable<long> propertiesCode = null)
   {
      // A null or empty propertiesCode removes every price row of the product; codes 3 and 5
      // restrict the delete to CodePartProperty IN (3,5).
      var sql = $"""
         DELETE Sl_PriceList 
          WHERE CodeKala = {productCode}
          {(propertiesCode?.Count() > 0 ? $"AND CodePartProperty IN ({propertiesCode.Join(",")})" : "")}
         """;

      await _connectionContext.ExecuteAsync(sql);
   }

   /// <summary>
   /// Returns 0 when no row matches, because ExecuteScalar gives null and it converts to the
   /// default decimal. The property filter compares against Sl_PriceList.CodePartProperty.
   /// </summary>
   public async Task<decimal> GetDefaultPriceAsync(long productCode, long? productPropertyCode, long unitCode)
   {
      string sql = $"""
      SELECT 
         Price0 
      FROM Sl_PriceList 
      WHERE CodeKala = {productCode}
         AND CodeUnit = {unitCode}
         {(productPropertyCode.HasValue ? $"AND CodePartProperty={productPropertyCode}" : "")}
      """;

      // Without productPropertyCode there is no property filter, so when several rows match, the
      // scalar comes from the first row returned.
      return await _connectionContext.ExecuteScalarAsync<decimal>(sql);
   }
}
