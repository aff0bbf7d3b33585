namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

/// <summary>
/// Links stock-taking records to their additional and deduction stock documents.
/// </summary>
public interface IWareHouseHandlingRepository
{
    Task ResetTagCountAsync(short inventoryTakingCode);

    Task UnLinkAdditionalDocumentAsync(long code, short fiscalYear);

    Task UnLinkDeductionDocumentAsync(long code, short fiscalYear);

    /// <summary>
    /// Clears the links of stock-taking records to any of the given stock documents, before the
    /// documents are deleted.
    /// </summary>
    Task UnLinkAdditionalWareHouseDocumentAsync(IEnumerable<long> serials);
    Task UnLinkDeductionWareHouseDocumentAsync(IEnumerable<long> serials);

    /// <summary>
    /// Looks up the stock-taking code from a linked document serial within a fiscal year.
    /// </summary>
    Task<long> GetCodeByAdditionalDocumentAsync(long wareHouseDocumentSerial, short fiscalYear);
    Task<long> GetCodeByDeductionDocumentAsync(long wareHouseDocumentSerial, short fiscalYear);

    Task<bool> HasLinkProductAsync(long productCode);
}
