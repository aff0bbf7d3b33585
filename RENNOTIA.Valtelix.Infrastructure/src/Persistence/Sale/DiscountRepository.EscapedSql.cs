/*
 * Reads and deletes the discount rows that tie products and product properties to discount lists,
 * using the shared IConnectionContext. Each method writes its argument values straight into the
 * SQL text and sends that text without parameters.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.Contracts.Persistence;
using RENNOTIA.Valtelix.Application.DTOs.Sale.DiscountList;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class DiscountRepository : IDiscountRepository
{
    private IConnectionContext _connectionContext;
    public DiscountRepository(IConnectionContext connectionContext)
    {
        _connectionContext = connectionContext;
    }

    /// <summary>
    /// Returns the distinct names of the product's properties that Sl_KalaList rows still reference
    /// and whose codes are not in newPropertiesCode. With an empty list the NOT IN clause is
    /// dropped, so every linked property name comes back. For codes 3 and 7 the clause reads NOT IN
    /// (3,7).
    /// </summary>
    public async Task<IEnumerable<string>> GetLinkedDeletedProductProperties(long productCode
        , IEnumerable<long> newPropertiesCode)
    {
        string strsql = $"SELECT DISTINCT Pr.Name \r\n" +
            $"  FROM An_PartProperty Pr \r\n" +
            $" INNER JOIN Sl_KalaList Sl ON Sl.CodePartProperty=Pr.Code \r\n" +
            $" WHERE Pr.Codekala= {productCode}\r\n" +
            $" {(newPropertiesCode.Any() ? $" AND Pr.Code NOT IN ({newPropertiesCode.Join(",")}) " : "")}";
        return await _connectionContext.QueryAsync<string>(strsql);
    }

    public async Task<IEnumerable<DiscountedProductDto>> GetProductsAsync(DateTime date, short priceListTypeCode)
    {
        // Joins each Sl_KalaList row to its Sl_TakhfifList header, its product and an optional
        // property, keeping active lists whose date range covers the given day. The property name
        // is used in place of the product name when there is one. A negative priceListTypeCode
        // drops the price list filter; otherwise PriceListType must contain the code's digits as
        // text.
        string strsql = $"SELECT \r\n" +
           $"   ProductName = LTRIM(RTRIM(ISNULL(Pr.Name, Ka.Name))),   \r\n" +
           $"   ProductCode = Rz.CodeKala,\r\n" +
           $"   ProductPropertyCode = Rz.CodePartProperty,\r\n" +
           $"   Code = Tf.Code,\r\n" +
           $"   Amount = Rz.TakhfifAmount,\r\n" +
           $"   Name = Tf.Name,\r\n" +
           $"   IsPercent = Rz.TakhfifType,\r\n" +
           $"   FromDate = Tf.AzDateM,\r\n" +
           $"   ToDate = Tf.TaDateM\r\n" +
           $"FROM Sl_KalaList Rz \r\n" +
           $"INNER JOIN Sl_TakhfifList Tf ON Tf.Code = Rz.CodeListTakhfif \r\n" +
           $"INNER JOIN Kala Ka ON Ka.Code = Rz.CodeKala\r\n" +
           $"LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty \r\n" +
           $"WHERE 1=1\r\n" +
           $"   AND ISNULL(Tf.IsActive,0) = 1 \r\n" +
           $"   {(priceListTypeCode >= 0 ? $"AND Tf.PriceListType LIKE '%{priceListTypeCode}%'" : "")}\r\n" +
           $"   AND CAST(Tf.AzDateM as date) <= {date.GetSystemDateToSql()}\r\n" +
           $"   AND CAST(Tf.TaDateM as date) >= {date.GetSystemDateToSql()}\r\n" +
           $"ORDER BY Tf.AzDateM , Tf.Priority ";

        return await _connectionContext.QueryAsync<DiscountedProductDto>(strsql);
    }

    public async Task DeleteByProductAsync(long productCode)
    {
       // Removes every discount row of the product, across all discount lists.
       string strsql = $"DELETE Sl_KalaList WHERE CodeKala = {productCode}";
        await _connectionContext.ExecuteAsync(strsql);
    }
}
