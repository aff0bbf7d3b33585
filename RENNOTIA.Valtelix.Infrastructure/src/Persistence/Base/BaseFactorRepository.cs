/*
 * Reads and writes invoices, which are Factor headers with RizFactor lines, and answers
 * shop-invoice, reserve, settlement, tax and stock-balance queries over them through the inherited
 * connection context. An insert runs the header procedure first, so its output serial can be
 * stamped on each line before the line procedure runs. An update rewrites the header, then
 * compares stored line codes with the given list to delete, insert and update lines. Nearly every
 * statement keys a document by serial (Code or Factor_No) plus SalMali. Most interpolate values
 * into the SQL text and a few bind Dapper parameters; translated labels and the logged-in user
 * code are also written into the SQL text.
 */
using System.Text;
using System.Text.RegularExpressions;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Base;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Base
{
    /// <summary>
    /// The primary constructor keeps all three services for the whole instance. connectionContext
    /// goes to GenericRepository, and every query here runs through the _connectionContext it
    /// exposes. tokenHelper supplies the current user code for certainty changes and log entries.
    /// translate renders the labels that several SELECTs embed as N'' literals.
    /// </summary>
    public class BaseFactorRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : GenericRepository(connectionContext), IBaseFactorRepository
    {
        #region Insert
        /// <summary>
        /// The header must be inserted first. InsertHeaderAsync writes the procedure's output
        /// serial back onto entity.Serial, and each line then takes that serial before its own
        /// insert. A null Items list inserts only the header. Lines are inserted one at a time in
        /// list order, each as its own round trip.
        /// </summary>
        public async Task InsertAsync(FactorHeaderBase entity)
        {
            await InsertHeaderAsync(entity);
            if (entity.Items is not null)
            {
                foreach (FactorItemBase item in entity.Items)
                {
                    // Uses the serial the header insert just wrote back, so an invoice that
                    // arrived with Serial 0 still gets its real serial on every line.
                    item.SetDocumentSerial(entity.Serial);
                    await InsertItemAsync(item);
                }
            }
        }
        #endregion

        #region Update
        public async Task UpdateAsync(FactorHeaderBase entity)
        {
            await UpdateHeaderAsync(entity);
            // entity.Items may be null. UpdateItemsAsync then selects every stored line but
            // deletes, inserts and updates none, so the stored lines stay as they are.
            await UpdateItemsAsync(entity.Items, entity.Serial, entity.FiscalYear);
        }

        /// <summary>
        /// A null number is written as the literal NULL, which clears CodeHsSanad. GetHeaderAsync
        /// reports IsQtyRegistration = 1 whenever this column is null, zero or negative, so
        /// clearing it turns that flag on.
        /// </summary>
        public async Task UpdateAccDocumentNumberAsync(long serial, short fiscalYear, long? accDocumentNumber)
        {
            string sql = $$"""
                UPDATE Factor 
                SET CodeHsSanad = {{(accDocumentNumber is null ? "NULL" : accDocumentNumber)}} 
                WHERE salmali = {{fiscalYear}} 
                   AND code = {{serial}} 
                """;
            await _connectionContext.ExecuteAsync(sql);
        }
        
        /// <summary>
        /// Sets only Gatee, as 1 or 0 through ToInt, for one invoice. Unlike
        /// ChangeCertainedStateAsync, it leaves IsSanadUpdated and CodeUserGhatie untouched.
        /// </summary>
        public async Task UpdateCertainedStateAsync(long serial, short fiscalYear, bool isCertained)
        {
            string sql = $"UPDATE Factor SET Gatee = {isCertained.ToInt()} WHERE SalMali = {fiscalYear} AND Code = {serial} ";
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// IsEbtal is the column that GetItemsSql filters on through isCanceled and that
        /// GetHeaderAsync returns as IsCanceled.
        /// </summary>
        public async Task UpdateCanceledStateAsync(long serial, short fiscalYear, bool isCanceled)
        {
            string sql = $"UPDATE Factor SET IsEbtal = {isCanceled.ToInt()} WHERE SalMali = {fiscalYear} AND Code = {serial} ";
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// The address is sent as a bound parameter, so quotes and other characters are stored as
        /// given. Serial and fiscal year are written straight into the SQL text.
        /// </summary>
        public async Task UpdateProductDeliveryAddressAsync(long serial, short fiscalYear, string address)
        {
            string sql = $"UPDATE Factor SET AddressTahvilKala = @Address WHERE Code={serial} AND SalMali = {fiscalYear}";
            await _connectionContext.ExecuteAsync(sql, new { Address = address });
        }

        /// <summary>
        /// Keyed by line Code alone, with no year filter. HasInDocumentAsync tests whether any line
        /// of an invoice has a non-null CodeRizIn, and ClearInDocument nulls every line that points
        /// at a given code.
        /// </summary>
        public async Task UpdateItemInCodeAsync(long itemCode, long itemInCode)
        {
            string sql = $"UPDATE RizFactor SET CodeRizIn = {itemInCode} WHERE Code = {itemCode}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task UpdateTaxPayersControledStateAsync(long serial, short fiscalYear, bool isControled)
        {
            string sql = $"UPDATE Factor SET TaxPayersIsControled = {isControled.ToInt()} WHERE SalMali = {fiscalYear} AND Code = {serial} ";
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Stores the inverse of the flag: isCancelledBase true writes CanBeMabna = 0.
        /// GetHeaderAsync sets HasCancelledBase only when every line has CanBeMabna 0 or null, and
        /// that makes ActionState 3. The codes are joined into the IN list, so codes 5 and 9 give
        /// IN(5,9).
        /// </summary>
        public async Task UpdateItemCancelledBaseStateAsync(IEnumerable<long> itemCodes, short fiscalYear, bool isCancelledBase)
        {
            string sql = $"UPDATE RizFactor SET CanBeMabna = {isCancelledBase.Not().ToInt()} WHERE Code IN({itemCodes.Join(",")}) and SalMali = {fiscalYear}";
            await _connectionContext.ExecuteAsync(sql);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the lines and their modifier rows first. DeleteItemAsync without codes removes
        /// every line of the invoice, and only then is the Factor row removed. Tax info, settlement
        /// links and log rows are left for their own methods.
        /// </summary>
        public async Task DeleteAsync(long serial, short fiscalYear)
        {
            await DeleteItemAsync(serial,fiscalYear);
            string sql = $"DELETE Factor WHERE SalMali = {fiscalYear} AND Code = {serial}";
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Both deletes go in one batch, separated by a line break. TaxError rows are matched on
        /// FactorSerial and Gn_FactorTaxInfo rows on FCCode, each with the same SalMali.
        /// </summary>
        public async Task DeleteTaxInfoAsync(long serial, short fiscalYear)
        {
            string sql = $"DELETE TaxError WHERE FactorSerial = {serial} AND SalMali = {fiscalYear}\r\n" +
                     $"DELETE Gn_FactorTaxInfo WHERE FCCode = {serial} AND SalMali = {fiscalYear}";

            await _connectionContext.ExecuteAsync(sql);
        }
        
        /// <summary>
        /// Removes, for several invoices of one year at once, the Factor_TasvehTrs link rows from
        /// which GetHeaderAsync reads TrsDocumentSerial.
        /// </summary>
        public async Task DeleteTrsSettlementAsync(IEnumerable<long> serials, short fiscalYear)
        {
            string sql = $"DELETE Factor_TasvehTrs WHERE Factor_Salmali = {fiscalYear} AND Factor_No IN ({serials.Join(",")})";
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Marks the invoices as sent to the customer club, so that the sendable-invoice query
        /// (IsSent = 0) no longer picks them up.
        /// </summary>
        public async Task SetFactorIsSent(IEnumerable<long> serials, short fiscalYear)
        {
            // Code IN @Serials relies on Dapper's list expansion, which writes the parentheses
            // itself. ToList fixes the sequence once before it is bound.
            const string sql = "UPDATE Factor SET IsSent = 1 WHERE SalMali = @FiscalYear AND Code IN @Serials";
            await _connectionContext.ExecuteAsync(sql, new { FiscalYear = fiscalYear, Serials = serials.ToList() });
        }
        #endregion

        #region Properites
        /// <summary>
        /// Loads one header, then its lines, and computes the four totals in C# from the line DTOs
        /// rather than from stored sums. When no Factor row matches, the method returns null and
        /// reads no lines.
        /// </summary>
        public async Task<ShopInvoiceDto> GetShopInvoiceAsync(long serial, short fiscalYear)
        {
            // CorrespondentTitle appends ' - ' and CustomerDesc only when they differ from the
            // party's name. Name 'A' with desc 'B' gives 'A - B', desc 'A' gives 'A', and a null
            // desc fails the <> test and adds nothing. CorrespondentTel prefers EtcTel and falls
            // back to MobileNo. The INNER JOIN to TarafHV returns no row for an invoice whose
            // Code_Tarafh has no party row.
            string sql = $"""
                SELECT             
                   Serial = F.Code,
                   Date = DateM,
                   Time = InsertTime,
                   IssuerUserName = L.UserName,
                   FiscalYear = F.SalMali,
                   DocumentTypeCode = F.State,
                   CorrespondentTitle = Th.FullNameFamil + 
                       CASE 
                           WHEN F.CustomerDesc <> Th.FullNameFamil THEN ' - ' + F.CustomerDesc
                           ELSE '' 
                       END,
                   CorrespondentTel = ISNULL(F.EtcTel,Th.MobileNo),
                   CorrespondentCode = F.Code_Tarafh,
                   OrderingChannelCode,
                   SaleModelCode,
                   Summary = F.Tozihat,
                   ReferenceCode = CodeAtf,
                   Number = F.CodeUser
                FROM Factor F         
                LEFT JOIN lusers L ON L.usercode = F.codeuserinsert 
                INNER JOIN TarafHV Th ON Th.Code = F.Code_Tarafh
                WHERE F.Code = {serial} AND F.SalMali = {fiscalYear}
                """;

            ShopInvoiceDto? results = await _connectionContext.QueryFirstOrDefaultAsync<ShopInvoiceDto>(sql);
            if(results is not null)
            {
                results.Items = await GetShopInvoiceItemAsync(serial, fiscalYear);
                // Each total is a plain sum over the lines, so lines with SumPrice 100 and 50 give
                // 150. An invoice with no lines gets zeros, because LINQ Sum over an empty
                // sequence is 0.
                results.SumPrice = results.Items.Sum(x => x.SumPrice);
                results.SumDiscount = results.Items.Sum(x => x.Discount);
                results.SumValueAdded = results.Items.Sum(x => x.ValueAdded);
                results.SumNetPrice = results.Items.Sum(x => x.NetPrice);
            }
            return results;
        }

        /// <summary>
        /// Each money column is multiplied by Zarib_Arz, or by 1 when the rate is null. NetPrice is
        /// SumPrice minus Discount plus Tax plus Toll. For example, SumMablagh 100, Takhfif_Riz 10,
        /// MablaghMaliyat 9 and Mablaghavarez 1 at rate 2 give 200, 20, 18, 2 and NetPrice 200. Qty
        /// is ABS, so negative stored quantities come back positive. ProductName prefers the
        /// property's name over the product's and is trimmed on both sides.
        /// </summary>
        public async Task<IEnumerable<ShopInvoiceItemDto>> GetShopInvoiceItemAsync(long serial, short fiscalYear)
        {
            string sql = $"""
                SELECT
                   ProductCode = Rz.Code_Kala,
                   ProductPropertyCode = Rz.CodePartProperty,
                   ProductName = LTRIM(RTRIM(ISNULL(PR.Name, KA.Name))),
                   Qty = ABS(Rz.Qty),
                   SumPrice = rz.SumMablagh * ISNULL(Rz.Zarib_Arz,1),
                   Discount = Rz.Takhfif_Riz * ISNULL(Rz.Zarib_Arz,1),
                   Tax = Rz.MablaghMaliyat * ISNULL(Rz.Zarib_Arz,1),
                   Toll = Rz.Mablaghavarez * ISNULL(Rz.Zarib_Arz,1),
                   ValueAdded = Rz.MablaghMaliyat * ISNULL(Rz.Zarib_Arz,1) + Rz.Mablaghavarez * ISNULL(Rz.Zarib_Arz,1),
                   NetPrice = (rz.SumMablagh * ISNULL(Rz.Zarib_Arz,1)) - (Rz.Takhfif_Riz * ISNULL(Rz.Zarib_Arz,1)) + (Rz.MablaghMaliyat * ISNULL(Rz.Zarib_Arz,1)) + (Rz.Mablaghavarez * ISNULL(Rz.Zarib_Arz,1)),
                   UnitCode = Rz.Code_Unit,
                   Code = Rz.Code,
                   Summary = Rz.Tozihat,
                   StoreCode = Rz.Code_Anbar,
                   StoreName = An.Name,
                   ProductNature = Ka.Nature,
                   HasAutoOpenModifier =
                   CASE WHEN EXISTS (
                       SELECT 1 
                       FROM Sl_Product_Modifier PM
                       INNER JOIN Sl_ModifierHeader MH ON MH.Code = PM.ModifierCode
                       WHERE PM.ProductCode = Ka.Code
                         AND MH.IsAutoOpening = 1
                   ) THEN 1 ELSE 0 END
                FROM RizFactor Rz
                INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
                LEFT JOIN Anbar An ON An.Code = Rz.Code_Anbar
                LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                WHERE 
                   Rz.Factor_No = {serial} AND Rz.SalMali = {fiscalYear}
                """;

            IEnumerable<ShopInvoiceItemDto> results = await _connectionContext.QueryAsync<ShopInvoiceItemDto>(sql);
            // Each returned line costs two further queries: its modifiers by line Code and the
            // units linked to its product. The number of round trips therefore grows with the
            // number of lines.
            foreach (ShopInvoiceItemDto item in results)
            {
                item.Modifiers = await GetItemModifiersAsync(item.Code);
                item.Units = (await GetProductUnitsAsync(item.ProductCode)).ToList();
            }
            return results;
        }
        
        /// <summary>
        /// Builds a shop-invoice-shaped DTO from a ReserveHeader row instead of a Factor row.
        /// Table, guest, pager, serial and reference values are fixed at 0, time at '00:00:00',
        /// DocumentTypeCode and SaleModelCode at 1, and FiscalYear is the first four characters of
        /// DateLocal. A saleSystemCode of 0 adds no filter; any other value also requires a
        /// matching SaleSystemCode.
        /// </summary>
        public async Task<ShopInvoiceMelroriaDto?> GetReserveInvoiceMelroriaAsync(long serial, short saleSystemCode)
        {
            // The LEFT JOINs let a reserve without a matching customer or zone still return. The
            // zone fields then fall back to -1, '' and ShippingCost 0, and CorrespondentTel falls
            // back to ''.
            string sql = $"""
                SELECT DISTINCT  
                   TableCode=0,
                   '' AS TableName,
                   GuestCount=0,
                   Pager=0,
                   Serial = 0,
                   Date = DateLocal,
                   Time = '00:00:00',
                   IssuerUserName = L.UserName,
                   FiscalYear = SUBSTRING(DateLocal,1,4),
                   DocumentTypeCode = 1,
                   CorrespondentTitle = Th.FullNameFamil + 
                       CASE 
                           WHEN F.CustomerDesc <> Th.FullNameFamil THEN ' - ' + F.CustomerDesc
                           ELSE '' 
                       END,
                   CorrespondentTel = ISNULL(Th.MobileNo,''),
                   CorrespondentCode = F.CustomerCode,
                   OrderingChannelCode=0,
                   SaleModelCode=1,
                   Summary = F.Description,
                   ReferenceCode = 0,
                   Number = F.UserCode,
                   ZoneCode=ISNULL(Zo.Code,-1),
                   ZoneName=ISNULL(Zo.Name,''),
                   ShippingCost=ISNULL(Zo.ShippingCost,0),
                   ProductNature = null,
                   HasAutoOpenModifier =
                   CASE WHEN EXISTS (
                       SELECT 1 
                       FROM Sl_Product_Modifier PM
                       INNER JOIN Sl_ModifierHeader MH ON MH.Code = PM.ModifierCode
                       Inner JOIN Kala Ka on Ka.Code=PM.ProductCode
                       WHERE PM.ProductCode = Ka.Code
                         AND MH.IsAutoOpening = 1
                   ) THEN 1 ELSE 0 END
                FROM ReserveHeader F         
                LEFT JOIN lusers L ON L.usercode = F.UserCode 
                LEFT JOIN TarafHV Th ON Th.Code = F.CustomerCode
                LEFT JOIN [Zone] Zo ON Zo.Code=Th.ZoneCode
                WHERE F.Code = {serial} {(saleSystemCode != 0 ? $"AND SaleSystemCode = {saleSystemCode}" : "")}
                """;

            ShopInvoiceMelroriaDto? results = await _connectionContext.QueryFirstOrDefaultAsync<ShopInvoiceMelroriaDto>(sql);
            if (results is not null)
            {
                // Totals are summed from the reserve lines in C#, exactly as for shop invoices.
                results.Items = await GetShopInvoiceReserveItemAsync(serial);
                results.SumPrice = results.Items.Sum(x => x.SumPrice);
                results.SumDiscount = results.Items.Sum(x => x.Discount);
                results.SumValueAdded = results.Items.Sum(x => x.ValueAdded);
                results.SumNetPrice = results.Items.Sum(x => x.NetPrice);
            }
            return results;
        }

        /// <summary>
        /// Reads lines from ReserveDetails by ReserveCode. Amounts are taken as stored with no rate
        /// multiplier, Summary is always '' and StoreCode 0. NetPrice is 100 - 10 + 9 + 1 = 100 for
        /// SumPrice 100, Discount 10, Tax 9 and Toll 1. Modifiers come from the waiting-list
        /// modifier table keyed by the detail's Code, not from the invoice modifier table.
        /// </summary>
        public async Task<IEnumerable<ShopInvoiceItemDto>> GetShopInvoiceReserveItemAsync(long serial)
        {
            string sql = $"""
                SELECT
                   ProductCode = Rz.ProductCode,
                   ProductPropertyCode = Rz.ProductPropertyCode,
                   ProductName = LTRIM(RTRIM(KA.Name)),
                   Qty = ABS(Rz.Amount),
                   SumPrice = rz.SumPrice ,
                   Discount = Rz.Discount ,
                   Tax = Rz.Tax ,
                   Toll = Rz.Toll ,
                   ValueAdded = Rz.Tax  + Rz.Toll,
                   NetPrice = (rz.SumPrice) - (Rz.Discount) + (Rz.Tax) + (Rz.Toll),
                   UnitCode = Rz.UnitCode,
                   Code = Rz.Code,
                   Summary = '',
                   StoreCode = 0,
                   ProductNature = Ka.Nature,
                   HasAutoOpenModifier =
                   CASE WHEN EXISTS (
                       SELECT 1 
                       FROM Sl_Product_Modifier PM
                       INNER JOIN Sl_ModifierHeader MH ON MH.Code = PM.ModifierCode
                       WHERE PM.ProductCode = Ka.Code
                         AND MH.IsAutoOpening = 1
                   ) THEN 1 ELSE 0 END
                FROM ReserveDetails Rz
                INNER JOIN Kala Ka ON Ka.Code = Rz.ProductCode         
                WHERE 
                   Rz.ReserveCode = {serial} 
                """;

            IEnumerable<ShopInvoiceItemDto> results = await _connectionContext.QueryAsync<ShopInvoiceItemDto>(sql);
            foreach (ShopInvoiceItemDto item in results)
            {
                item.Modifiers = await GetWatingListItemModifiersAsync(item.Code);
                item.Units = (await GetProductUnitsAsync(item.ProductCode)).ToList();
            }
            return results;
        }
        
        /// <summary>
        /// Lists the Sl_PayInfo rows whose CodeSanad and SalMali match the invoice.
        /// TrsOperationTypeCode is 1 when the invoice type's CodeMoadel is 1 and 2 otherwise, and
        /// its name is the translated label chosen the same way. TrsTypeCode remaps
        /// CodeNoeePardakht 1 to 0, 3 to 1 and 4 to 5, and passes any other value through, so 2
        /// stays 2.
        /// </summary>
        public async Task<IEnumerable<ShopInvoiceSettlementDto>> GetShopInvoiceSettlementAsync(long serial, short fiscalYear)
        {
            string sql = $"""
                SELECT 
                   Code = F.Code,
                	InvoiceSerial = F.CodeSanad,
                	Summary = F.Tozihat,
                	Amount = F.Mablagh,
                	TrackingCode = F.CodePeigiri,
                   TrackingDate = F.TrackingDate,
                   PosCode = F.CodeBank,
                   PosName = B.Name,
                   CorrespondentCode = Fc.Code_Tarafh,
                   TrsOperationTypeCode = case when Ft.CodeMoadel = 1 then 1 else 2 end,
                   TrsOperationTypeName = case when Ft.CodeMoadel = 1 then N'{translate.GetValue("دریافت")}' else N'{translate.GetValue("پرداخت")}' end,
                   TrsTypeCode = 
                       CASE 
                		    WHEN CodeNoeePardakht = 1 THEN 0
                			WHEN CodeNoeePardakht = 3 THEN 1
                			WHEN CodeNoeePardakht = 4 THEN 5
                			ELSE CodeNoeePardakht
                       END,
                   TrsTypeName = NoePardakht
                FROM Sl_PayInfo F
                INNER JOIN Factor Fc ON Fc.SalMali = F.SalMali AND Fc.Code = F.CodeSanad 
                INNER JOIN FactorTypes FT ON FT.Code = Fc.State 
                LEFT JOIN Bank B on B.Code = F.CodeBank
                WHERE F.CodeSanad = {serial}
                   AND F.SalMali= {fiscalYear}
                """;

            return await _connectionContext.QueryAsync<ShopInvoiceSettlementDto>(sql);
        }

        /// <summary>
        /// Reads full header rows for several serials of one year, with line totals aggregated from
        /// V_An_RizSanadMandeh. SumNetPrice is SumPrice - SumDiscount + SumTax + SumToll. The INNER
        /// JOINs drop invoices that lack a tarafHV, FactorTypes or v_MoadelBaFactorTypes row. The
        /// line aggregate is a LEFT JOIN, so an invoice without lines still returns, with null
        /// sums. Lines are grouped per currency code and rate as well, so an invoice whose lines
        /// use two code and rate pairs comes back as two rows.
        /// </summary>
        public async Task<IEnumerable<FactorHeaderDto>> GetHeaderAsync(IEnumerable<long> serials, short fiscalYear)
        {
            // ActionState is chosen in order. It is 3 when HasCancelledBase is 1, which is a MIN
            // over a per-line flag that is 1 for CanBeMabna 0 or null, so only when every line has
            // it. Next it is 0 when RemainSumQty equals SumQty or CodeMoadel is 14, then 1 when
            // RemainSumQty is 0, else 2. SumQty 10 with 4 remaining gives 2; with 0 remaining it
            // gives 1. StoreCode is the single store, or -2 across several stores: stores 3,3 give
            // 3 and stores 3,5 give -2.
            string sql = $$"""
                SELECT 
                   Serial = F.code,
                   FiscalYear = F.SalMali,
                   Number = F.id,
                   ReferenceCode = F.CodeAtf,
                   DocumentTypeCode = F.state,
                   DocumentTypeParentCode = Fc.CodeMoadel,
                   CorrespondentCode = Code_Tarafh,
                   CorrespondentName = Tf.FullNameFamil,
                   CorrespondentTitle = F.customerdesc,
                   CorrespondentTel = F.etctel,
                   CorrespondentMobileNo = Tf.MobileNo,
                   CorrespondentNationalCode = Tf.CodeMelli,
                   Correspondent2Code = Code_Tarafh2,
                   Summary = F.tozihat,
                   Date = F.datem,
                   Time = F.inserttime,
                   ShoppingCenterCode = Code_Sl_Centers,
                   MarketerCode = Bazaryab,
                   StoreCode = Rz.StoreCode,
                   PosCashDeskCode = F.codepossystem,
                   ToStoreCode = CodeAnbarMoghabel,
                   IsQtyRegistration = CASE WHEN ISNULL(F.codehssanad, 0) <= 0 THEN 1 ELSE 0 END,
                   CurrencyTypeCode = Rz.CurrencyTypeCode,
                   CurrencyRate = Rz.CurrencyRate,
                   IsCertained = Gatee,
                   DeviceName = RegistrationSystem,
                   SaleSystemCode = ISNULL(F.salesystemcode, 1),
                   SaleSystemParentCode = Sp.code,
                   IsCanceled = IsEbtal,
                   TaxPayersId = F.TaxId,
                   TaxPayersTemplateCode = CodeTaxTmpl,
                   TaxPayersTypeCode = CodeTaxType,
                   TaxPayersTrackingId = F.TaxReferenceNumber,
                   TaxPayersReferenceId = F.IrTaxId,
                   SettlementTypeCode = Pt.Code,
                   RegDate = F.date_regm ,
                   DocumentTypeName = Fc.Name,
                   ProductDeliveryAddress = F.AddressTahvilKala,
                   IssuerUserName = L.username,
                   ActionState = CASE 
                                   WHEN HasCancelledBase = 1 THEN 3
                                   WHEN RemainSumQty = SumQty OR Fc.CodeMoadel = 14 THEN 0
                                   WHEN RemainSumQty = 0 THEN 1
                                   ELSE 2
                                 END,
                   SumValueAdded = Rz.SumTax + Rz.SumToll,
                   SumDiscount = Rz.SumDiscount,
                   SumPrice = Rz.SumPrice,
                   SumNetPrice = Rz.SumPrice - Rz.SumDiscount + Rz.SumTax + Rz.SumToll,
                   AccDocumentNumber = F.CodeHsSanad,
                   TrsDocumentSerial = T.Id_SanadTrs,
                   IsSaleDocument = CASE WHEN Fp.IsAnbar = 0 THEN 1 ELSE 0 END,
                   IsInventoryEffectable = Fc.StateMojodi,
                   StateInOut = Fc.NoeeGardesh
                FROM Factor F WITH(NOLOCK)
                LEFT JOIN lusers L ON L.usercode = F.codeuserinsert 
                LEFT JOIN Factor_TasvehTrs T ON T.Factor_No = F.Code AND T.Factor_SalMali = F.SalMali
                LEFT JOIN salesystem S ON S.code = ISNULL(F.salesystemcode, 1) 
                LEFT JOIN salesystemparent Sp ON Sp.code = S.parentcode 
                INNER JOIN tarafHV Tf ON Tf.code = F.code_tarafh
                INNER JOIN FactorTypes Fc ON F.state = Fc.Code
                INNER JOIN v_MoadelBaFactorTypes Fp ON Fp.Code = Fc.CodeMoadel
                LEFT JOIN sl_pardakhttypes Pt ON Pt.Code = F.CodeNoePardakht
                LEFT JOIN (
                   SELECT 
                       FC_Code,
                       Fc_SalMali,
                       /* تک‌انباره: MIN همان انبار واقعی است (رفتار قبلی / فروشگاهی)
                          چندانباره: سنینل منفی دو تا مصرف‌کننده بداند انبار فقط از ریز معتبر است */
                       StoreCode = CASE WHEN COUNT(DISTINCT RZ_Code_Anbar) > 1 THEN CAST(-2 AS bigint) ELSE MIN(RZ_Code_Anbar) END,
                       CurrencyTypeCode = Rz_CodeArz,
                       CurrencyRate = Rz_Zarib_Arz,
                       RemainSumQty = SUM(Mandeh), 
                       SumQty = SUM(Qty),
                       SumTax = SUM(Rz_maliyat),
                       SumToll = SUM(Rz_Avarez),
                       SumDiscount = SUM(Rz_Takhfif_Riz),
                       SumPrice = SUM(rz_summablagh),
                       HasCancelledBase = MIN(CASE WHEN ISNULL(Rz_CanBeMabna,0) = 0 THEN 1 ELSE 0 END)
                   FROM V_An_RizSanadMandeh Rz 
                   GROUP BY FC_Code, Fc_SalMali, Rz_CodeArz, Rz_Zarib_Arz
                   )Rz ON Rz.FC_Code = F.Code AND Rz.Fc_SalMali = F.SalMali 
                WHERE F.salmali = {{fiscalYear}} 
                   AND F.code IN({{serials.Join(",")}})
                """;
            // IsQtyRegistration is 1 when CodeHsSanad is null, zero or negative. A null
            // salesystemcode reads as 1, both in SaleSystemCode and in the salesystem join.
            // IsSaleDocument is 1 when the parent type's IsAnbar is 0. Dapper maps each column to
            // the FactorHeaderDto property of the same name.
            return await _connectionContext.QueryAsync<FactorHeaderDto>(sql);
        }
        
        /// <summary>
        /// Returns every RizFactor column through Riz.*, so only columns whose names match
        /// FactorItemDto properties are filled. IN with one serial acts as equality.
        /// </summary>
        public async Task<IEnumerable<FactorItemDto>> GetItemsAsync(long serial, short fiscalYear)
        {
            string sql = $"""
                SELECT 
                   Riz.*
                   FROM RizFactor Riz            
                WHERE Riz.salmali = {fiscalYear} 
                   AND Riz.Factor_No IN({serial})
                """;
            return await _connectionContext.QueryAsync<FactorItemDto>(sql);
        }

        /// <summary>
        /// Reuses GetItemsSql with only the year and this single serial, so every other filter
        /// stays off. The inherited GetAllAsync wraps the rows in a ResultSet.
        /// </summary>
        public async Task<ResultSet<WareHouseDocumentItemLongDto>> GetAllItemsBySerialAsync(long serial, short fiscalYear)
        {
            string sql = GetItemsSql(fiscalYear, [serial]);
            return await GetAllAsync<WareHouseDocumentItemLongDto>(sql);
        }

        /// <summary>
        /// Returns one store code per non-service line, so a store used by several lines repeats.
        /// Although Kala is LEFT JOINed, the k.IsServices = 0 test also drops lines with no Kala
        /// row or a null IsServices.
        /// </summary>
        public async Task<IEnumerable<long>> GetStoresAsync(long serial, short fiscalYear)
        {
            string sql = $"""
                SELECT Code_Anbar FROM RizFactor rf
                left join Kala k on rf.Code_kala = k.Code
                WHERE Factor_No = {serial} AND SalMali = {fiscalYear} AND k.IsServices = 0
                """;
            return await _connectionContext.QueryAsync<long>(sql);
        }
       
        /// <summary>
        /// The stored lines of the invoice whose code the given item list no longer holds: the same
        /// lines UpdateItemsAsync removes when the invoice is saved with these items. New items
        /// (no code yet) keep no stored line.
        /// </summary>
        public async Task<IEnumerable<FactorItemLiteDto>> GetDeletedProductsAsync(short fiscalYear, long serial, IEnumerable<FactorItemParamDto> items)
        {
            // Only positive codes count as kept; null or non-positive codes belong to new lines. A
            // null items list becomes an empty list. Dapper turns an empty list into an empty
            // subquery, so NOT IN then matches every stored line of the invoice.
            var keptCodes = items?.Where(x => x.Code > 0).Select(x => x.Code!.Value).ToList() ?? [];
            #region query
            // ProductId appends '-' and the property code to Shenaseh, so 'P1' with property 7
            // gives 'P1-7'. With a null CodePartProperty, '-' + NULL is NULL and ISNULL replaces
            // it with '', which leaves 'P1'. Qty is returned as ABS and InCode is the line's
            // CodeRizIn.
            const string sql = """
                SELECT
                   Code = Rz.Code,
                   ProductCode = Rz.Code_Kala,
                   ProductPropertyCode = Rz.CodePartProperty,
                   ProductName = LTRIM(RTRIM(ISNULL(Pr.Name, Ka.Name))),
                   ProductId = Ka.Shenaseh + ISNULL('-' + CAST(Rz.CodePartProperty as varchar), ''),
                   UnitCode = Rz.Code_Unit,
                   UnitName = Un.Name,
                   StoreCode = Rz.Code_Anbar,
                   StoreName = An.Name,
                   Qty = ABS(Rz.Qty),
                   InCode = Rz.CodeRizIn
                FROM RizFactor Rz
                INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
                LEFT JOIN Kala_Unit Un ON Un.Code = Rz.Code_Unit
                LEFT JOIN Anbar An ON An.Code = Rz.Code_Anbar
                LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                WHERE Rz.Factor_No = @Serial
                  AND Rz.SalMali = @FiscalYear
                  AND Rz.Code NOT IN @KeptCodes
                """;
            #endregion
            return await _connectionContext.QueryAsync<FactorItemLiteDto>(sql, new { Serial = serial, FiscalYear = fiscalYear, KeptCodes = keptCodes });
        }

        /// <summary>
        /// Collects store numbers from log descriptions of this invoice. The invoice is found from
        /// ParentKeyValue in the 'salmali;code' layout that InsertLogAsync registers, so '12;25'
        /// means SalMali 12 and Code 25. Entries are kept only when their NameAmaliat equals the
        /// fixed label and they were logged at or before the invoice's EditTime, newest CodeRiz
        /// first.
        /// </summary>
        public async Task<List<long>> GetDeletedRowStore(long invoiceSerial , short fiscalYear)
        {
            #region query
            // TRY_CAST yields NULL for a non-numeric part, so an entry with a malformed key simply
            // joins no invoice instead of raising an error.
            string sql = $$"""
                SELECT lg.TozihatLog
                FROM Gn_LogSystem lg
                INNER JOIN Factor fa
                    ON fa.SalMali = TRY_CAST(LEFT(lg.ParentKeyValue, CHARINDEX(';', lg.ParentKeyValue) - 1) AS INT)
                    AND fa.Code = TRY_CAST(SUBSTRING(lg.ParentKeyValue, CHARINDEX(';', lg.ParentKeyValue) + 1, 50) AS INT)                
                WHERE 
                    fa.EditTime >= lg.Modify_Time
                    AND lg.NameAmaliat = N'حذف'
                    AND lg.ParentKeyValue LIKE '%;%'
                    AND fa.Code = {{invoiceSerial}} 
                    AND fa.SalMali = {{fiscalYear}}
                ORDER BY lg.CodeRiz DESC;
                """;
            #endregion
            IEnumerable<string> deletedRowsDescription = await _connectionContext.QueryAsync<string>(sql);

            List<long> deletedRowsStore = [];
            foreach (string data in deletedRowsDescription)
            {
                // -1 is the value ExtractWarehouseNumber returns when it finds no store, so those
                // descriptions are skipped. The resulting list can hold repeats and can be shorter
                // than the set of log entries.
                long deletedWarehouse = ExtractWarehouseNumber(data);
                if (deletedWarehouse != -1)
                {
                    deletedRowsStore.Add(deletedWarehouse);
                }
            }

            return deletedRowsStore;
        }

        /// <summary>
        /// Returns the digit run that follows the fixed word in the pattern, with optional
        /// whitespace between them. A match whose digits are ' 12' returns 12. Null, blank or
        /// non-matching input returns -1. A digit run too long for a long makes long.Parse throw.
        /// </summary>
        public long ExtractWarehouseNumber(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return -1;

            // الگوی Regex برای پیدا کردن عدد بعد از "انبار " (اختیا	ری)
            string pattern = @"انبار\s*(\d+)";
            Match match = Regex.Match(input, pattern);

            if (match.Success)
            {
                return long.Parse(match.Groups[1].Value);
            }

            return -1;
        }

        public async Task<short> GetSaleModelCodeAsync(long serial, short fiscalYear)
        {
            string sql = $"SELECT SaleModelCode FROM Factor WHERE Code = {serial} AND SalMali = {fiscalYear}";
            return await _connectionContext.ExecuteScalarAsync<short>(sql);
        }

        /// <summary>
        /// Code_SL_Centers is written only when shoppingCenterCode is given. (5, null) updates
        /// SaleModelCode alone and leaves the centre as stored, while (5, 2) updates both columns.
        /// </summary>
        public async Task UpdateSaleModelCodeAsync(long serial, short fiscalYear, short saleModelCode, short? shoppingCenterCode = null)
        {
            string sql = $"""
                UPDATE Factor SET
                   SaleModelCode = {saleModelCode}
                   {(shoppingCenterCode is not null ? $", Code_SL_Centers = {shoppingCenterCode}" : "")}
                WHERE Code = {serial} AND SalMali = {fiscalYear}
                """;
            await _connectionContext.ExecuteAsync(sql);
        }
        
        /// <summary>
        /// Lists the invoice headers of one sale system from V_An_SanadPrice, and each optional
        /// argument adds one AND clause. A positive issuer code filters by inserting user. The date
        /// bounds are inclusive and compare the date part only. hasAccDocument true or false
        /// requires Fc_CodeHsSanad to be present or missing, and null accepts both. filter, sort
        /// and pageNo are handed to the inherited GetAllAsync.
        /// </summary>
        public async Task<ResultSet<ShopInvoiceHeaderDto>> GetAllShopInvoiceAsync(ShopSystemType saleSystem, int? issuerUserCode = null, DateTime? fromDate = null, DateTime? toDate = null, bool? hasAccDocument = null, string? filter = null, string? sort = null, int pageNo = -1)
        {
            #region sql
            // SaleSystemName is a translated label for SaleSystemCode 1 to 6, where 4 is the fixed
            // text 'POS'. Any other code has no ELSE branch and yields NULL. WHERE 1=1 lets every
            // optional clause start with AND. Dates are turned into SQL literals by
            // GetSystemDateToSql.
            string sql = $"""
                SELECT 
                   Serial = Fc.FC_Code,
                   Number = Fc.FC_ID,
                   Date = Fc.Fc_DateM,
                   Time = Fc.FC_InsertTime,
                   FiscalYear = Fc.SalMali,
                   CurrencyTypeCode = Fc.CodeArz,
                   CurrencyTypeName = Fc.NameArz,
                   AccDocumentNumber = Fc.Fc_CodeHsSanad,
                   SumTax = Fc.SumMaliyatRiz,
                   SumToll = Fc.SumAvarezRiz,
                   SumDiscount = Fc.SumTakhfifRiz,
                   SumNetPrice = Fc.TotalPrice,
                   CorrespondentName = Fc.TH_FullNameFamil,
                   CorrespondentCode = Fc.FC_Code_Tarafh,
                   CorrespondentTitle = Fc.CustomerDesc,
                   DocumentTypeName = Fc.FT_Name,
                   IssuerUserName = Fc.UserNameInserSanad,
                   IssuerUserCode = Fc.Fc_CodeUserInsert,
                   Summary = Fc.FC_Tozihat,
                   RegDate = Fc_date_regm,
                   SaleModelCode = Fc2.SaleModelCode,
                   SaleModelName = Sm.[Name],
                   SaleSystemName = 
                       CASE 
                           WHEN Fc2.SaleSystemCode = 1 THEN N'{translate.GetValue("بازرگانی")}' 
                           WHEN Fc2.SaleSystemCode = 2 THEN N'{translate.GetValue("فروشگاهی")}' 
                           WHEN Fc2.SaleSystemCode = 3 THEN N'{translate.GetValue("صدور فاکتور")}' 
                           WHEN Fc2.SaleSystemCode = 4 THEN N'POS' 
                           WHEN Fc2.SaleSystemCode = 5 THEN N'{translate.GetValue("سفارو")}' 
                           WHEN Fc2.SaleSystemCode = 6 THEN N'{translate.GetValue("ابرا")}' 
                       END
                FROM V_An_SanadPrice Fc WITH(NOLOCK)
                INNER JOIN Factor Fc2 ON Fc2.Code = Fc.FC_Code AND Fc2.SalMali = Fc.Fc_SalMali  
                LEFT JOIN Sl_SaleModel Sm WITH(NOLOCK) ON Sm.Code = Fc2.SaleModelCode
                WHERE 1=1
                   AND Fc2.SaleSystemCode = {saleSystem.ToInt()}
                   {((issuerUserCode is not null && issuerUserCode > 0) ? $"AND Fc.Fc_CodeUserInsert = {issuerUserCode}" : "")}
                   {(fromDate is not null ? $"AND CAST(Fc.Fc_DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}
                   {(toDate is not null ? $"AND CAST(Fc.Fc_DateM as date) <= " + toDate.GetSystemDateToSql() : "")}
                   {((hasAccDocument is not null && hasAccDocument.Value) ? "AND Fc.Fc_CodeHsSanad IS NOT NULL" : "")}
                   {((hasAccDocument is not null && hasAccDocument.Value.Not()) ? "AND Fc.Fc_CodeHsSanad IS NULL" : "")}
                """;
            #endregion

            return await GetAllAsync<ShopInvoiceHeaderDto>(sql, filter, pageNo, sort);
        }
        
        /// <summary>
        /// Finds the serials of documents whose lines refer to any line of this invoice through
        /// CodeRizMabna. Only the inner query is limited to the year, so referring documents from
        /// any year are returned. DISTINCT folds several referring lines of one document into one
        /// serial.
        /// </summary>
        public async Task<IEnumerable<long>> GetReferencedDocumentSerialsAsync(long serial, short fiscalYear)
        {
            string sql = $"""
                SELECT DISTINCT Factor_No 
                FROM RizFactor 
                WHERE CodeRizMabna IN (SELECT Code FROM RizFactor WHERE Factor_No = {serial} AND SalMali = {fiscalYear})
                """;
            return await _connectionContext.QueryAsync<long>(sql);
        }

        /// <summary>
        /// Asks a database function for the next number of a document type in a year.
        /// Fn_An_GetNewId2, with a trailing 1, is used when tax-payers numbering is on, and
        /// Fn_An_GetNewId otherwise. The function's value is returned unchanged.
        /// </summary>
        public async Task<long> GetMaxNumberAsync(short fiscalYear, int documentTypeCode, bool isTaxPayersNumbering)
        {
            string sql;
            if (isTaxPayersNumbering)
            {
                sql = $"SELECT dbo.Fn_An_GetNewId2({documentTypeCode},{fiscalYear},1)";
            }
            else
            {
                sql = $"SELECT dbo.Fn_An_GetNewId({documentTypeCode},{fiscalYear})";
            }
            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }

        public async Task<long> GetMaxSerialAsync(short fiscalYear)
        {
            // Returns the highest Code in the year plus 1, so a maximum of 41 gives 42. ISNULL
            // makes an empty year start at 1.
            string sql = $"select Isnull(max(code),0)+1 from Factor With(nolock) Where salmali= {fiscalYear}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }

        /// <summary>
        /// Sets Gatee on many invoices at once and always resets IsSanadUpdated to 0.
        /// CodeUserGhatie gets the logged-in user's code when certaining and NULL otherwise.
        /// GetConfirmedCountAsync counts only rows with IsSanadUpdated = 1, so after this call
        /// these invoices drop out of that count.
        /// </summary>
        public async Task ChangeCertainedStateAsync(IEnumerable<long> serials, short fiscalYear, bool isCertained)
        {
            string sql = $"""
                UPDATE Factor 
                SET Gatee = {(isCertained ? "1" : "0")},
                   IsSanadUpdated = 0, 
                   CodeUserGhatie = {(isCertained ? tokenHelper.LoginInfo.UserCode : "NULL")}
                WHERE Code IN ({serials.Join(",")}) 
                AND SalMali = {fiscalYear}
                """;
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Returns the tracked stock of the year whose balance is below zero. Balances are summed
        /// from V_RizFactorLight rows that have StateMojodi &gt; 0 and a State_Serialkala
        /// containing '1', '2' or '3', grouped by product, expiry, serial and store. A group
        /// qualifies when its key matches a line of this invoice or, if productCodes is non-empty,
        /// any line of those products in the year. Keys compare as one space-joined string, so
        /// product 7, no expiry, serial 'S1' and a null store give '7  S1 0'.
        /// </summary>
        public async Task<IEnumerable<TrackingStateFactorItemDto>> GetNegativeRemainedStatedProducts(long serial, short fiscalYear, IEnumerable<long>? productCodes = null)
        {
            string sql = $"""
                SELECT 
                   ProductCode = Code_kala,
                   ProductName = NameKala,
                	ProductExpireDate = ExpireDate,
                	ProductSerialNumber = SerialNo,
                	QtyRemained = Sum(Qty) 
                FROM V_RizFactorLight L 
                WHERE L.StateMojodi>0 
                   AND (CHARINDEX('3',ISNULL(State_Serialkala,Space(0)))>0 or CHARINDEX('1',ISNULL(State_Serialkala,Space(0)))>0 or CHARINDEX('2',ISNULL(State_Serialkala,Space(0)))>0 )
                   AND Salmali = {fiscalYear}
                   AND CAST(L.Code_kala as varchar)+Space(1)+ISNULL(ExpireDate,'')+SPACE(1)+ISNULL(SerialNo,'')+SPACE(1)+CAST(ISNULL(L.Code_Anbar,0) as varchar) 
                       IN ( 
                		    SELECT CAST(Code_kala as varchar)+Space(1)+ISNULL(ExpireDate,'')+SPACE(1)+ISNULL(SerialNo,'')+SPACE(1)+CAST(ISNULL(Code_Anbar,0) as varchar) 
                			FROM RizFactor 
                           WHERE ({(productCodes is not null && productCodes.Any() ? $"Code_kala IN ({productCodes.Join(",")}) OR" : "")} Factor_No={serial})
                               AND SalMali={fiscalYear}
                		)
                GROUP BY Code_kala, NameKala, ExpireDate, SerialNo, Code_Anbar
                HAVING SUM(Qty)<0 
                """;
            return await _connectionContext.QueryAsync<TrackingStateFactorItemDto>(sql);
        }

        /// <summary>
        /// Calls FN_AN_GetKalaMandehTable for one year, store, product, property and serial number
        /// from the given date. It returns the document date and time of every row whose mandeh is
        /// negative. An empty serial number is sent as NULL rather than as ''.
        /// </summary>
        public async Task<IEnumerable<FactorRemainedProduct>> GetNegativeRemainedProducts(short fiscalYear, long storeCode, long productCode, long? productPropertyCode, string productSerialNumber, DateTime date)
        {
            string sql = $"""
                SELECT 
                   DocumentDate = SanadDate,
                   DocumentTime = SanadTime 
                FROM dbo.FN_AN_GetKalaMandehTable(
                   {fiscalYear},
                   {storeCode},
                   {productCode},
                   @MinDate,
                   1,
                   {productPropertyCode.NullIf("null")},
                   @ProductSerialNumber)
                WHERE mandeh < 0
                """;
            return await _connectionContext.QueryAsync<FactorRemainedProduct>(sql, new { MinDate = date, ProductSerialNumber = string.IsNullOrEmpty(productSerialNumber) ? null : productSerialNumber });
        }

        #endregion

        #region Private
        private async Task InsertHeaderAsync(FactorHeaderBase entity)
        {
            #region Proc
            string proc = $"""
                SET @Serial = {(entity.Serial <= 0 ? -1 : entity.Serial)}
                SET @Number = {(entity.Number <= 0 ? -1 : entity.Number)}
                EXEC Sp_An_InsertSanad_New 
                   @Serial Out,
                   @CorrespondentCode,
                   @Date,
                   @Number,
                   @EditDate,
                   @QtyRegistration,
                   @DocumentTypeCode,
                   @MarketerCode,
                   0,
                   @Summary,
                   NULL,
                   0,
                   @DeliveryAddress,
                   @Time,
                   NULL,
                   {translate.GetValue(entity.RegistrationType).NullIf("null")},
                   NULL,
                   @ProductDeliveryAddress,
                   @RegDate,
                   @IssuerUserCode,
                   @FiscalYear,
                   @ToStoreCode,
                   @CorrespondentTitle,
                   @BranchCode,
                   @Correspondent2Code,
                   @ShoppingCenterCode,
                   @PosCashDeskCode,
                   @SettlementTypeCode,
                   @CorrespondentTel,
                   NULL,
                   @SaleSystemCode,
                   @TaxPayersReferenceId,
                   @ReferenceCode,
                   @OrderingChannelCode,
                   @SaleModelCode,
                   @DeviceName,
                   @RoundAmount,
                   @RoundAmountBase
                """;
            #endregion

            // Output registers Serial as an in/out parameter and copies its value back onto
            // entity.Serial after execution. InsertAsync depends on that value when it stamps the
            // lines.
            await _connectionContext.InsertAsync(
                proc, 
                new DynamicParameters(entity)
                    .Output(entity, x => x.Serial)); // خروجی
        }

        /// <summary>
        /// Update header
        /// </summary>
        protected async Task UpdateHeaderAsync(FactorHeaderBase entity)
        {
            // Number feeds both CodeUser and ID, which keeps them equal after an edit. This
            // matters because GetShopInvoiceAsync reads Number from CodeUser and GetHeaderAsync
            // reads it from id. Document type, sale system, sale model, issuer, Gatee, IsEbtal and
            // the tax columns are not in the SET list, so an edit leaves them as stored.
            string sql = """
                UPDATE Factor 
                SET Code_Tarafh = @CorrespondentCode,
                   DateM = @Date,
                   DateF = @DateFa,
                   CodeAtf = @ReferenceCode,
                	CodeUser = @Number,
                	ID = @Number,
                	Date_EditM = @EditDate,
                   Date_Edit = @EditDateFa,
                   EditTime = @EditTime,
                   StateSanad = @QtyRegistration,
                   Tozihat = @Summary,
                   BazarYab = @MarketerCode,
                   CodeUserUpdate = @EditorUserCode,
                   SaveCase = @RegistrationType,
                   AddressTahvilKala = @ProductDeliveryAddress,
                   InsertTime = @Time,
                   CodeAnbarMoghabel  = @ToStoreCode,
                	CustomerDesc = @CorrespondentTitle,
                	Code_Tarafh2 = @Correspondent2Code,
                	Code_SL_Centers = @ShoppingCenterCode,
                   CodeNoePardakht = @SettlementTypeCode,
                	EtcTel = @CorrespondentTel,
                   RoundAmount=@RoundAmount,
                   RoundAmountBase=@RoundAmountBase
                WHERE SalMali= @FiscalYear
                  AND Code = @Serial
                """;

            await _connectionContext.UpdateAsync(
                sql,
                new
                {
                    entity.CorrespondentCode,
                    entity.Date,
                    entity.DateFa,
                    entity.ReferenceCode,
                    entity.Number,
                    entity.EditDate,
                    entity.EditDateFa,
                    entity.EditTime,
                    entity.QtyRegistration,
                    entity.Summary,
                    entity.MarketerCode,
                    entity.EditorUserCode,
                    entity.RegistrationType,
                    entity.ProductDeliveryAddress,
                    entity.Time,
                    entity.ToStoreCode,
                    entity.CorrespondentTitle,
                    entity.Correspondent2Code,
                    entity.ShoppingCenterCode,
                    entity.SettlementTypeCode,
                    entity.CorrespondentTel,
                    entity.RoundAmount,
                    entity.RoundAmountBase,
                    entity.FiscalYear,
                    entity.Serial
                });
        }

        /// <summary>
        /// Update items 
        /// </summary> 
        /// <remarks>
        /// 1- Remove items that removed<br/>
        /// 2- Add new items<br/>
        /// 3- Update exists items
        /// </remarks>
        protected async Task UpdateItemsAsync(IEnumerable<FactorItemBase>? items, long serial, short fiscalYear)
        {
            #region Get removed items
            // Selects the stored line codes of the invoice that the given items do not hold. New
            // items' non-positive codes also go into the list, so items 11, 12 and a new 0 give
            // NOT IN (11,12,0). With a null or empty list the clause is left out and every stored
            // line is selected.
            string sql = $"SELECT Code FROM RizFactor \r\n" +
                           $"WHERE Factor_No = {serial} \r\n" +
                           $"  AND SalMali = {fiscalYear} \r\n" +
                           $"  {(items is not null && items.Any() ? $"AND Code NOT IN ({items.Select(x => x.Code).Join(",")})" : "")}";

            IEnumerable<long> removedItemCodes = await _connectionContext.QueryAsync<long>(sql);
            #endregion

            #region Delete removed items
            // Deletion runs only when items is non-empty. An update with no items therefore
            // selects every stored line above but deletes none of them.
            if (removedItemCodes.Any() && items is not null && items.Any())
            {
                foreach (long removeItem in removedItemCodes)
                {
                    // Reads each removed line's store before the line is deleted, which costs one
                    // query per line. DeleteItem2Async receives it as its storeCode argument.
                    sql = $"SELECT Code_Anbar FROM RizFactor WHERE Code = {removeItem}";
                    long storeCode = await _connectionContext.ExecuteScalarAsync<long>(sql);
                    await DeleteItem2Async(serial, fiscalYear, removeItem, storeCode);
                }
            }
            #endregion

            #region Add new items
            // Non-positive codes mark lines not stored yet. Unlike InsertAsync, this path does not
            // stamp the document serial, so each new item must already carry its DocumentSerial
            // and FiscalYear.
            IEnumerable<FactorItemBase>? newItems = items?.Where(x => x.Code <= 0);
            if (newItems is not null && newItems.Any())
            {
                foreach (FactorItemBase item in newItems)
                {
                    await InsertItemAsync(item);
                }
            }
            #endregion
            
            #region Update exists items
            // This filter is evaluated lazily, after the inserts have run. Items just inserted,
            // whose Code the insert filled in, now pass Code > 0 and are updated once as well.
            IEnumerable<FactorItemBase>? existsItems = items?.Where(x => x.Code > 0);
            if (existsItems is not null && existsItems.Any())
            {
                foreach (FactorItemBase item in existsItems)
                {
                    await UpdateItemAsync(item);
                }
            }
            #endregion
        }
        #endregion

        #region HasEntity
        /// <summary>
        /// Counts invoices dated within the inclusive range: isSaleDocument true selects parent
        /// types with IsAnbar = 0, and false selects IsAnbar &lt;&gt; 0. A positive currentSerial
        /// excludes that Code. There is no year filter, so the same Code in every year is excluded.
        /// </summary>
        public async Task<long> GetCountAsync(DateTime fromDate, DateTime toDate, bool isSaleDocument, long? currentSerial)
        {
            string sql = $"""
                SELECT COUNT(*) 
                FROM Factor T1
                INNER JOIN FactorTypes T2 ON T1.State = T2.Code
                INNER JOIN v_MoadelBaFactorTypes T3 ON T2.CodeMoadel = T3.Code
                WHERE DateM >= @FromDate AND DateM<= @ToDate
                   AND T3.IsAnbar {(isSaleDocument ? "=" : "<>")} 0
                   {(currentSerial.ToLong() > 0 ? $" AND T1.Code <> {currentSerial}" : "")}
                """;
            return await _connectionContext.ExecuteScalarAsync<long>(sql, new { FromDate = fromDate, ToDate = toDate });
        }

        /// <summary>
        /// Counts the year's invoices with IsSanadUpdated = 1. They can further be limited to dates
        /// strictly after fromDate, to the given serials, or to types whose StateMojodi equals the
        /// flag. Any non-null serials sequence adds the IN clause.
        /// </summary>
        public async Task<long> GetConfirmedCountAsync(short fiscalYear, DateTime? fromDate = null, bool? isInventoryEffectable = null, IEnumerable<long>? serials = null)
        {
            string sql = $"SELECT COUNT(*) \r\n" +
                           $"FROM Factor Fc WITH(NOLOCK) \r\n" +
                           $"INNER JOIN FactorTypes Ft on Ft.Code = Fc.State \r\n" +
                           $"WHERE SalMali = {fiscalYear}\r\n" +
                           $"   AND IsSanadUpdated = 1 \r\n" +
                           $"   {(fromDate is not null ? " AND DateM > @FromDate" : "")}\r\n" +
                           $"   {(serials is not null ? " AND Fc.Code IN (" + serials.Join(",") + ")" : "")}\r\n" +
                           $"   {(isInventoryEffectable is not null ? $"AND Ft.StateMojodi = {isInventoryEffectable.ToInt()}" : "")}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql, new { FromDate = fromDate });
        }

        /// <summary>
        /// Returns which of the given serials already have a TaxReferenceNumber.
        /// </summary>
        public async Task<IEnumerable<long>> GetTaxPayersSentSerialsAsync(short fiscalYear, IEnumerable<long> serials)
        {
            string sql = $"SELECT Code\r\n" +
                         $"FROM Factor\r\n" +
                         $"WHERE TaxReferenceNumber IS NOT NULL \r\n" +
                         $"   AND SalMali = {fiscalYear}\r\n" +
                         $"   AND Code IN ({serials.Join(",")})";

            return await _connectionContext.QueryAsync<long>(sql);
        }

        /// <summary>
        /// Same shape as the check above, but tests TaxId instead of TaxReferenceNumber.
        /// </summary>
        public async Task<IEnumerable<long>> GetTaxPayersRegisteredSerialsAsync(short fiscalYear, IEnumerable<long> serials)
        {
            string sql = $"SELECT Code\r\n" +
                         $"FROM Factor\r\n" +
                         $"WHERE TaxId IS NOT NULL \r\n" +
                         $"   AND SalMali = {fiscalYear}\r\n" +
                         $"   AND Code IN ({serials.Join(",")})";

            return await _connectionContext.QueryAsync<long>(sql);
        }

        /// <summary>
        /// True when an invoice of the same year and type already uses this CodeAtf. A positive
        /// serial leaves out the invoice being edited, so editing serial 30 with CodeAtf 5 ignores
        /// serial 30's own row.
        /// </summary>
        public async Task<bool> IsReferenceCodeExistsAsync(long referenceCode, short fiscalYear, int documentTypeCode, long? serial)
        {
            string sql = $"SELECT COUNT(*) \r\n" +
                           $"FROM Factor \r\n" +
                           $"WHERE CodeAtf = {referenceCode}\r\n" +
                           $"   AND SalMali = {fiscalYear} \r\n" +
                           $"   AND State = {documentTypeCode}\r\n" +
                           $"   {(serial.ToLong() > 0 ? $"AND Code <> {serial}" : "")}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        /// <summary>
        /// Returns the date and time of the invoice that owns a line, read through v_RizFactorLight
        /// by line Code.
        /// </summary>
        public async Task<FactorHeaderLiteDto> GeBaseFactorAsync(long baseArticleCode)
        {
            string sql = $"""
                SELECT 
                   Date = DateM,
                   Time = InsertTime 
                FROM v_RizFactorLight WITH(NOLOCK) WHERE Code = {baseArticleCode}
                """;
            
            return await _connectionContext.QueryFirstOrDefaultAsync<FactorHeaderLiteDto>(sql);
        }

        /// <summary>
        /// Returns the same date and time, joined straight from RizFactor to Factor on serial and
        /// year instead of through the view.
        /// </summary>
        public async Task<FactorHeaderLiteDto> GeBaseFactorCanceledAsync(long baseItemCode)
        {
            string sql = $"""
                SELECT 
                   Date = Fc.DateM,
                   Time = Fc.InsertTime
                FROM RizFactor Rz
                INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No 
                                     AND Fc.SalMali=Rz.SalMali
                WHERE Rz.Code = {baseItemCode}
                """;
            return await _connectionContext.QueryFirstOrDefaultAsync<FactorHeaderLiteDto>(sql);
        }
        #endregion

        #region InsertLogAsync
        /// <summary>
        /// Logs as the logged-in user and names the key columns 'salmali;code'. keyValue must
        /// follow that layout, because GetDeletedRowStore splits it on ';' when it reads the
        /// entries back.
        /// </summary>
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            await InsertGeneralLogAsync(
                description,
                operationName,
                tokenHelper.LoginInfo.UserCode.ToInt(),
                keyValue,
                "salmali;code",
                "سند انبار/فروش",
                 "");
        }

        public async Task<bool> HasLinkUserAsync(int userCode)
        {
            // True when any invoice of any year was inserted by this user.
            string sql = $"SELECT COUNT(*) FROM Factor WHERE CodeUserInsert = {userCode}";
            return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
        }

        public async Task<bool> HasLinkProductAsync(long productCode)
        {
            // True when any line of any year uses the product.
            string sql = $"SELECT COUNT(*) FROM RizFactor WITH(NOLOCK) WHERE code_kala = {productCode}";
            return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
        }
        #endregion

        #region Item
        private async Task InsertItemAsync(FactorItemBase item)
        {
            #region Query
            string sql = $$"""
                Exec @Code = Sp_An_InsertRizSanad 
                   @DocumentSerial,
                   @StoreCode,
                   @ProductCode,
                   @UnitCode,
                   @Qty,
                   @UnitRatio,
                   @SumPrice,
                   NULL,
                   @Summary,
                   @TrackingCode,
                   @TrackingDate,
                   NULL,
                   @Discount,
                   @Tax,
                   @Toll,
                   @PrimeCost,
                   @FiscalYear,
                   @BaseCode,
                   NULL,
                   @SerialNumber,
                   @CurrencyTypeCode,
                   @CurrencyRate,
                   @SummeryRiz01,
                   NULL,
                   NULL,
                   NULL,
                   NULL,
                   NULL,
                   NULL,
                   NULL,
                   NULL,
                   NULL,
                   @ProductPropertyCode,
                   @ExpireDate,
                   @Weight,
                   @Volume,
                   @Index
                """;

            // A null Modifiers list adds nothing. Each modifier appends one INSERT, so two
            // modifiers give the procedure call plus two INSERTs.
            if (item.Modifiers is not null)
            {
                foreach (FactorItem_ModifierDetail i in item.Modifiers)
                {
                    sql += $"""
                    
                    INSERT INTO Sl_FactorItem_ModifierDetail(FactorItemCode,ModifierDetailCode,Price)
                    VALUES(@Code,{i.ModifierDetailCode},{i.Price})
                    """;
                }
            }
            #endregion

            await _connectionContext.InsertAsync(
                sql, 
                new DynamicParameters(item)
                    .Output(item, x => x.Code)); // خروجی
        }

        /// <summary>
        /// Rewrites one line and shifts QtyReMain by the change in absolute quantity. Stored Qty -5
        /// with remain 2 and a new Qty of 8 gives 2 + (8 - 5) = 5. When BaseCode is set, the base
        /// line's QtyReMain becomes its own |Qty| minus the sum of |Qty| over all lines referring
        /// to it, so a base of 10 with dependents 3 and 4 gives 3.
        /// </summary>
        private async Task UpdateItemAsync(FactorItemBase item)
        {
            #region Query
            // On the right-hand side of SET, Qty still holds the row's old value, which is what
            // makes the delta work. The base recompute runs after the UPDATE, so it already counts
            // this line's new quantity.
            string sql = $$"""
                DECLARE @QtyRemain decimal(19,4)
                UPDATE RizFactor 
                SET    
                   Qty = @Qty,
                   Code_Anbar = @StoreCode,
                   Code_kala = @ProductCode,
                   Code_Unit = @UnitCode,
                   SumMablagh = @SumPrice,
                   Tozihat = @Summary,
                   Active_No = @TrackingCode,
                   Active_Date = @TrackingDate,
                   Takhfif_Riz = @Discount,
                   MablaghMaliyat = @Tax,
                   MablaghAvarez = @Toll,
                   GeymatTamamShodeh = @PrimeCost,
                   CodeArz = @CurrencyTypeCode,
                   Zarib_Arz = @CurrencyRate,
                   SerialNo = @SerialNumber,
                   CodePartProperty = @ProductPropertyCode,
                   ExpireDate = @ExpireDate,
                   Weight = @Weight,
                   Volume = @Volume,
                   QtyReMain = QtyReMain + (ABS(@Qty) - ABS(Qty)),
                   SummeryRiz01=@SummeryRiz01
                WHERE Code = @Code
                   AND Salmali = @FiscalYear
                   AND Factor_No = @DocumentSerial

                IF @BaseCode IS NOT NULL
                BEGIN
                   SET @QtyRemain=(SELECT SUM(ABS(Qty)) FROM RizFactor WHERE CodeRizMabna= @BaseCode)
                   UPDATE RizFactor SET QtyReMain=Abs(Qty)-IsNull(@QtyRemain,0) WHERE Code= @BaseCode      
                END
                """;

            // Modifiers are replaced as a whole: every stored modifier row of the line is deleted,
            // then the current list is inserted. A null list therefore leaves the line with no
            // modifiers.
            sql += $" DELETE FROM Sl_FactorItem_ModifierDetail WHERE FactorItemCode ={item.Code}";

            if (item.Modifiers is not null)
            {
                foreach (FactorItem_ModifierDetail i in item.Modifiers)
                {
                    sql += $"""
                    
                    INSERT INTO Sl_FactorItem_ModifierDetail(FactorItemCode,ModifierDetailCode,Price)
                    VALUES(@Code,{i.ModifierDetailCode},{i.Price})
                    """;
                }
            }
            #endregion

            await _connectionContext.UpdateAsync(
                sql, 
                new
                {
                    item.Code,
                    item.FiscalYear,
                    item.DocumentSerial,
                    item.Qty,
                    item.StoreCode,
                    item.ProductCode,
                    item.UnitCode,
                    item.SumPrice,
                    item.Summary,
                    item.TrackingCode,
                    item.TrackingDate,
                    item.Discount,
                    item.Tax,
                    item.Toll,
                    item.PrimeCost,
                    item.CurrencyTypeCode,
                    item.CurrencyRate,
                    item.SerialNumber,
                    item.ProductPropertyCode,
                    item.ExpireDate,
                    item.Weight,
                    item.Volume,
                    item.BaseCode,
                    item.ProductName,
                    item.ModifierNames,
                    item.SummeryRiz01
                });
        }

        /// <summary>
        /// Modifier rows are deleted first because their subquery finds them through the RizFactor
        /// codes that the second statement removes. With null or no itemCodes, every line of the
        /// invoice goes; with codes, only those lines of this invoice.
        /// </summary>
        private async Task DeleteItemAsync(long serial, short fiscalYear, IEnumerable<long>? itemCodes = null)
        {
            string sql = $"""
                DELETE FROM Sl_FactorItem_ModifierDetail
                WHERE FactorItemCode IN (
                    SELECT Code
                    FROM RizFactor
                    WHERE Factor_No = {serial} AND SalMali = {fiscalYear}
                    {(itemCodes is not null && itemCodes.Any() ? $"AND Code IN ({itemCodes.Join(",")})" : "")}
                );

                DELETE RizFactor 
                WHERE  SalMali = {fiscalYear} 
                  AND  Factor_No = {serial}
                  {(itemCodes is not null && itemCodes.Any() ? $"AND Code IN ({itemCodes.Join(",")})" : "")}
                """;
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Deletes one line with its modifiers. It reads CodeRizMabna first, because the row is
        /// gone afterwards, and then recomputes the base line's QtyReMain from the lines still
        /// referring to it. A base |Qty| of 10 with dependents 3 and 4 leaves 10 - 3 = 7 after the
        /// 4 is deleted. With no dependent left, ISNULL makes the remainder the full 10.
        /// </summary>
        private async Task DeleteItem2Async(long serial, short fiscalYear, long itemCode, long storeCode)
        {
            string sql = $$"""
                DECLARE @QtyRemain decimal(19,4)
                DECLARE @BaseCode as bigint
                SET @BaseCode = (SELECT CodeRizMabna FROM RizFactor WHERE Code = @Code AND Factor_No = @DocumentSerial AND SalMali = @FiscalYear)
                DELETE Sl_FactorItem_ModifierDetail WHERE FactorItemCode = @Code
                DELETE RizFactor 
                WHERE SalMali = @FiscalYear
                   AND Factor_No = @DocumentSerial
                   AND Code = @Code
                IF @BaseCode IS NOT NULL
                BEGIN
                   SET @QtyRemain=(SELECT SUM(ABS(Qty)) FROM RizFactor WHERE CodeRizMabna= @BaseCode)
                   UPDATE RizFactor SET QtyReMain=Abs(Qty)-IsNull(@QtyRemain,0) WHERE Code= @BaseCode      
                END        
                """;

            await _connectionContext.DeleteAsync<FactorItemBase>(
                sql,
                new { Code = itemCode, DocumentSerial = serial, FiscalYear = fiscalYear, StoreCode = storeCode }
            );
        }

        /// <summary>
        /// Builds the line query shared by the item readers, and each non-null argument adds one
        /// AND clause. isSaleDocument true or false selects IsAnbar 0 or 1, and isCanceled true or
        /// false selects IsEbtal 1 or 0. Quotes in trackingCode are doubled before it is embedded,
        /// so O'K becomes O''K.
        /// </summary>
        private string GetItemsSql(short fiscalYear, IEnumerable<long>? serials = null, DateTime? fromDate = null, DateTime? toDate = null, int? documentTypeCode = null, bool? isCanceled = null, string? trackingCode = null, bool? isSaleDocument = null)
        {
            #region sql
            // OUTER APPLY picks one tax row per line with the same product and TaxTypeCode. The
            // row's type must match FC_State or be unset, and its FromDate must be on or before
            // the document date or unset; the newest FromDate wins. NULL sorts last in DESC order,
            // so dated rows beat undated ones, and with no row ProductTax and ProductToll become
            // 0. QtyInMainUnit is |rz_qty| × Rz_ZaribTabdil, so 3 × 12 = 36.
            return $"""
                SELECT 
                   [Index]=Rz.Radif,
                   Code = rz_code,
                   ProductCode = rz_code_kala,
                   ProductId = ka_shenaseh + ISNULL('-' + CAST(rz_codepartproperty as varchar), ''),
                   ProductPropertyCode = rz_codepartproperty,
                   ProductName = ka_name,
                   ProductSerialNumber = Rz.serialno,
                   ProductBarcodeType = K.BarcodeType,
                   ProductTaxInPrice = K.TaxInPrice,
                   ProductCanReturn = ISNULL(K.CanReturn,1),
                   ProductTaxTypeCode = Ka_TaxType,
                   ProductTrackingState = ISNULL(ka_state_serialkala,'0'),
                   ProductTaxId = K.TaxId,
                   ProductTax = ISNULL(Tx.Tax,0),
                   ProductToll = ISNULL(Tx.Toll,0),
                   ProductIsServices = ka_isServices,
                   ProductUnitName = F.Ka_Name_unit_base,
                   ExpireDate = F.ExpireDate,
                   TrackingCode = rz_active_no,
                   TrackingDate = rz_active_date,
                   UnitCode = rz_code_unit,
                   UnitName = un_name,
                   UnitDecimalCount = un_decimalcount,
                   UnitRatio = F.ZaribTabdil,
                   Price = rz_fi,
                   MainPrice = rz_fi,
                   SumPrice = rz_summablagh,
                   Tax = rz_maliyat,
                   Toll = rz_avarez,
                   ValueAdded = rz_maliyat + rz_avarez,
                   Discount = rz_takhfif_riz,
                   NetPrice = rz_summablagh - rz_takhfif_riz + rz_maliyat + rz_avarez,
                   Qty = abs(rz_qty),
                   QtyInMainUnit = abs(rz_qty) * Rz_ZaribTabdil,
                   QtyRemain = mandeh,
                   Rz.Weight,
                   Rz.Volume,
                   Summary = rz_tozihat,
                   DocumentSerial = rz_factor_no,
                   DocumentNumber = Fc_Id,
                   DocumentDate = Fc.DateM,
                   CorrespondentName = Th.FullNameFamil,
                   CorrespondentCode = FC_Code_Tarafh,
                   DocumentTypeCode = Fc_State,
                   DocumentTypeName = FT_Name,
                   BaseCode = Rz.coderizmabna,
                   StoreCode = rz_code_anbar,
                   StoreName = AN_Name,
                   AccDocumentNumber = rz_code_hs_sanadan,
                   CurrencyTypeCode = rz_codearz,
                   CurrencyTypeName = Ar.Name,
                   CurrencyTypeDecimalCount = ar.decimalcount,
                   CurrencyRate = F.rz_zarib_arz,
                   PrimeCost = Rz_GeymatTamamShodeh,
                   IsCertained = Fc.Gatee,
                   IsCertainedTitle = CASE WHEN Fc.Gatee=1 THEN N'{translate.GetValue("قطعی")}' ELSE N'{translate.GetValue("غیرقطعی")}' END
                FROM V_an_rizsanadmandeh F   
                INNER JOIN RizFactor Rz ON Rz.Code = F.RZ_Code
                INNER JOIN Factor Fc ON Fc.Code = F.RZ_Factor_No 
                                    AND Fc.SalMali = F.Rz_SalMali
                INNER JOIN v_MoadelBaFactorTypes Fm ON Fm.Code = FT_CodeMoadel
                INNER JOIN TarafHV Th ON Th.Code = F.FC_Code_Tarafh  
                INNER JOIN hs_arzha Ar ON Ar.Code = F.rz_codearz 
                INNER JOIN Kala K ON K.Code = rz_code_kala 
                OUTER APPLY (
                   SELECT TOP 1 * 
                   FROM ({GetProductTaxSql(fiscalYear)}) Tx
                   WHERE (ISNULL(Tx.CodeFactorType,0) = F.FC_State OR Tx.CodeFactorType is null)
                       AND Tx.ProductCode = F.RZ_Code_kala 
                       AND (Tx.FromDate <= Fc.DateM OR Tx.FromDate is null)
                       AND Tx.TaxTypeCode = Ka_TaxType
                   ORDER BY FromDate DESC
                   ) Tx
                WHERE rz_salmali = {fiscalYear}
                {(isSaleDocument is not null && isSaleDocument.Value ? $"AND Fm.IsAnbar = 0" : "")}  
                {(isSaleDocument is not null && isSaleDocument.Value.Not() ? $"AND Fm.IsAnbar = 1" : "")}  
                {(serials is not null && serials.Any() ? $"AND rz_factor_no IN ({serials.Join(",")})" : "")}
                {(fromDate is not null ? $"AND Fc.DateM >= {fromDate.GetSystemDateToSql()}" : "")}
                {(toDate is not null ? $"AND Fc.DateM <= {toDate.GetSystemDateToSql()}" : "")}
                {(documentTypeCode is not null ? $"AND Fc_State = {documentTypeCode}" : "")}
                {(isCanceled is not null && isCanceled.Value ? $"AND Fc.IsEbtal = 1" : "")}
                {(isCanceled is not null && isCanceled.Value.Not() ? $"AND Fc.IsEbtal = 0" : "")}
                {(trackingCode is not null ? $"AND rz_active_no = N'{trackingCode.Replace("'", "''")}'" : "")}
                """;
            #endregion
        }
        #endregion

        #region GetProductTaxSql 
        /// <summary>
        /// Returns a SELECT listing every product with Tax and Toll. A linked Sl_DetailTax value is
        /// used when one exists. Otherwise the Sl_DefaultElements default applies, and only to
        /// TaxType 2, with CodeAmel 2 for Maleyat and 1 for Avarez and '%' stripped before the
        /// cast, so '9%' gives 9. Defaults prefer a specific type and year over NULL ones through
        /// the DESC ordering.
        /// </summary>
        private string GetProductTaxSql(short fiscalYear, long? documentTypeCode = null, DateTime? date = null)
        {
            // With date set, FromDate is capped at @Date and only RANK 1 per tax is kept, meaning
            // the newest FromDate and then the highest code. Without a date, every detail row
            // joins, so a product can appear several times. GetItemsSql passes only the year and
            // takes just the top row. A caller that sets date or documentTypeCode must bind @Date
            // or @DocumentTypeCode.
            return $"""

                                SELECT ProductCode = Ka.Code
                                      ,ProductName=Ka.Name
                                      ,TaxTypeCode=Ka.TaxType
                                      ,ProductId= Ka.Shenaseh
                                      ,Tax = ISNULL(El.TaxValue, Am.Maleyat)
                                      ,Toll = ISNULL(El.TollValue, Am.Avarez)
                                      ,El.CodeFactorType
                					  ,El.FromDate
                                  FROM Kala Ka 
                                  LEFT JOIN (
                                             SELECT Tx.Name
                                                   ,Codekala = ka.Code
                                                   ,Dt.TaxValue
                                                   ,Dt.TollValue
                                                   ,Dt.CodeSl_Tax
                                                   ,Li.CodeFactorType
                									   ,FromDate
                                               FROM Kala Ka 
                                              INNER JOIN Sl_Tax Tx ON Ka.TaxType = Tx.Code 
                                              INNER JOIN(
                                                         SELECT C = RANK() OVER(PARTITION BY CodeSl_Tax ORDER BY FromDate DESC, code DESC)
                                                               ,TaxValue
                                                               ,TollValue
                                                               ,CodeSl_Tax
                                                               ,FromDate
                                                           FROM Sl_DetailTax 
                                                          WHERE 1=1
                                                                {(date is not null ? $" AND CAST(FromDate as Date) <= @Date " : "")}
                                                        )Dt ON Dt.CodeSl_Tax = Tx.Code 
                                                               {(date is not null ? $" AND C = 1 " : "")} 
                                              INNER JOIN Sl_LinkTaxFacorType Li ON Li.CodeSl_Tax = Tx.Code 
                                                                                   {(documentTypeCode.ToLong() > 0 ? $" AND Li.CodeFactorType = @DocumentTypeCode " : "")}
                                            )El ON El.codekala = Ka.Code 
                                  LEFT JOIN (
                                             SELECT codetaxType = 2
                                                   ,Avarez = ISNULL((
                                                                     SELECT TOP 1 CAST(REPLACE(Qty, '%', SPACE(0)) as float) 
                                                                       FROM Sl_DefaultElements 
                                                                      WHERE 1=1
                                                                            {(documentTypeCode.ToLong() > 0 ? $" AND (CodeSanadType = @DocumentTypeCode or CodeSanadType IS NULL) " : "")} 
                                                                        AND (SalMali = {fiscalYear} OR salmali IS NULL) 
                                                                        AND CodeAmel = 1 
                                                                      ORDER BY CodeSanadType DESC, SalMali DESC 
                                                                   ),0)
                                                   ,Maleyat = ISNULL((
                                                                      SELECT TOP 1 CAST(REPLACE(Qty, '%', Space(0)) as float) 
                                                                        FROM Sl_DefaultElements 
                                                                       WHERE 1=1
                                                                             {(documentTypeCode.ToLong() > 0 ? $" AND (CodeSanadType = @DocumentTypeCode OR CodeSanadType IS NULL) " : "")} 
                                                                         AND (SalMali = {fiscalYear} OR salmali IS NULL) 
                                                                         AND CodeAmel = 2 
                                                                       ORDER BY CodeSanadType DESC, SalMali DESC 
                                                                    ),0) 
                            ) Am ON Am.codetaxType = Ka.TaxType 
                            
            """;
        }
        #endregion

        #region 
        /// <summary>
        /// Returns the owning invoice's serial, year, parent type, date and time for a line code.
        /// </summary>
        public async Task<FactorHeaderLiteDto> GetHeaderByItemCode(long itemCode)
        {
            string sql = $"""
                SELECT
                 Serial = Factor_No,
                 FiscalYear = Rz.SalMali,
                 DocumentTypeParentCode = Ft.CodeMoadel,
                 Date = Fc.DateM,
                 Time = Fc.InsertTime
                FROM RizFactor Rz
                INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali
                INNER JOIN FactorTypes Ft ON Fc.State = Ft.Code
                WHERE Rz.Code = {itemCode}
                """;
            return await _connectionContext.QueryFirstOrDefaultAsync<FactorHeaderLiteDto>(sql);
        }

        public async Task<IEnumerable<long>> GetItemCodesAsync(long serial, short fiscalYear)
        {
            string sql = $"SELECT Code FROM RizFactor WHERE Factor_No = {serial} AND SalMali = {fiscalYear}";
            return await _connectionContext.QueryAsync<long>(sql);
        }

        /// <summary>
        /// Sums SumMablagh × Zarib_Arz (1 when null) over service lines only. Lines of 100 at rate
        /// 1 and 50 at rate 2 give 200. ISNULL returns 0 when the invoice has no service lines.
        /// </summary>
        public async Task<decimal> GetServicesAmount(long serial, short fiscalYear)
        {
            string sql = $"""
                SELECT 
                   ISNULL(SUM(SumMablagh * ISNULL(Rz.Zarib_Arz,1)),0)  
                FROM RizFactor Rz With(nolock) 
                INNER JOIN Kala ka  With(nolock) ON ka.Code = Rz.Code_kala 
                WHERE Rz.SalMali = {fiscalYear}
                   AND Rz.Factor_No = {serial}
                   AND ISNULL(ka.IsServices,0) = 1 
                """;
            return await _connectionContext.QueryFirstOrDefaultAsync<decimal>(sql);
        }

        /// <summary>
        /// Returns per-product totals of service lines together with the product's sale and
        /// purchase account codes. SumPrice is scaled by the rate while SumPriceCurrency is the raw
        /// sum, so one line of 50 at rate 2 gives 100 and 50.
        /// </summary>
        public async Task<IEnumerable<FactorProductDto>> GetServiceProducts(long serial, short fiscalYear)
        {
            string sql = $"""
                SELECT 
                   ProductCode = Rz.Code_kala,
                   ProductName = Ka.Name,
                   ProductSaleSubsidiaryAccountCode = Ka.CodeMoein,
                   ProductSaleDetailAccountCode = Ka.CodeTafsili,
                   ProductSaleProjectAccountCode = Ka.CodeProject,
                   ProductSaleCostCenterAccountCode = Ka.CodeMHazineh,  
                   ProductPurchaseSubsidiaryAccountCode = Ka.PurchaseCodeMoein,
                   ProductPurchaseDetailAccountCode = Ka.PurchaseCodeTafsili,
                   ProductPurchaseProjectAccountCode = Ka.PurchaseCodeProject,
                   ProductPurchaseCostCenterAccountCode = Ka.PurchaseCodeMHazineh,
                   SumPrice = ISNULL(SUM(SumMablagh * ISNULL(Rz.Zarib_Arz,1)),0),
                   SumPriceCurrency = ISNULL(SUM(SumMablagh),0)
                FROM RizFactor Rz WITH(NOLOCK) 
                INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala 
                WHERE Rz.SalMali = {fiscalYear}
                   AND Rz.Factor_No = {serial}
                   AND ISNULL(Ka.IsServices,0) = 1 
                GROUP BY Rz.Code_kala,Ka.Name,Ka.CodeMoein,Ka.CodeTafsili,Ka.CodeProject,Ka.CodeMHazineh,
                Ka.PurchaseCodeMoein,Ka.PurchaseCodeTafsili,Ka.PurchaseCodeProject,Ka.PurchaseCodeMHazineh 
                """;
            return await _connectionContext.QueryAsync<FactorProductDto>(sql);
        }

        /// <summary>
        /// Checks ID within the type and year. Any serial with a value is excluded, even 0, whereas
        /// IsReferenceCodeExistsAsync excludes only a positive one.
        /// </summary>
        public async Task<bool> IsNumberExistsAsync(short fiscalYear, int documentTypeCode, long number, long? serial = null)
        {
            string sql = $"SELECT COUNT(*) \r\n" +
                         $"FROM Factor\r\n" +
                         $"WHERE SalMali = {fiscalYear}\r\n" +
                         $"   AND ID = {number}\r\n" +
                         $"   AND State = {documentTypeCode}\r\n" +
                         $"   {(serial.HasValue ? $"AND Code <> {serial}" : "")}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        /// <summary>
        /// Returns a TaxId longer than ten characters from the invoices that own the given lines.
        /// DISTINCT has no ORDER BY, so when several invoices qualify, which TaxId comes first is
        /// not fixed.
        /// </summary>
        public async Task<string> GetTaxPayersIdByItemCodeAsync(IEnumerable<long> itemCodes)
        {
            string sql = $"SELECT DISTINCT TaxId\r\n" +
                         $"FROM RizFactor Rz\r\n" +
                         $"INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali\r\n" +
                         $"WHERE Rz.Code IN ({itemCodes.Join(",")})\r\n" +
                         "   AND LEN(ISNULL(Fc.TaxId,Space(0)))>10";
            return await _connectionContext.QueryFirstOrDefaultAsync<string>(sql);
        }

        public async Task<decimal> GetBaseQtyAsync(long baseItemCode)
        {
            // Returns the base line's quantity as ABS(QtyMain) from v_RizFactorLight.
            string sql = $"SELECT ABS(QtyMain) FROM v_RizFactorLight WHERE Code = {baseItemCode}";
            return await _connectionContext.QueryFirstOrDefaultAsync<decimal>(sql);
        }

        /// <summary>
        /// Projects each product's stock after the given items, all placed in the single storeCode.
        /// Each item adds Qty × stateInOut × Ratio, so Qty 2, stateInOut -1 and Ratio 12 give -24.
        /// The items are summed per store, product and property and then added to the existing
        /// QtyMain balance up to dateTime. Service products are left out on both sides.
        /// </summary>
        public async Task<IEnumerable<FactorItemRemainedDto>> GetRemainedByItemAsync(IEnumerable<FactorItemParamDto> items, DateTime dateTime, long storeCode, int stateInOut, short fiscalYear, long? serial = null)
        {
            var sb = new StringBuilder();
            sb.Append($" SELECT StoreCode,ProductCode,PartCode, SumQty = SUM(Qty) FROM (   ");
            var index = 0;
            // UNION ALL keeps repeated products as separate rows so the GROUP BY adds them
            // together. Two rows of product 7 with Qty 3 and 2, at stateInOut 1 and Ratio 1, give
            // SumQty 5.
            foreach (FactorItemParamDto item in items)
            {
                if (index > 0) sb.Append($" UNION ALL ");
                sb.Append($"""
                    SELECT 
                       ProductCode  = {item.Product.Code},
                       StoreCode = {storeCode},
                       Qty = {item.Qty * stateInOut * item.Ratio},
                       PartCode = {item.Product.PropertyCode.NullIf("null")}
                    """);
                index++;
            }

            sb.Append("""
                )Tmp GROUP BY StoreCode, ProductCode, PartCode 
                """);

            // QtyRemained is SumQty plus the existing balance, or plus 0 without one, so a balance
            // of 10 with SumQty -24 gives -14. Null property codes compare as -1 on both sides. A
            // document's moment is DateM's day plus InsertTime, or 23:59:59 when that text is not
            // a valid time, and it must not be after @DateTime. When serial is given, the edited
            // invoice's own lines are left out so they are not counted twice.
            string sql = $"""
                SELECT 
                   Mj.*,
                   QtyRemained = cast(Mj.SumQty as decimal(25,6)) + CAST(IsNull(Tmp.Mojudi,0) as decimal(25,6)), 
                   ka.Shenaseh ,
                   ProductName = ISNULL(Pr.Name,ka.Name) ,
                   StoreName = An.Name  
                FROM ({sb})Mj 
                INNER JOIN kala ka ON ka.code = Mj.ProductCode  
                INNER JOIN Anbar An ON An.code = Mj.StoreCode 
                LEFT JOIN An_PartProperty Pr ON Pr.Codekala = ka.code AND Pr.Code = Mj.PartCode 
                LEFT JOIN (
                   SELECT 
                       StoreCode = Code_Anbar,
                       ProductCode = Code_Kala,
                       Mojudi = SUM(QtyMain),
                       CodePartProperty 
                   FROM V_AN_RizSanad1 WITH(NOLOCK) 
                   WHERE 1 = 1
                       {(serial is not null ? $"AND Factor_No <> {serial}" : "")}
                       AND StateMojodi > 0 
                       AND SalMali = {fiscalYear}
                       AND ISNULL(IsServices,0) = 0 
                       AND DATEADD(day,DATEDIFF(day, 0, DateM),(CASE WHEN ISDATE(CAST(CAST(datem AS date) AS varchar(10)) + ' ' + InsertTime) = 0 THEN '23:59:59' ELSE InsertTime END)) <= @DateTime 
                       GROUP BY Code_Anbar, Code_Kala, CodePartProperty  
                )Tmp On Tmp.StoreCode = Mj.StoreCode 
                   AND Tmp.ProductCode = Mj.ProductCode 
                   AND ISNULL(Tmp.CodePartProperty,-1) = ISNULL(Mj.PartCode,-1)
                WHERE ISNULL(Ka.IsServices,0) = 0 
                """;

            return await _connectionContext.QueryAsync<FactorItemRemainedDto>(sql, new { DateTime  = dateTime});
        }

        private async Task InsertItemModifierAsync(long itemCode, short modifierDetailCode, decimal price)
        {
            string sql = $"""
                INSERT INTO Sl_FactorItem_ModifierDetail(FactorItemCode,ModifierDetailCode,Price)
                VALUES({itemCode},{modifierDetailCode},{price})
                """;

            await _connectionContext.ExecuteAsync(sql);
        }

        private async Task DeleteItemModifierAsync(long itemCode)
        {
            string sql = $"DELETE Sl_FactorItem_ModifierDetail WHERE FactorItemCode = {itemCode}";
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Name joins the header name, ':' and the detail name, so 'Size' and 'Large' give
        /// 'Size:Large'. Modifier rows without a matching detail or header are dropped by the INNER
        /// JOINs.
        /// </summary>
        private async Task<IEnumerable<ShopInvoiceItemModifierDto>> GetItemModifiersAsync(long itemCode)
        {
            string sql = $"SELECT \r\n" +
                         $"   Code = T1.ModifierDetailCode,\r\n" +
                         $"   Name = T3.Name + ':' + T2.Name,\r\n" +
                         $"   T1.Price\r\n" +
                         $"FROM Sl_FactorItem_ModifierDetail T1\r\n" +
                         $"INNER JOIN Sl_ModifierDetail T2 ON T2.Code = T1.ModifierDetailCode\r\n" +
                         $"INNER JOIN Sl_ModifierHeader T3 ON T3.Code = T2.ModifierCode\r\n" +
                         $"WHERE T1.FactorItemCode = {itemCode}";

            return await _connectionContext.QueryAsync<ShopInvoiceItemModifierDto>(sql);
        }

        /// <summary>
        /// Same shape as GetItemModifiersAsync, read from Sl_WaitingListItem_ModifierDetail by
        /// WaitingListItemCode; reserve lines use it.
        /// </summary>
        private async Task<IEnumerable<ShopInvoiceItemModifierDto>> GetWatingListItemModifiersAsync(long itemCode)
        {
            string sql = $"SELECT \r\n" +
                       $"   Code = T1.ModifierDetailCode,\r\n" +
                       $"   Name = T3.Name + ':' + T2.Name,\r\n" +
                       $"   T1.Price\r\n" +
                       $"FROM Sl_WaitingListItem_ModifierDetail T1\r\n" +
                       $"INNER JOIN Sl_ModifierDetail T2 ON T2.Code = T1.ModifierDetailCode\r\n" +
                       $"INNER JOIN Sl_ModifierHeader T3 ON T3.Code = T2.ModifierCode\r\n" +
                       $"WHERE T1.WaitingListItemCode = {itemCode}";

            return await _connectionContext.QueryAsync<ShopInvoiceItemModifierDto>(sql);
        }

        /// <summary>
        /// Returns the units linked to the product, with DecimalCount defaulting to 0. The product
        /// code is bound as a parameter.
        /// </summary>
        private async Task<IEnumerable<ProductUnitDto>> GetProductUnitsAsync(long productCode)
        {
            #region sql
            string sql = $"SELECT \r\n" +
                         $"Ku.Code,\r\n" +
                         $"ISNULL(Ku.DecimalCount,0) AS DecimalCount\r\n" +
                         $"FROM LinkKala_Unit Li\r\n" +
                         $"INNER JOIN Kala_Unit Ku ON Ku.Code = Li.CodeUnit         \r\n" +
                         $"WHERE Li.CodeKala = @ProductCode";
            #endregion

            return await _connectionContext.QueryAsync<ProductUnitDto>(sql, new { ProductCode = productCode });
        }
        #endregion

        /// <summary>
        /// Returns the highest CodeAtf among invoices dated today, by the application server's
        /// local clock, plus 1, or 1 when there are none; a maximum of 17 gives 18. The check spans
        /// all years and types.
        /// </summary>
        public async Task<long> GetMaxReferenceCodeInDayAsync()
        {
            string sql = $"SELECT ISNULL(MAX(CodeAtf),0)+1 FROM Factor WHERE CAST(DateM as date) = {DateTime.Now.GetSystemDateToSql()}" ;
            return await _connectionContext.ExecuteScalarAsync<short>(sql);
        }

        public async Task<decimal> GetSumSettlementAmountAsync(long serial, short fiscalYear)
        {
            // Returns the total of the Sl_PayInfo amounts recorded against the invoice.
            string sql = $"SELECT SUM(Mablagh) FROM Sl_PayInfo WHERE CodeSanad = {serial} AND SalMali = {fiscalYear}";
            return await _connectionContext.ExecuteScalarAsync<decimal>(sql);
        }

        public async Task<bool> HasInDocumentAsync(long serial, short fiscalYear)
        {
            // True when any line of the invoice carries a CodeRizIn link, the value that
            // UpdateItemInCodeAsync sets and ClearInDocument clears.
            string sql = $"""
                SELECT COUNT(*)
                FROM RizFactor 
                WHERE Factor_No = {serial}
                AND SalMali = {fiscalYear}
                AND CodeRizIn IS NOT NULL
                """;

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        /// <summary>
        /// Clears the link on every line that points at the given code, whatever its invoice or
        /// year.
        /// </summary>
        public async Task ClearInDocument(long itemInCode)
        {
            string sql = $"""
                UPDATE RizFactor
                SET CodeRizIn = NULL
                WHERE CodeRizIn = {itemInCode}
                """;
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Aggregates one row over the sale system's invoices, using the same optional filters as
        /// GetAllShopInvoiceAsync. Only parent type 1 counts, or type 20 with at least one
        /// Sl_PayInfo row. Payments are summed only for type 1 and skip CodeNoeePardakht 4. SumCash
        /// takes code 1, SumPos code 3 and SumPay all of them, so rows 1:100, 3:50 and 2:30 give
        /// 100, 50 and 180. Type-20 invoices still add to SumNetPrice and InvoiceCount.
        /// </summary>
        public async Task<ShopInvoiceSettlementSummaryDto?> GetShopInvoiceSettlementSummaryAsync(ShopSystemType saleSystem, int? issuerUserCode = null, DateTime? fromDate = null, DateTime? toDate = null, bool? hasAccDocument = null)
        {
            #region sql 
            string sql = $"""
                SELECT 
                   SumNetPrice = SUM(F.TotalPrice),
                	SumDiscount = SUM(F.Rz_SumTakhfif),
                	SumValueAdded = SUM(F.SumMaliyatRiz+F.SumAvarezRiz) ,
                	SumCash = SUM(SumCash), 
                   SumPos = SUM(SumPos),
                	SumPay = SUM(SumPay),
                	InvoiceCount=Count(*)
                FROM V_An_SanadPrice F 
                INNER JOIN Factor Fc2 ON Fc2.Code = F.FC_Code AND Fc2.SalMali = F.Fc_SalMali  
                OUTER APPLY (
                   SELECT 
                       SumCash = SUM(Case When CodeNoeePardakht = 1 then Mablagh end),
                	    SumPos = SUM(CASE WHEN CodeNoeePardakht = 3 THEN Mablagh end),
                		SumPay = SUM(Mablagh)
                   FROM Sl_PayInfo 
                   WHERE CodeSanad = F.Fc_Code
                       AND CodeNoeePardakht != 4 
                       AND SalMali= F.Fc_SalMali 
                       AND F.FT_CodeMoadel = 1
                ) P
                WHERE  (f.FT_CodeMoadel=1 or (f.FT_CodeMoadel=20 and F.Fc_Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=F.FC_Code and SalMali=f.Fc_SalMali)))  
                AND Fc2.SaleSystemCode = {(byte)saleSystem}
                   {((issuerUserCode is not null && issuerUserCode > 0) ? $"AND F.Fc_CodeUserInsert = {issuerUserCode}" : "")}
                   {(fromDate is not null ? $"AND CAST(F.Fc_DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}
                   {(toDate is not null ? $"AND CAST(F.Fc_DateM as date) <= " + toDate.GetSystemDateToSql() : "")}
                   {((hasAccDocument is not null && hasAccDocument.Value) ? "AND F.Fc_CodeHsSanad IS NOT NULL" : "")}
                   {((hasAccDocument is not null && hasAccDocument.Value.Not()) ? "AND F.Fc_CodeHsSanad IS NULL" : "")}
                """;
            #endregion

            return await _connectionContext.QueryFirstOrDefaultAsync<ShopInvoiceSettlementSummaryDto>(sql);
        }

        /// <summary>
        /// True when no other invoice, in any year or type, already holds this Id together with a
        /// TaxId longer than ten characters. The invoice itself is excluded by serial.
        /// </summary>
        public async Task<bool> IsValidTaxPayersNumberAsync(long number, long serial)
        {
            string sql = $"SELECT COUNT(*) FROM Factor WHERE Id = {number} AND LEN(IsNull(TaxId,Space(0))) > 10 AND Code <> {serial}";
            return await _connectionContext.ExecuteScalarAsync<int>(sql) == 0;
        }

        /// <summary>
        /// Joins the date part of DateM and the InsertTime text with a space and casts the result
        /// to datetime. An InsertTime that does not form a valid time therefore makes the cast
        /// fail.
        /// </summary>
        public async Task<DateTime> GetReferenceFactorDateByTaxIdAsync(string taxPayersReferenceId)
        {
            string sql = "SELECT cast(cast(cast(DateM as date) as varchar(10)) + ' ' + InsertTime as datetime) FROM Factor WHERE IrTaxId = @TaxPayersReferenceId";
            return await _connectionContext.ExecuteScalarAsync<DateTime>(sql, new { TaxPayersReferenceId = taxPayersReferenceId });
        }

        /// <summary>
        /// Uses the same TaxId test as IsValidTaxPayersNumberAsync, applied to one invoice: longer
        /// than ten characters counts as sent, and a null TaxId counts as empty.
        /// </summary>
        public async Task<bool> IsSendTaxPayersAsync(long serial, short fiscalYear)
        {
            string sql = $"SELECT COUNT(*) FROM Factor WHERE Code = {serial} AND SalMali = {fiscalYear} AND LEN(IsNull(TaxId,Space(0))) > 10";
            return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
        }
    }
}
