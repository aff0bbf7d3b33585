/*
 * Reads and deletes discount rows in Sl_KalaList through the injected connection context, building
 * the SQL text with the argument values written straight into it. One query lists the property
 * names that discount rows still reference for a product, one lists the active discount entries
 * valid on a date, and one removes all of a product's rows.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.DiscountList;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;
internal sealed class DiscountRepository : IDiscountRepository
{
    private IConnectionContext _connectionContext;

    public DiscountRepository(IConnectionContext connectionContext) => _connectionContext = connectionContext;

    /// <summary>
    /// Returns the distinct names of the product's properties that Sl_KalaList rows reference and
    /// whose codes are absent from newPropertiesCode. For example, codes 5 and 7 add "AND Pr.Code
    /// NOT IN (5,7)". With an empty list the clause is dropped, so every linked property of the
    /// product is returned.
    /// </summary>
    public async Task<IEnumerable<string>> GetLinkedDeletedProductProperties(long productCode, IEnumerable<long> newPropertiesCode)
    {
        string sql = @$"SELECT DISTINCT Pr.Name 
  FROM An_PartProperty Pr 
 INNER JOIN Sl_KalaList Sl ON Sl.CodePartProperty=Pr.Code 
 WHERE Pr.Codekala= {productCode}
 {(newPropertiesCode.Any() ? " AND Pr.Code NOT IN (" + newPropertiesCode.Join(",") + ") " : "")}";

        return await _connectionContext.QueryAsync<string>(sql);
    }

    /// <summary>
    /// Uses the property name when a property row exists and the product name otherwise, trimmed.
    /// Only lists with IsActive 1 whose date range contains date are kept, compared by date part. A
    /// negative priceListTypeCode skips the PriceListType filter; otherwise LIKE does a substring
    /// match, so 1 also matches '12'.
    /// </summary>
    public async Task<IEnumerable<DiscountedProductDto>> GetProductsAsync(DateTime date, short priceListTypeCode)
    {
        string sql = $@"SELECT 
   ProductName = LTRIM(RTRIM(ISNULL(Pr.Name, Ka.Name))),   
   ProductCode = Rz.CodeKala,
   ProductPropertyCode = Rz.CodePartProperty,
   Code = Tf.Code,
   Amount = Rz.TakhfifAmount,
   Name = Tf.Name,
   IsPercent = Rz.TakhfifType,
   FromDate = Tf.AzDateM,
   ToDate = Tf.TaDateM
FROM Sl_KalaList Rz 
INNER JOIN Sl_TakhfifList Tf ON Tf.Code = Rz.CodeListTakhfif 
INNER JOIN Kala Ka ON Ka.Code = Rz.CodeKala
LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty 
WHERE 1=1
   AND ISNULL(Tf.IsActive,0) = 1 
   {(priceListTypeCode >= 0 ? "AND Tf.PriceListType LIKE '%" + priceListTypeCode.ToString() + "%'" : "")}
   AND CAST(Tf.AzDateM as date) <= {date.GetSystemDateToSql()}
   AND CAST(Tf.TaDateM as date) >= {date.GetSystemDateToSql()}
ORDER BY Tf.AzDateM , Tf.Priority ";
        return await _connectionContext.QueryAsync<DiscountedProductDto>(sql);
    }

    /// <summary>
    /// Removes every Sl_KalaList row for the product, whatever discount list it belongs to.
    /// </summary>
    public async Task DeleteByProductAsync(long productCode)
    {
        string sql = $@"DELETE Sl_KalaList WHERE CodeKala = {productCode}";
        await _connectionContext.ExecuteAsync(sql);
    }
}
