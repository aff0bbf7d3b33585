/*
 * Reports which of a set of barcodes are already stored in An_BarCodeKala, so a caller can reject
 * clashes before saving.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.Persistence.Services;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class BarcodeRepository(IConnectionContext connectionContext): GenericRepository(connectionContext), IBarcodeRepository
{
    public async Task<IEnumerable<string>> GetDuplicateBarcodeList(IEnumerable<string>barcodes, long? productCode = default)
    {
        // Dapper expands IN @Barcodes to one parameter per item. When productCode is set, that
        // product's own rows are excluded, so its own barcodes don't count as duplicates.
        var sql = @"SELECT Barcode
FROM An_BarCodeKala 
WHERE BarCode IN @Barcodes
" + (productCode.HasValue ? " AND CodeKala <> @ProductCode " : string.Empty);

        return await _connectionContext.QueryAsync<string>(sql, new { productCode, barcodes});
    }
}
