/*
 * Finds which of the given barcodes already exist in An_BarCodeKala with one Dapper query,
 * optionally ignoring rows stored under one product code.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class BarcodeRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IBarcodeRepository
{
    public async Task<IEnumerable<string>> GetDuplicateBarcodeList(IEnumerable<string> barcodes, long? productCode = null)
    {
        // With a product code, the added AND clause drops rows whose CodeKala equals it. Without
        // one, every match is returned. Dapper expands the barcode list into the IN clause.
        string sql = """
                     SELECT Barcode
                     FROM An_BarCodeKala 
                     WHERE BarCode IN @Barcodes

                     """
                     + (productCode.HasValue ? " AND CodeKala <> @ProductCode " : "");

        return await _connectionContext.QueryAsync<string>(sql, new { productCode, barcodes });
    }
}
