/*
 * Declares storage for scale records keyed by long codes. It adds RefreshAsync, which takes four
 * optional format and flag integers, and a barcode lookup that can return several product rows for
 * one barcode.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

/// <summary>
/// Scale repository
/// </summary>
public interface IScaleRepository
{
    Task InsertAsync(Scale entity);
    Task UpdateAsync(Scale entity);
    Task DeleteAsync(long code);
    /// <summary>
    /// All four arguments are nullable ints, so a caller may pass null for any of them.
    /// </summary>
    Task RefreshAsync
    ( 
        int? printFormat 
        , int? barcodeFormat  
        , int? weightFlag  
        , int? numericFlag
    );
    Task<ScaleDto> GetAsync(long code);
    Task<ResultSet<ScaleDto>> GetAllAsync(string filter = null,
        string sort = null, int pageNo = 0);
    Task<IEnumerable<ProductScaleDto>> GetScaleProductByBarcodeAsync(string barcode);
    Task<bool> IsEntityExistsAsync(long code);
}
