/*
 * Writes and removes the settlement rows of an invoice in Sl_PayInfo, keyed by invoice serial and
 * fiscal year. Inserts take their values from the entity by name, except the type name, which is
 * first passed through the translation service.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class ShopSettlementRepository : GenericRepository, IShopSettlementRepository
{
    private ITranslate _translate;

    public ShopSettlementRepository(IConnectionContext connectionContext, ITranslate translate) : base(connectionContext)
    {
        _translate = translate;
    }

    public async Task InsertAsync(ShopSettlement entity)
    {
        // Code is computed inside the INSERT as the current maximum plus one and is not returned
        // to the entity.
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
        // The extra parameter makes NoePardakht store the translated text instead of the raw
        // TypeName.
        parameters.Add("TranslatedTypeName", _translate.GetValue(entity.TypeName!));
        await _connectionContext.ExecuteAsync(sql, parameters);
    }

    public async Task DeleteAsync(long serial, short fiscalYear)
    {
        // Removes every settlement row for the serial and fiscal year pair, whatever its type.
        var sql = $"DELETE FROM Sl_PayInfo WHERE CodeSanad = {serial} AND SalMali = {fiscalYear}";
        await _connectionContext.ExecuteAsync(sql);
    }
}
