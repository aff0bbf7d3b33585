/*
 * Checks a set of barcodes and returns the duplicated ones as strings, taking an optional product
 * code.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IBarcodeRepository
{
    Task<IEnumerable<string>> GetDuplicateBarcodeList(IEnumerable<string> barcodes, long? productCode = null);
}
