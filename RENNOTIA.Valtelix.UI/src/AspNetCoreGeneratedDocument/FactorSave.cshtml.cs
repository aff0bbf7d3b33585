/*
 * Declares a Razor page that renders the sale factor form for a FactorSaveViewModel. It holds
 * framework services, a tag helper runner and a fixed table of tag helper attributes for that
 * markup. The services are injected properties, and they stay null until the view activator
 * assigns them before rendering. The attributes are static and read-only, so they are created once
 * for the type and shared by every render. The attributes pair control ids with field names and
 * searchCustomer handlers, name the product grid's columns and extra fields, and point at the
 * sounds, icons and scripts the page uses.
 */
#pragma warning disable 1591, 0414, 1998, 618, 612
#nullable restore
namespace AspNetCoreGeneratedDocument
{
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;

    internal sealed partial class Views_Sale_FactorSave : Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.UI.Models.FactorSaveViewModel>
    {
        /// <summary>
        /// Each page instance gets its own runner, which the tag helpers on the page are run
        /// through while the page renders.
        /// </summary>
        private TagHelperRunner __tagHelperRunner = new TagHelperRunner();
        /// <summary>
        /// Starts as null at construction; no member of this class assigns it.
        /// </summary>
        private TagHelperScopeManager __backed__tagHelperScopeManager = null;

        /// <summary>
        /// Like every RazorInject property here, it has a private setter and a null default. It is
        /// assigned by the view activator from the request's services, so it must not be read
        /// before activation.
        /// </summary>
        [RazorInject]
        public Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = null;

        /// <summary>
        /// An injected instance of the application's ITranslate contract. It is resolved per page
        /// activation like the other injected properties.
        /// </summary>
        [RazorInject]
        public RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = null;

        /// <summary>
        /// Builds model expressions over FactorSaveViewModel for tag helpers that take
        /// expression-valued attributes.
        /// </summary>
        [RazorInject]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = null;

        [RazorInject]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = null;

        [RazorInject]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = null;

        [RazorInject]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = null;

        /// <summary>
        /// Typed to the same view model as the page, so lambda-based helpers resolve against
        /// FactorSaveViewModel's members.
        /// </summary>
        [RazorInject]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<RENNOTIA.Valtelix.UI.Models.FactorSaveViewModel> Html { get; private set; } = null;

        /// <summary>
        /// Has an empty body because all state comes from field initializers and the
        /// activator-assigned properties.
        /// </summary>
        public Views_Sale_FactorSave()
        {
        }

