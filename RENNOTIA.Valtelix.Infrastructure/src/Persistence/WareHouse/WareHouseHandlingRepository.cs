/*
 * Clears and looks up links between stock-count periods in An_DoreAnbargardani and their surplus
 * (CodeSanadEzafi) and shortage (CodeSanadKasr) warehouse documents, and resets or checks product
 * tag counts in An_Tag. Methods keyed by a period code take the fiscal year as an argument.
 * Methods keyed by document serials use the year taken from the login when the repository is
 * built.
 */
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

using Application.Contracts.IHelpers;
using Application.Contracts.IRepositories.WareHouse;
using Utils;

internal sealed class WareHouseHandlingRepository : GenericRepository, IWareHouseHandlingRepository
{
    private readonly short _fiscalYear;
    public WareHouseHandlingRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) :
        base(connectionContext)
    {
        // The login year is read once here, so later serial-based unlink calls filter by this
        // value even if the login changes afterwards.
        _fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
    }
    public async Task ResetTagCountAsync(short inventoryTakingCode)
    {

        // Both counts go back to NULL for every tag of the given period, ready for a fresh count.
        var sql = $@"UPDATE An_Tag 
SET
   FirstCount = NULL,
   SecondCount = NULL
WHERE CodeDore = {inventoryTakingCode}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UnLinkAdditionalDocumentAsync(long code, short fiscalYear)
    {
        var sql = $@"UPDATE An_DoreAnbargardani SET CodeSanadEzafi = NULL WHERE Code = {code} AND SalMali = {fiscalYear}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UnLinkDeductionDocumentAsync(long code, short fiscalYear)
    {
        var sql = $@"UPDATE An_DoreAnbargardani SET CodeSanadKasr = NULL WHERE Code = {code} AND SalMali = {fiscalYear}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Clears the surplus document link of every stock count of the login's fiscal year that
    /// points at one of the given warehouse documents.
    /// </summary>
    public async Task UnLinkAdditionalWareHouseDocumentAsync(IEnumerable<long> serials)
    {
        const string sql = "UPDATE An_DoreAnbargardani SET CodeSanadEzafi = NULL WHERE CodeSanadEzafi IN @Serials AND SalMali = @FiscalYear";
        // Dapper expands IN @Serials into one parameter per serial, so any number of serials goes
        // through a single statement.
        await _connectionContext.ExecuteAsync(sql, new { Serials = serials, FiscalYear = _fiscalYear });
    }

    /// <summary>
    /// Clears the shortage document link the same way.
    /// </summary>
    public async Task UnLinkDeductionWareHouseDocumentAsync(IEnumerable<long> serials)
    {
        const string sql = "UPDATE An_DoreAnbargardani SET CodeSanadKasr = NULL WHERE CodeSanadKasr IN @Serials AND SalMali = @FiscalYear";
        await _connectionContext.ExecuteAsync(sql, new { Serials = serials, FiscalYear = _fiscalYear });
    }

    public async Task<long> GetCodeByAdditionalDocumentAsync(long wareHouseDocumentSerial, short fiscalYear)
    {
        var sql =
            $@"SELECT Code FROM An_DoreAnbargardani WHERE CodeSanadEzafi = {wareHouseDocumentSerial} AND SalMali = {fiscalYear}";

        // Dapper returns 0 here when no period in that year is linked to the document.
        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<long> GetCodeByDeductionDocumentAsync(long wareHouseDocumentSerial, short fiscalYear)

    {

        var sql =
            $@"SELECT Code FROM An_DoreAnbargardani WHERE CodeSanadKasr = {wareHouseDocumentSerial} AND SalMali = {fiscalYear}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<bool> HasLinkProductAsync(long productCode)
    {
        // True when any tag row, in any period, references the product.
        var sql = $@"SELECT COUNT(*) FROM An_Tag WITH(NOLOCK) WHERE CodeKala = {productCode}";
        return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;

    }
}
