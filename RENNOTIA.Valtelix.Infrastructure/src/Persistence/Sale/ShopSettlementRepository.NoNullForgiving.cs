/*
 * Writes and removes payment rows in Sl_PayInfo keyed by invoice serial and fiscal year. On
 * insert, the type name is passed through the translation service before it is stored.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class ShopSettlementRepository : GenericRepository, IShopSettlementRepository
{
    private ITranslate _translate;
    public ShopSettlementRepository(IConnectionContext connectionContext,ITranslate translate) : base(connectionContext)
    {
        _translate = translate;
    }

    public async Task InsertAsync(ShopSettlement entity)
    {
        // The new Code is computed as MAX(code)+1 inside the INSERT itself, so no code is read
        // from the entity or returned to it.
        var sql = @"INSERT INTO Sl_PayInfo (
   Code,
   CodeSanad,
   SalMali,
   CodeNoeePardakht,
   NoePardakht,
   RegDateM,
   CodeBank,
   TrackingDate,
   Mablagh,
   CodePeigiri,
   Tozihat)  
VALUES (
   (SELECT ISNULL(MAX(code),0)+1 FROM Sl_PayInfo),
   @InvoiceSerial,
   @FiscalYear,
   @TypeCode,
   @TranslatedTypeName,
   @RegDate,
   @PosCode,
   @TrackingDate,
   @Amount,
   @TrackingCode,
   @Summary)
";

        var parameters = new DynamicParameters(entity);
        // TranslatedTypeName is not an entity property, so it is added next to the parameters
        // Dapper takes from the entity.
        parameters.Add("TranslatedTypeName", _translate.GetValue(entity.TypeName));
        await _connectionContext.ExecuteAsync(sql, parameters);
    }

    public async Task DeleteAsync(long serial, short fiscalYear)
    {
        // Removes every payment row of that invoice serial within that fiscal year.
        var sql = $"DELETE FROM Sl_PayInfo WHERE CodeSanad = {serial} AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(sql);
    }
}
