/*
 * Maintains sale prices in Sl_PriceList, keyed by product, unit and optional property. Both insert
 * and update go through the Sp_Sl_SavePriceList stored procedure, run once per item. Deletes and
 * the default-price lookup work on the table directly. GetAllAsync lists every product, property
 * and unit combination linked in LinkKala_Unit with its seven price columns, showing 0 where no
 * price row exists.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale
{
   internal sealed class PriceListRepository : GenericRepository, IPriceListRepository
   {
      public PriceListRepository(IConnectionContext connectionContext) : base(connectionContext)
      {
      }

      public async Task InsertAsync(IEnumerable<PriceList> entity)
      {
         // Insert and update share the stored procedure, so whether a row is added or changed is
         // decided inside it.
         await UpdateAsync(entity);
      }

      public async Task UpdateAsync(IEnumerable<PriceList> entity)
      {
         string sql = @"EXEC Sp_Sl_SavePriceList 
   @ProductCode
  ,@UnitCode
  ,@PropertyCode
  ,@Price0
  ,@Price1
  ,@Price2
  ,@Price3
  ,@Price4
  ,@Price5
  ,@Price6";

         // Given a sequence, Dapper runs the command once per element, so each PriceList binds its
         // own ProductCode, UnitCode, PropertyCode and Price0 to Price6. An empty sequence runs
         // nothing.
         await _connectionContext.ExecuteAsync(sql, entity);
      }

      public async Task<ResultSet<PriceListDto>> GetAllAsync(long? productCode, string? filter = null, string? sort = null, int pageNo = -1)
      {
         // The inner Ka query yields one row per product, or one per property when the product has
         // properties. ProductId appends '-' and the property code: Shenaseh A10 with property 3
         // gives A10-3; with no property the concatenation is null and ISNULL leaves A10.
         // ISNULL(...,-1) on both sides lets a price row without a property match a product row
         // without one. A productCode of null or 0 fails the > 0 test, so no product filter is
         // added.
         string sql = @$" 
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
        ";

         return await GetAllAsync<PriceListDto>(sql, filter, pageNo, sort);

      }

      public async Task DeleteByProductAsync(long productCode, IEnumerable<long>? propertiesCode = null)
      {
         // When propertiesCode is null or empty, every price row of the product is deleted.
         // Otherwise Dapper expands IN @PropertiesCode into one parameter per code; for example
         // [4, 9] deletes only the rows for properties 4 and 9.
         string sql = $@"DELETE Sl_PriceList 
 WHERE CodeKala = @ProductCode
 {(propertiesCode?.Count() > 0 ? "AND CodePartProperty IN @PropertiesCode" : "")}";
         await _connectionContext.ExecuteAsync(sql, new { ProductCode = productCode, PropertiesCode = propertiesCode });
      }

      public async Task<decimal> GetDefaultPriceAsync(long productCode, long? productPropertyCode, long unitCode)
      {
         // Price0 is the value returned. With no property code no property condition is added, so
         // rows for any property of that product and unit can match, and the first row's value is
         // used.
         string sql = $@"SELECT 
   Price0 
FROM Sl_PriceList 
WHERE CodeKala = @ProductCode
   AND CodeUnit = @UnitCode
   {(productPropertyCode.HasValue ? "AND CodePartProperty=@ProductPropertyCode" : "")}";
         return await _connectionContext.ExecuteScalarAsync<decimal>(sql, new { ProductCode = productCode, UnitCode = unitCode, ProductPropertyCode = productPropertyCode });
      }
   }
}
