/*
 * Defines the query filters for looking up product prices and the price row returned for each
 * product. The param model narrows the lookup by store, price list, document type, discount list,
 * a date string, shop mode, sort and filter text, and an optional sale flag. Each
 * ProductPriceModel carries buy and sale prices, unit data, tax and toll, and discount details.
 * Barcodes, secondary units and serial inventory come in nested lists.
 */
using RENNOTIA.Valtelix.Application.Features.Product;
using RENNOTIA.Shared.Kernel.Constants;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class ProductPricesParamModel
    {
        public long? StoreCode { get; set; }

        // Searching and Filtering
        public string Search { get; set; }

        public long? PriceListCode { get; set; }

        public long? DocumentTypeCode { get; set; }

        public long? DiscountListCode { get; set; }

        public string Date { get; set; }

        public bool IsShopMode { get; set; }

        public string Sort { get; set; }

        /// <summary>
        /// Stays null unless the caller sets true or false, so this filter has three states: unset,
        /// true or false.
        /// </summary>
        public bool? CanSale { get; set; } = null;

        public string Filter { get; set; }
    }
    public class ProductPriceModel
    {
        /// <summary>
        /// Starts at -1 rather than 0, so an instance whose Code was never set holds -1.
        /// </summary>
        public long Code { get; set; } = -1;

        public string Name { get; set; }

        public string Id { get; set; }

        public decimal BuyPrice { get; set; }

        public decimal SalePrice { get; set; }

        public string StateSerial { get; set; }
        public string StateSerialName { get; set; }

        public long? TaxTypeCode { get; set; }
        public string TaxTypeName { get; set; }

        public long UnitCode { get; set; }
        public string UnitName { get; set; }

        public long UnitCount { get; set; }
        public int UnitDecimalCount { get; set; }

        public long? CodePart { get; set; }

        public decimal Discount { get; set; }

        public List<ProductDiscountModel> DiscountList { get; set; }

        public bool IsWeightBarcode { get; set; }

        public string DiscountName { get; set; }

        public Utils.EnumManager.DiscountType DiscountType { get; set; }

        public List<BarcodeModel> Barcodes { get; set; }

        public List<ProductUnitPriceModel> SecondUnits { get; set; }

        public List<ProductInventoryModel> SerialList { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Toll { get; set; }

        public bool TaxInPrice { get; set; }

        public bool CanReturn { get; set; }

        public bool CanSale { get; set; }

        public decimal OrderCountAlarm { get; set; }

        public string TechnicalCode { get; set; }

        public decimal? Weight { get; set; }
        public decimal? Volume { get; set; }

        public bool IsServices { get; set; }
    }
}
