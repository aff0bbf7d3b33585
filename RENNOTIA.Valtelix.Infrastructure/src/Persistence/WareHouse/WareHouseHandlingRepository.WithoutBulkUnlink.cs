/*
 * Clears and looks up the additional and deduction document links held on An_DoreAnbargardani
 * rows, resets An_Tag counts, and checks whether any tag references a product. Each method builds
 * one SQL statement and runs it through the connection context. The link methods match rows by
 * both code and the fiscal year passed in.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Domain.Entities;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class WareHouseHandlingRepository : GenericRepository, IWareHouseHandlingRepository
{
    #region Fields
    private readonly short _fiscalYear;
    #endregion
    #region Constructor
    public WareHouseHandlingRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext)
    {
        // Construction needs a logged-in token, because LoginInfo is dereferenced without a null
        // check.
        _fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
    }
    #endregion

    public async Task ResetTagCountAsync(short inventoryTakingCode)
    {
        // Clears both counts for every tag of the given CodeDore, leaving them uncounted.
        var sql = $@"UPDATE An_Tag 
SET
   FirstCount = NULL,
   SecondCount = NULL
WHERE CodeDore = {inventoryTakingCode}";
        await _connectionContext.ExecuteAsync(sql);
    }
    /// <summary>
    /// If no row matches both code and fiscal year, nothing is updated and no error is raised.
    /// </summary>
    public async Task UnLinkAdditionalDocumentAsync(long code, short fiscalYear)
    {
        var sql = $"UPDATE An_DoreAnbargardani SET CodeSanadEzafi = NULL WHERE Code = {code} AND SalMali = {fiscalYear}";
        await _connectionContext.ExecuteAsync(sql);
    }
    public async Task UnLinkDeductionDocumentAsync(long code, short fiscalYear)
    {
        var sql = $"UPDATE An_DoreAnbargardani SET CodeSanadKasr = NULL WHERE Code = {code} AND SalMali = {fiscalYear}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<long> GetCodeByAdditionalDocumentAsync(long wareHouseDocumentSerial, short fiscalYear)
    {
        var sql = $"SELECT Code FROM An_DoreAnbargardani WHERE CodeSanadEzafi = {wareHouseDocumentSerial} AND SalMali = {fiscalYear}";
        // Returns 0 when no row references this serial, because a missing scalar becomes
        // default(long).
        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<long> GetCodeByDeductionDocumentAsync(long wareHouseDocumentSerial, short fiscalYear)
    {
        var sql = $"SELECT Code FROM An_DoreAnbargardani WHERE CodeSanadKasr = {wareHouseDocumentSerial} AND SalMali = {fiscalYear}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<bool> HasLinkProductAsync(long productCode)
    {
        var sql = $"SELECT COUNT(*) FROM An_Tag WITH(NOLOCK) WHERE CodeKala = {productCode}";
        // True as soon as one An_Tag row has this CodeKala.
        return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
    }
}
