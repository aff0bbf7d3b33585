/*
 * Renders part of the accounting invoice save page, whose model is InvoiceSaveViewModel. It
 * produces a style block whose panel placement depends on the user's writing direction, and the
 * editor markup for each column of an accounting line grid: code, accounts, summary, debit,
 * credit, currency and tracking fields. PageScope holds the page to write into and the current
 * LoginInfo, and every Write method sends its markup through page.WriteLiteral. Both fields must
 * be set before any Write method runs. The static attributes hold fixed attribute values for the
 * page's image, grid-column and script elements, and every render shares them.
 */
#pragma warning disable 1591, 0169, 0618
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Html;
    using global::Microsoft.AspNetCore.Http;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Razor;
    using global::Microsoft.AspNetCore.Mvc.Razor.Internal;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Razor.Hosting;
    using global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using global::Microsoft.AspNetCore.Razor.TagHelpers;
    using global::RENNOTIA.Valtelix.UI.Models;

    [RazorCompiledItemMetadata("Identifier", "/Views/Accounting/InvoiceSave.cshtml")]
    internal sealed partial class Views_Accounting_InvoiceSave : RazorPage<InvoiceSaveViewModel>
    {
        /// <summary>
        /// An instance field, so each page object gets its own runner and renders of different page
        /// objects never share one.
        /// </summary>
        private TagHelperRunner __tagHelperRunner = new TagHelperRunner();
        /// <summary>
        /// Starts as null.
        /// </summary>
        private TagHelperScopeManager __backed__tagHelperScopeManager = null;

        /// <summary>
        /// RazorInject properties are set by the page activator after construction, which is why
        /// their setters can stay private; none of them is available inside the constructor.
        /// </summary>
        [RazorInject]
        public IHttpContextAccessor httpContextAccessor { get; private set; }

        /// <summary>
        /// Injected like the others; its members are not used in the code shown here.
        /// </summary>
        [RazorInject]
        public global::RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; }

        /// <summary>
        /// Resolves model expressions for tag helpers bound to InvoiceSaveViewModel properties.
        /// </summary>
        [RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }

        [RazorInject]
        public IUrlHelper Url { get; private set; }

        [RazorInject]
        public IViewComponentHelper Component { get; private set; }

        [RazorInject]
        public IJsonHelper Json { get; private set; }

        /// <summary>
        /// Typed to the page model, so its expression helpers can refer to InvoiceSaveViewModel
        /// members.
        /// </summary>
        [RazorInject]
        public IHtmlHelper<InvoiceSaveViewModel> Html { get; private set; }

        /// <summary>
        /// Deliberately empty, because all dependencies arrive through the injected properties
        /// afterwards.
        /// </summary>
        public Views_Accounting_InvoiceSave()
        {
        }

        /// <summary>
        /// HtmlString values are written out as given, without HTML encoding. Because these
        /// instances are static and shared by every render, they must be treated as read-only.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("src", new HtmlString("~/img/refresh.svg"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// These three data-type attributes differ only in their value, so each one keeps its own
        /// image element apart from the others on the page.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_1 = new TagHelperAttribute("data-type", new HtmlString("1"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_2 = new TagHelperAttribute("style", new HtmlString("cursor:pointer"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_3 = new TagHelperAttribute("data-type", new HtmlString("2"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_4 = new TagHelperAttribute("data-type", new HtmlString("3"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// A plain string value, unlike the HtmlString ones above, so it is HTML-encoded when
        /// written. The name values from here to TrackingDate line up one-to-one with the cell
        /// writers in PageScope, from Code through TrackingDate.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_5 = new TagHelperAttribute("name", "Index", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_6 = new TagHelperAttribute("name", "SubsidiaryAccountCode", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_7 = new TagHelperAttribute("name", "DetailAccountId", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_8 = new TagHelperAttribute("name", "CostCenterAccountId", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_9 = new TagHelperAttribute("name", "ProjectAccountId", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_10 = new TagHelperAttribute("name", "Summary", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_11 = new TagHelperAttribute("name", "Debit", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_12 = new TagHelperAttribute("name", "Credit", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_13 = new TagHelperAttribute("name", "CurrencyTypeName", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_14 = new TagHelperAttribute("name", "CurrencyRate", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_15 = new TagHelperAttribute("name", "CurrencyDebit", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_16 = new TagHelperAttribute("name", "CurrencyCredit", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_17 = new TagHelperAttribute("name", "TrackingCode", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_18 = new TagHelperAttribute("name", "TrackingDate", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The pdf image is given a fixed 38px square size and a data-id of fileExtension by the
        /// two attributes that follow.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_19 = new TagHelperAttribute("src", new HtmlString("~/img/pdf.png"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_20 = new TagHelperAttribute("style", new HtmlString("width: 38px; height: 38px;"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_21 = new TagHelperAttribute("data-id", new HtmlString("fileExtension"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_22 = new TagHelperAttribute("src", new HtmlString("~/img/download.svg"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_23 = new TagHelperAttribute("style", new HtmlString("margin: 0 3px; cursor: pointer; width: 24px; height: 24px"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_24 = new TagHelperAttribute("src", new HtmlString("~/img/delete.svg"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_25 = new TagHelperAttribute("style", new HtmlString("margin: 0; cursor: pointer; width: 24px; height: 24px"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Passes the clicked element itself, so the client handler can tell which attachment's
        /// delete icon was pressed.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_26 = new TagHelperAttribute("onclick", new HtmlString("deleteAttachment(this)"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The grid's id; client code that looks the grid up must use this same string.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_27 = new TagHelperAttribute("id", "gridArtikl", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Code is the grid's key column, and it also heads the other-fields list below.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_28 = new TagHelperAttribute("key-field", "Code", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Comma-separated with no spaces. If a field is renamed in the grid's data source, its
        /// name here must change too, or that value will not reach the row.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_29 = new TagHelperAttribute("other-fields", "Code,SubsidiaryAccountName,DetailAccountName,CostCenterAccountName,ProjectAccountName,CurrencyTypeCode,CurrencyTypeDecimalCount,DetailAccountCode,CostCenterAccountCode,ProjectAccountCode", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Client handlers named in the markup, such as gridSummaryKeyDown and deleteAttachment,
        /// must exist in script that has loaded on the page.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_30 = new TagHelperAttribute("src", "~/js/accounting/invoice.save.js", HtmlAttributeValueStyle.DoubleQuotes);

        private sealed partial class PageScope
        {
            /// <summary>
            /// Every Write method writes through this field, so it must be assigned first or those
            /// methods throw a NullReferenceException.
            /// </summary>
            public Views_Accounting_InvoiceSave page;
            /// <summary>
            /// Read only by WriteStyleSection. It must be non-null there, because IsLeftToRight is
            /// read without a null check.
            /// </summary>
            public global::RENNOTIA.Valtelix.Application.Models.TGn_LoginInfo LoginInfo;
            /// <summary>
            /// Eighteen async render callbacks, template01 through template18, each stored
            /// separately in this scope.
            /// </summary>
            public Func<Task> template01;
            public Func<Task> template02;
            public Func<Task> template03;
            public Func<Task> template04;
            public Func<Task> template05;
            public Func<Task> template06;
            public Func<Task> template07;
            public Func<Task> template08;
            public Func<Task> template09;
            public Func<Task> template10;
            public Func<Task> template11;
            public Func<Task> template12;
            public Func<Task> template13;
            public Func<Task> template14;
            public Func<Task> template15;
            public Func<Task> template16;
            public Func<Task> template17;
            public Func<Task> template18;

            /// <summary>
            /// Empty; callers fill the public fields by assignment after construction.
            /// </summary>
            public PageScope()
            {
            }

            /// <summary>
            /// Always writes the base rules first, which pin the panel 14px from the left and clear
            /// the grid buttons' left border. The second block can only be appended after them, and
            /// its !important flags let it override the base rules. For example, for a
            /// left-to-right user both blocks are written, and the panel ends at right: 14px with
            /// left unset. The method never awaits, so it finishes synchronously.
            /// </summary>
            internal async Task WriteStyleSection()
            {
                page.WriteLiteral(@"
    <style>

        .attached-panel {
            height: 273px;
            width: 550px;
            left: 14px;
            right: unset;
            border: none;
            font-size: 12px;
        }

        .small-text {
            width: 100%
        }

        .grid-button > div {
            border-left: unset !important;
        }
    </style>
");
                // For any other user only the base block is written, so the panel stays at left:
                // 14px.
                if (LoginInfo.IsLeftToRight)
                {
                    page.WriteLiteral("        <style type=\'text/css\'>\r\n            .attached-panel {\r\n                left" +
                        ": unset !important;\r\n                right: 14px !important;\r\n      " +
                        "      }\r\n\r\n            .grid-button > div {\r\n                border-righ" +
                        "t: unset !important;\r\n            }\r\n        </style>\r\n");
                }
            }

            /// <summary>
            /// A bare text input with no mask or id, so client script has to find it by its
            /// position in the grid.
            /// </summary>
            internal async Task WriteCodeCell()
            {
                page.WriteLiteral("\r\n                                <input type=\"text\" class=\"text-control\">\r\n                            ");
            }

            /// <summary>
            /// data-lookup, data-online and the num grid mask are shared by the account combos. The
            /// fixed id cboSubsidiaryAccount is how script finds this editor.
            /// </summary>
            internal async Task WriteSubsidiaryAccountCell()
            {
                page.WriteLiteral("\r\n                                <select id=\"cboSubsidiaryAccount\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\" data-grid-mask=\"num\"></select>\r\n                            ");
            }

            /// <summary>
            /// Differs from the cost-center and project combos only in its id and its data-level
            /// value (21 here, 20 and 22 there). The closing tag is written as its own line.
            /// </summary>
            internal async Task WriteDetailAccountCell()
            {
                page.WriteLiteral("\r\n                                <select id=\"cboTafsil\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\" data-level=\"21\" data-grid-mask=\"num\">\r\n                                </select>\r\n                            ");
            }

            internal async Task WriteCostCenterCell()
            {
                page.WriteLiteral("\r\n                                <select id=\"cboCostCenter\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\" data-level=\"20\" data-grid-mask=\"num\">\r\n                                </select>\r\n                            ");
            }

            internal async Task WriteProjectCell()
            {
                page.WriteLiteral("\r\n                                <select id=\"cboProject\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\" data-level=\"22\" data-grid-mask=\"num\">\r\n                                </select>\r\n                            ");
            }

            /// <summary>
            /// The only combo without data-lookup. Its keydown handler receives both the element
            /// and the event.
            /// </summary>
            internal async Task WriteSummaryCell()
            {
                page.WriteLiteral("\r\n                                <select id=\"cboSummary\" onkeydown=\"gridSummaryKeyDown(this,event);\" data-online=\"true\" class=\"system-combo-control\">\r\n                                </select>\r\n                            ");
            }

            /// <summary>
            /// Starts at "0" with the price mask, and the credit cell below is written the same
            /// way, so a new row begins with both amounts at zero.
            /// </summary>
            internal async Task WriteDebitCell()
            {
                page.WriteLiteral("\r\n                                <input type=\"text\" class=\"text-control\" data-mask=\"price\" value=\"0\" />\r\n                            ");
            }

            internal async Task WriteCreditCell()
            {
                page.WriteLiteral("\r\n                                <input type=\"text\" class=\"text-control\" data-mask=\"price\" value=\"0\" />\r\n                            ");
            }

            /// <summary>
            /// Currency cells carry a deeper indent than the others; apart from whitespace, the
            /// markup is laid out like the account combos, minus data-level and the grid mask.
            /// </summary>
            internal async Task WriteCurrencyTypeCell()
            {
                page.WriteLiteral("\r\n                                    <select id=\"cboCurrency\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\">\r\n                                    </select>\r\n                                ");
            }

            /// <summary>
            /// Plain input with no mask, so the rate is taken exactly as it is typed.
            /// </summary>
            internal async Task WriteCurrencyRateCell()
            {
                page.WriteLiteral("\r\n                                    <input type=\"text\" class=\"text-control\" />\r\n                                ");
            }

            /// <summary>
            /// data-currency="true" is what separates the foreign-currency amount inputs from the
            /// base debit and credit inputs, which share the same price mask.
            /// </summary>
            internal async Task WriteCurrencyDebitCell()
            {
                page.WriteLiteral("\r\n                                    <input type=\"text\" class=\"text-control\" data-currency=\"true\" data-mask=\"price\" />\r\n                                ");
            }

            internal async Task WriteCurrencyCreditCell()
            {
                page.WriteLiteral("\r\n                                    <input type=\"text\" class=\"text-control\" data-currency=\"true\" data-mask=\"price\" />\r\n                                ");
            }

            /// <summary>
            /// An unmasked text input, the same as the code cell.
            /// </summary>
            internal async Task WriteTrackingCodeCell()
            {
                page.WriteLiteral("\r\n                                <input type=\"text\" class=\"text-control\" />\r\n                            ");
            }

            /// <summary>
            /// The full-date mask is the only thing that sets this input apart from the
            /// tracking-code input.
            /// </summary>
            internal async Task WriteTrackingDateCell()
            {
                page.WriteLiteral("\r\n                                <input type=\"text\" class=\"text-control\" data-mask=\"full-date\" />\r\n                            ");
            }
        }
    }
}
#pragma warning restore 1591, 0169, 0618
