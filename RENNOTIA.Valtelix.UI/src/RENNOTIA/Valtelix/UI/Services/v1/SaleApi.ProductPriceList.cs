/*
 * Builds the priced product list for one store. It loads the store's product rows, then the full
 * barcode, tax, price, discount and inventory lists, and groups each list into a dictionary keyed
 * the way products are matched. Prices, barcodes and serials are keyed by product Id, tax by
 * product Code, and discounts by Code plus an optional "-CodePart" suffix. Each product is then
 * filled with its price for the chosen list, its discount, tax and second-unit prices. The
 * document type decides whether buy price replaces sale price. If no positive store code is given,
 * an empty list is returned.
 */
using System.Net.Http.Json;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Dal;
using System.Security.Cryptography;
using Utils;

namespace RENNOTIA.Valtelix.UI.Services.v1
{
    public partial class SaleApi : BaseApi
    {

        public async Task<List<ProductPriceModel>> GetProductPriceListAsync(ProductPricesParamModel model, string filter = "", int pageNo = -1)
        {
            // A negative price list code becomes 0, which later selects the Price0 property.
            if (model?.PriceListCode < 0) model.PriceListCode = 0;
            // The default "WHERE 1=1" lets every later condition be added with a leading AND.
            if (filter.IsEmpty()) filter = "WHERE 1=1";
            if (model.IsShopMode) filter += " AND ISNULL(StateSerial,0) = '0' ";
            if (model.CanSale.HasValue && model.CanSale.ToBool()) filter += " AND ISNULL(CanSale,1) = 1";

            if (model.Search.IsNotEmpty()) filter += $" AND ({model.Search.GetFilterCombo("Id", "Name")})";
            // Id is the default sort order.
            if (model.Sort.IsEmpty()) model.Sort = "Id";

            var list = new List<ProductPriceModel>();

            if (model.StoreCode.ToLong() > 0)
            {
                // If no date is given, the current time is used. The date is used for tax,
                // discount and discount-period matching.
                var date = model.Date.IsEmpty() ? DateTime.Now : model.Date.GetSystemDate();

                // In shop mode with no document type, the lowest FactorTypes Code with CodeMoadel
                // 1 is used.
                if (model.DocumentTypeCode.ToLong() <= 0 && model.IsShopMode)
                {
                    var response =
                        await RepositoryServices.RunGetSqlResultAsync(
                            ConnectionManager.GetConnection(), "SELECT TOP 1 Code  FROM FactorTypes WHERE CodeMoadel = 1 ORDER BY Code ");
                    model.DocumentTypeCode = response.ToLong();
                }

                var documentTypeAccessList =
                (ConstManager.DocumentTypeParentList(_translate) ?? new List<DocumentTypeAccessModel>())
                .Where(x => x.IsSaleDocument);

                var result = await RepositoryServices.RunGetTempDataSetAsync(ConnectionManager.GetConnection(), "SELECT NoeeGardesh, CodeMoadel FROM FactorTypes WHERE code = @Code",
                     new { Code = model.DocumentTypeCode }
                   );



                // If the type row is missing, isSupplier is false and the parent code is 0 or -1,
                // which matches neither sale nor purchase types.
                var isSupplier = result?.GetFieldValue("NoeeGardesh", 0)?.ToInt(-1) == 1;
                var documentTypeParentCode = result?.GetFieldValue("CodeMoadel", 0)?.ToInt(-1) ?? 0;
                var isSale = documentTypeAccessList.Any(x => x.DocumentTypeParentCode == documentTypeParentCode);

                // Only this product query applies the filter, sort and paging. The lists loaded
                // next are fetched in full and matched in memory.
                list = await _saleServices.GetProductPricePropertyAsync(
                    model.StoreCode.ToLong(), filter, model.Sort, pageNo
                    );

                var barcodes = await _saleServices.GetBarcodeListAsync();
                var taxList = await _saleServices.GetProductTaxAsync(date.Value, model.DocumentTypeCode.ToLong());

                var price = await _saleServices.GetPriceListAsync();
                var discount = await _saleServices.GetProductDiscountAsync(date.Value,
                    model.PriceListCode.ToLong(0)
                    );
                var serial = await _saleServices.GetProductInventoryByIdAsync(
                    productCode: "", storeCode: model.StoreCode ?? 0, sort: ""
                    );


                Dictionary<string, List<PriceModel>> priceDictionary = new();
                Dictionary<long, ProductTaxModel> taxDictionary = new();
                Dictionary<string, List<ProductDiscountModel>> discountDictionary = new();
                Dictionary<string, List<BarcodeModel>> barcodesDictionary = new();
                Dictionary<string, List<ProductInventoryModel>> serialsDictionary = new();

                // Each product Id maps to all of its price rows, kept in their original order.
                foreach (var element in price)
                {
                    if (priceDictionary.ContainsKey(element.ProductId))
                        priceDictionary[element.ProductId].Add(element);
                    else
                        priceDictionary.Add(element.ProductId, new List<PriceModel> { element });
                }
                foreach (var element in taxList)
                {
                    // TryAdd keeps the first tax row for each ProductCode and ignores later
                    // duplicates.
                    taxDictionary.TryAdd(element.ProductCode, element);
                }
                foreach (var element in discount)
                {
                    // Builds the discount key. Code 120 with CodePart 3 gives "120-3", and a
                    // CodePart of 0 or less gives just "120", matching the lookup key built for
                    // each product below.
                    if (discountDictionary.ContainsKey(element.ProductCode + (element.CodePart.ToLong() <= 0 ? ""
                        : "-" + element.CodePart)))
                        discountDictionary[element.ProductCode + (element.CodePart.ToLong() <= 0 ? ""
                        : "-" + element.CodePart)].Add(element);
                    else
                        discountDictionary.Add(element.ProductCode + (element.CodePart.ToLong() <= 0 ? "" : "-" +  element.CodePart), new List<ProductDiscountModel> { element });
                }
                foreach (var element in barcodes)
                {
                    if (barcodesDictionary.ContainsKey(element.ProductId))
                        barcodesDictionary[element.ProductId].Add(element);
                    else
                        barcodesDictionary.Add(element.ProductId, new List<BarcodeModel> { element });
                }
                foreach (var element in serial)
                {
                    if (serialsDictionary.ContainsKey(element.ProductId))
                        serialsDictionary[element.ProductId].Add(element);
                    else
                        serialsDictionary.Add(element.ProductId, new List<ProductInventoryModel> { element });
                }


                foreach (var item in list)
                {
                    string codePart = (item.CodePart.ToLong() <= 0 ? "" : "-" + item.CodePart.ToLong());

                    var serialList = serialsDictionary.ContainsKey(item.Id) ? serialsDictionary[item.Id] : new List<ProductInventoryModel>();
                    var itemBarcodes = barcodesDictionary.ContainsKey(item.Id) ? barcodesDictionary[item.Id] : new List<BarcodeModel>();

                    var discountList = discountDictionary.ContainsKey(item.Code + codePart) ? discountDictionary[item.Code + codePart] : new List<ProductDiscountModel>();

                    var tax = taxDictionary.ContainsKey(item.Code) ? taxDictionary[item.Code] : new ProductTaxModel();
                    var currentPricesList = priceDictionary.ContainsKey(item.Id) ? priceDictionary[item.Id] : new List<PriceModel>();

                    // Uses the first price row whose CodePart equals the product's. If none
                    // matches, an empty PriceModel is used, so every price reads as its default.
                    var priceItem = currentPricesList.FirstOrDefault(x => x.CodePart.ToLong() == (item.CodePart.ToLong()))
                          ?? new PriceModel();

                    // The sale price is read by reflection from the property named "Price" plus
                    // the list code; for example, list 2 reads Price2. If there is no such
                    // property, the price is zero.
                    var salePriceProperty = priceItem?.GetType().GetProperty("Price" + model.PriceListCode)!;
                    var salePrice = salePriceProperty?.GetValue(priceItem).ToDecimal() ?? decimal.Zero;

                    // Every price row with a matching CodePart becomes a second-unit entry, always
                    // using Price2 whatever price list was chosen.
                    var secondUnitPriceModels = currentPricesList.Where(x => x.CodePart.ToLong() == (item.CodePart.ToLong()))
                    .Select(p => new ProductUnitPriceModel
                    {
                        BuyPrice = p.BuyPrice,
                        SalePrice = p.Price2,  
                        SecondQuantity = p.QuantityCoefficient,  
                        SecondUnitCode = p.SecondUnitCode,
                        SecondUnitName = p.SecondUnitName,
                        SecondUnitPrecision = p.Precision2,
                    }).ToList();

                    ProductDiscountModel? productDiscount = null;
                    // Outside shop mode, the discount whose date range contains the date is used.
                    // In shop mode the date is ignored. The second ordering replaces the first,
                    // and because LINQ sorting is stable, the result is the latest ToDate, with
                    // ties going to the earliest FromDate.
                    if (model.IsShopMode.Not())
                    {
                        productDiscount = discountList.FirstOrDefault(x => x.ToDate >= date.Value.Date && x.FromDate <= date.Value.Date);
                    }
                    else
                        productDiscount = discountList.OrderBy(x => x.FromDate).OrderByDescending(x => x.ToDate)
                            .FirstOrDefault();

                    item.SerialList = serialList;
                    item.Barcodes = itemBarcodes;
                    item.TaxTypeCode = tax.TaxTypeCode;
                    item.Tax = tax.Tax.ToDecimal();
                    item.Toll = tax.Toll.ToDecimal();
                    item.SalePrice = salePrice;
                    item.Discount = productDiscount?.Discount ?? 0;
                    item.DiscountList = discountList;
                    // Only DiscountType 1 maps to Cache. Any other value, including no discount at
                    // all, maps to Actual.
                    item.DiscountType = (productDiscount?.DiscountType == 1) ? EnumManager.DiscountType.Cache : EnumManager.DiscountType.Actual;
                    item.SecondUnits = secondUnitPriceModels;


                    // && binds tighter than ||, so buy price replaces sale price either for a
                    // supplier type that is not a sale type, or for any purchase or
                    // return-purchase type.
                    if (!isSale && isSupplier || (documentTypeParentCode == EnumManager.DocumentTypeParentCode.Purchase.ToInt() ||
                        documentTypeParentCode == EnumManager.DocumentTypeParentCode.ReturnPurchase.ToInt()))
                        item.SalePrice = item.BuyPrice;

                    // این هک برای مواردی است که دیتای عوارض مالیاتی با برچسب مالیات صادره به کاربر داده شده
                    if (item.TaxTypeCode == 3)
                    {
                        // After this, no item in the returned list has TaxTypeCode 3.
                        item.TaxInPrice = true;
                        item.TaxTypeCode = 2;
                    } 
                }
            }

            return list;
        }
    }
}
