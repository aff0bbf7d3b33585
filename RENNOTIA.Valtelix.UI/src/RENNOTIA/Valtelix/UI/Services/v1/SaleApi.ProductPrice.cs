/*
 * Builds the priced product list used when entering a sale. It extends a SQL filter for the
 * product query, and only when a store code is given does it load prices, barcodes, taxes,
 * discounts and inventory, each once for all products. Those rows are grouped into dictionaries
 * keyed by product, and each product row on the requested page is filled from those lookups. The
 * document type decides whether the buy price replaces the sale price, and shop mode changes both
 * how a missing document type is chosen and which discount is picked.
 */
using System.Collections.Generic;
using System.Data;
using System;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.DTOs.General.Units;
using RENNOTIA.Valtelix.Application.Features.Auth.Login;
using RENNOTIA.Valtelix.Application.Features.Common.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.Queries.Repo.AdditionalQuery.CommandDetailVoucherList;
using RENNOTIA.Valtelix.Application.Features.Production.Queries.GetProductionOrderById;
using RENNOTIA.Valtelix.Application.Features.Production.Queries.ProductionOrder;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Models.System.schema;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;

namespace RENNOTIA.Valtelix.UI.Services.v1;

public class SaleApi : BaseApi
{
    #region SaleProcess

    public async Task<List<ProductPriceModel>?> GetProductPrice(ProductPricesParamModel model, String filter,
        int pageNo)
    {
        // A price list code below zero, or one that fails to parse and so reads as -1, becomes 0.
        // A null code stays null, because comparing null with 0 is false.
        model.PriceListCode = model.PriceListCode?.ToLong(-1) < 0 ? 0 : model.PriceListCode;
        var productList = new List<ProductPriceModel>();

        // An empty filter is seeded with an always-true clause, so every later condition can be
        // appended with " AND".
        if (filter.IsEmpty()) filter = "WHERE 1=1";

        // The clause is added only when CanSale reads true, and rows whose CanSale is null still
        // count as saleable through ISNULL.
        if (model.CanSale is not null && model.CanSale.ToBool(false)) filter += " AND ISNULL(CanSale,1) = 1";

        if (model.Search.IsNotEmpty())
            filter += " AND (" + AppTools.GetFilterCombo(model.Search, "Id", "Name") + ")";

        if (model.Sort.IsEmpty()) model.Sort = "Id";

        // All enrichment sits under this check, so a missing or non-positive store code returns
        // the empty list.
        if (model.StoreCode.ToLong(-1) > 0)
        {
            // Despite its name this holds a date: the current time when model.Date is empty,
            // otherwise model.Date converted by GetSystemDate. It is the reference date for taxes
            // and discount windows.
            var documentTypeCode = model.Date.IsEmpty()
                ? (DateTime?)DateTime.Now
                : model.Date.GetSystemDate();


            if (model.DocumentTypeCode.ToLong(-1) <= 0 && model.IsShopMode)
            {
                // In shop mode with no document type, the lowest FactorTypes code whose CodeMoadel
                // is 1 is used. If no such row exists, ToLong gives -1.
                var documentType = await RepositoryServices.RunGetSqlResultAsync(
                    ConnectionManager.GetConnection(),
                    "SELECT TOP 1 Code  FROM FactorTypes WHERE CodeMoadel = 1 ORDER BY Code ", null);
                model.DocumentTypeCode = documentType.ToLong(-1);
            }

            var documentTypeParentList = ConstManager.DocumentTypeParentList(_translate)?
                .Where(x => x.IsSaleDocument).ToList() ?? [];
            var documentTypeInfo = await RepositoryServices.RunGetTempDataSetAsync(
                ConnectionManager.GetConnection(),
                "SELECT NoeeGardesh, CodeMoadel FROM FactorTypes WHERE code = @Code", new { Code = model.DocumentTypeCode });

            // The document counts as a buy when its NoeeGardesh field equals 1. A missing row
            // gives false.
            var documentTypeIsBuy = (documentTypeInfo?.GetFieldValue("NoeeGardesh", 0).ToInt(-1) == 1);
            // The parent code comes from CodeMoadel, and is 0 when the document type row is
            // absent.
            var documentTypeParentCode = (documentTypeInfo?.GetFieldValue("CodeMoadel", 0)?.ToInt(-1) ?? 0);
            // This is true when any entry in the sale-document parent list has the Purchase or
            // ReturnPurchase code.
            var documentTypeParentIsBuy = (documentTypeParentList.Any(x =>
                x.Code == (EnumManager.DocumentTypeParentCode.Purchase).ToInt(-1) ||
                x.Code == (EnumManager.DocumentTypeParentCode.ReturnPurchase).ToInt(-1)));

            // This page of store products is the list that is enriched and returned.
            productList = await _saleServices.GetProductPricePropertyAsync(
                model.StoreCode.ToLong(-1), filter, model.Sort, pageNo);

            var barcodeList = await _saleServices.GetBarcodeListAsync();

            var productTaxList
                = await _saleServices.GetProductTaxAsync(documentTypeCode.Value,
                                                         model.DocumentTypeCode.ToLong(-1));
            var priceList
                = await _saleServices.GetPriceListAsync(0, 0, 0, 0, "", "", -1);
            var discountList
                = await _saleServices.GetProductDiscountAsync(documentTypeCode.Value, model.PriceListCode.ToLong(0));

            var productInventory = await _saleServices.GetProductInventoryByIdAsync(
                "", model.StoreCode.Value, "");

            // Each source list is indexed once here, so the per-product loop does key lookups
            // instead of scanning every list.
            var priceDic = new Dictionary<string, List<PriceModel>>();
            var productTaxDic = new Dictionary<long, ProductTaxModel>();
            var productDiscountDic = new Dictionary<string, List<ProductDiscountModel>>();
            var productBarcodeListDic = new Dictionary<string, List<BarcodeModel>>();
            var productInventoryDic = new Dictionary<string, List<ProductInventoryModel>>();
            foreach (var item in priceList)
            {
                if (priceDic.ContainsKey(item.ProductId))
                    priceDic[item.ProductId].Add(item);
                else
                    priceDic.Add(item.ProductId, [item]);
            }

            foreach (var item in productTaxList)
            {
                // TryAdd keeps only the first tax row for each product code and ignores later
                // duplicates.
                productTaxDic.TryAdd(item.ProductCode, item);
            }

            foreach (var item in discountList)
            {
                // The key is the product code, with "-CodePart" appended when the part is
                // positive. For example, code 15 with part 3 gives "15-3", and part 0 gives "15".
                // This matches the key built from codePart in the product loop.
                if (productDiscountDic.ContainsKey(item.ProductCode.ToString() + (item.CodePart.ToLong(-1) <= 0 ? "" : "-" + item.CodePart)))
                    productDiscountDic[item.ProductCode.ToString() + (item.CodePart.ToLong(-1) <= 0 ? "" : "-" + item.CodePart)].Add(item);
                else
                    productDiscountDic.Add(item.ProductCode.ToString() + (item.CodePart.ToLong(-1) <= 0 ? "" : "-" + item.CodePart), [item]);
            }

            foreach (var item in barcodeList)
            {
                if (productBarcodeListDic.ContainsKey(item.ProductId))
                    productBarcodeListDic[item.ProductId].Add(item);
                else
                    productBarcodeListDic.Add(item.ProductId, [item]);
            }

            foreach (var item in productInventory)
            {
                if (productInventoryDic.ContainsKey(item.ProductId))
                    productInventoryDic[item.ProductId].Add(item);
                else
                    productInventoryDic.Add(item.ProductId, [item]);
            }

            foreach (var item in productList)
            {
                var codePart = item.CodePart.ToLong(-1) <= 0 ? "" : "-" + item.CodePart.ToLong(-1);

                // A product with no matching entry gets an empty list, or for tax an empty model,
                // instead of a null.
                var serialList = productInventoryDic.ContainsKey(item.Id) ? productInventoryDic[item.Id] : [];

                var barcodes = productBarcodeListDic.ContainsKey(item.Id) ? productBarcodeListDic[item.Id] : [];

                var discountByProduct = productDiscountDic.ContainsKey(item.Code.ToString() + codePart)
                    ? productDiscountDic[item.Code.ToString() + codePart]
                    : [];
                var productTax = productTaxDic.ContainsKey(item.Code)
                    ? productTaxDic[item.Code]
                    : new ProductTaxModel();
                var priceByProduct = priceDic.ContainsKey(item.Id)
                    ? priceDic[item.Id]
                    : [];
                // The base price is the default-unit row with the same CodePart. Without one, an
                // empty PriceModel is used, so the price reads as zero.
                var price = priceByProduct.FirstOrDefault(x =>
                                x.IsDefault &&
                                x.CodePart.ToLong(-1) == item.CodePart.ToLong(-1)) ??
                            new PriceModel();

                // The price column is chosen by reflection as "Price" plus the list code, so list
                // code 2 reads the Price2 property. With no such property, every price here falls
                // back to zero.
                var salePriceProperty = price?.GetType().GetProperty("Price" + model.PriceListCode);
                var salePrice = salePriceProperty?.GetValue(price, null).ToDecimal(decimal.Zero) ?? decimal.Zero;
                // Every unit row with the same CodePart becomes a unit option, and each one is
                // priced from the same PriceN property.
                var secondUnit = priceByProduct.Where(x =>
                        x.CodePart.ToLong(-1) == item.CodePart.ToLong(-1))
                    .Select(x => new ProductUnitPriceModel()
                    {
                        Unit = x.UnitTitle,
                        UnitSize = x.UnitSize,
                        Code = x.UnitCode,
                        IsDefault = x.IsDefault,
                        BuyPrice = x.BuyPrice,
                        Price = (salePriceProperty?.GetValue(x, null).ToDecimal(decimal.Zero) ?? decimal.Zero),
                        CostPrice = x.CostPrice
                    }).ToList();
                // In shop mode the later OrderByDescending becomes the main sort, so the discount
                // with the latest ToDate wins. Ties keep the earliest FromDate because the sort is
                // stable. Otherwise the first discount whose window contains the reference date is
                // used.
                var discount = model.IsShopMode ? 
                     discountByProduct.OrderBy(x => x.FromDate).OrderByDescending(x => x.ToDate).FirstOrDefault()
                     : discountByProduct.FirstOrDefault(x => x.FromDate <= documentTypeCode && x.ToDate >= documentTypeCode);
                item.SerialList = serialList;
                item.Barcodes = barcodes;
                item.TaxTypeCode = productTax.TaxTypeCode;
                item.Tax = productTax.Tax.ToDecimal(decimal.Zero);
                item.Toll = productTax.Toll.ToDecimal(decimal.Zero);
                item.SalePrice = salePrice;
                item.Discount = discount?.Discount ?? 0;
                item.DiscountList = discountByProduct;
                // DiscountType 1 means a rate. Any other value, including having no discount,
                // means a fixed amount.
                item.DiscountType = discount?.DiscountType == 1 ? EnumManager.DiscountType.byRate
                    : EnumManager.DiscountType.byPrice;
                item.SecondUnits = secondUnit;

                // Because && binds tighter than ||, the buy price is used in two cases. One is a
                // buy-type document when the parent-list check is false. The other is when the
                // document's own parent code is Purchase or ReturnPurchase.
                if (!documentTypeParentIsBuy && documentTypeIsBuy || (documentTypeParentCode ==
                                                                          (EnumManager.DocumentTypeParentCode.Purchase).ToInt(-1) ||
                                                                      documentTypeParentCode ==
                                                                      (EnumManager.DocumentTypeParentCode.ReturnPurchase)
                                                                      .ToInt(-1))
                   ) item.SalePrice = item.BuyPrice;
                // Tax type 3 is turned into type 2, with TaxInPrice set to mark that the tax is
                // already inside the price.
                if (item.TaxTypeCode is 3)
                {
                    item.TaxInPrice = true;
                    item.TaxTypeCode = 2;
                }
            }
        }

        return productList;
    }

    #endregion
}