        /// <summary>
        /// Values wrapped in HtmlString are written without HTML encoding. The leading ~ marks an
        /// application-relative path, which must be resolved against the app's base path before the
        /// browser can use it.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("src", new HtmlString("~/sound/Confirm.mp3"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_1 = new TagHelperAttribute("type", new HtmlString("audio/mpeg"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Paired with the type attribute on the line above. The same audio/mpeg type serves both
        /// the confirm sound and this error sound.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_2 = new TagHelperAttribute("src", new HtmlString("~/sound/Error.mp3"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// A plain string value, unlike the HtmlString values, is HTML-encoded when it is written.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_3 = new TagHelperAttribute("type", "checkbox", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_4 = new TagHelperAttribute("class", new HtmlString("checkbox-control"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The checkbox id that the page's scripts can look up to decide whether to print after
        /// saving.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_5 = new TagHelperAttribute("id", new HtmlString("chkPrintAfterSave"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Each lookup control gets an id paired with a field-name. Here cboCustomerAccount is
        /// paired with CustomerCode on the next line, which ties the control to that model field.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_6 = new TagHelperAttribute("id", "cboCustomerAccount", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_7 = new TagHelperAttribute("field-name", "CustomerCode", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Passes the control's own id, so the single searchCustomer function can serve several
        /// lookups. The click handler on the search icon below passes the same id.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_8 = new TagHelperAttribute("onkeydown", new HtmlString("searchCustomer('cboCustomerAccount')"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_9 = new TagHelperAttribute("src", new HtmlString("~/img/search.svg"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_10 = new TagHelperAttribute("onclick", new HtmlString("searchCustomer('cboCustomerAccount');"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_11 = new TagHelperAttribute("src", new HtmlString("~/img/refresh.svg"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This id goes on the refresh icon declared just above, which gives scripts a handle on
        /// that icon.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_12 = new TagHelperAttribute("id", new HtmlString("imgMaxFactorNumber"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_13 = new TagHelperAttribute("id", "cboStore", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_14 = new TagHelperAttribute("field-name", "StoreCode", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The cash desk lookup follows the same id and field-name pattern as the store lookup
        /// above it.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_15 = new TagHelperAttribute("id", "cboCashDesk", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_16 = new TagHelperAttribute("field-name", "CashDeskCode", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_17 = new TagHelperAttribute("id", "cboSettlementType", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_18 = new TagHelperAttribute("field-name", "SettlementTypeCode", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_19 = new TagHelperAttribute("id", "cboPriceList", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Refresh icon for the price list lookup, which reuses the refresh.svg source from the
        /// factor number icon.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_20 = new TagHelperAttribute("id", new HtmlString("imgRefreshPriceList"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Unlike most lookups here, no field-name attribute accompanies this discount id.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_21 = new TagHelperAttribute("id", "cboDiscount", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_22 = new TagHelperAttribute("id", "cboCurrency", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_23 = new TagHelperAttribute("field-name", "CurrencyCode", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// A second customer account lookup, bound to Customer2Code. It repeats the first lookup's
        /// pattern with its own id so its search targets it alone.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_24 = new TagHelperAttribute("id", "cboCustomerAccount2", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_25 = new TagHelperAttribute("field-name", "Customer2Code", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_26 = new TagHelperAttribute("onkeydown", new HtmlString("searchCustomer('cboCustomerAccount2');"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_27 = new TagHelperAttribute("onclick", new HtmlString("searchCustomer('cboCustomerAccount2');"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The marketer lookup also calls searchCustomer, passing cboMarketer, so the same search
        /// routine handles marketers as well as customers.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_28 = new TagHelperAttribute("id", "cboMarketer", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_29 = new TagHelperAttribute("field-name", "MarketerCode", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_30 = new TagHelperAttribute("onkeydown", new HtmlString("searchCustomer('cboMarketer');"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_31 = new TagHelperAttribute("onclick", new HtmlString("searchCustomer('cboMarketer');"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_32 = new TagHelperAttribute("id", "cboShoppingCenter", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_33 = new TagHelperAttribute("field-name", "ShoppingCenterCode", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The name attributes from here through Summery label the product grid's columns. Each
        /// value must match the property name the grid reads for that column, spelling included.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_34 = new TagHelperAttribute("name", "Index", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_35 = new TagHelperAttribute("name", "StoreName", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_36 = new TagHelperAttribute("name", "ProductId", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_37 = new TagHelperAttribute("name", "ProductName", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_38 = new TagHelperAttribute("name", "Tracking", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_39 = new TagHelperAttribute("name", "UnitName", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_40 = new TagHelperAttribute("name", "Amount", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_41 = new TagHelperAttribute("name", "AmountInMainUnit", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_42 = new TagHelperAttribute("name", "MainUnitName", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_43 = new TagHelperAttribute("name", "Price", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_44 = new TagHelperAttribute("name", "SumPrice", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_45 = new TagHelperAttribute("name", "Discount", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_46 = new TagHelperAttribute("name", "ValueAdded", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_47 = new TagHelperAttribute("name", "NetPrice", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_48 = new TagHelperAttribute("name", "Weight", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_49 = new TagHelperAttribute("name", "Volume", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_50 = new TagHelperAttribute("name", "Summery", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// A barcode reader icon styled by the barcode-card class and by the inline top offset two
        /// lines below. The !important in that offset overrides any conflicting top rule.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_51 = new TagHelperAttribute("src", new HtmlString("~/img/barcodeReader.svg"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_52 = new TagHelperAttribute("class", new HtmlString("barcode-card"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_53 = new TagHelperAttribute("style", new HtmlString("top:3px!important;"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The product grid's id, which scripts use to find the grid.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_54 = new TagHelperAttribute("id", "gridArtikl", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Extra per-row values the grid carries beyond its visible columns, held in one
        /// comma-separated string with no spaces. Adding or renaming a field means editing this
        /// string so it matches the property names the rows supply.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_55 = new TagHelperAttribute("other-fields", "MainPrice,MainDiscount,UnitCode,ProductTaxTypeCode,IsPercentDiscount,ProductStateSerialCode,Toll,Tax,Mojoudi,LastPrice,PicThumb,UnitNameProduct,IsMabna,ArticleBaseCode,ProductTaxInPrice,ProductTax,ProductToll,LastPriceDecimalCount,LastPriceCurrencyName,LastPriceCurrencyRate,LastPriceCurrencyCode,LastPriceIn,LastPriceInCurrencyRate,ExpireDate,TrackingDate,TrackingCode,ProductSerialNumber,MainUnitCode,IsVariableRateUnit,StoreCode", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// A close icon for a modal header, sized by the 16px width attribute two lines below.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_56 = new TagHelperAttribute("src", new HtmlString("~/img/pages/header/close.svg"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_57 = new TagHelperAttribute("class", new HtmlString("close-svg modal-header-style"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_58 = new TagHelperAttribute("style", new HtmlString("width: 16px;"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Two more lookup ids for cboCustomerLast1 and cboCustomerLast2, declared without
        /// field-name attributes.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_59 = new TagHelperAttribute("id", "cboCustomerLast1", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_60 = new TagHelperAttribute("id", "cboCustomerLast2", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Script sources are plain strings with ~ paths. Together with the scripts on the next
        /// line, they supply the searchCustomer and related handlers referenced by the attributes
        /// above.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_61 = new TagHelperAttribute("src", "~/js/sale/sale.js", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_62 = new TagHelperAttribute("src", "~/js/sale/factor.save.js", HtmlAttributeValueStyle.DoubleQuotes);
    }
}
