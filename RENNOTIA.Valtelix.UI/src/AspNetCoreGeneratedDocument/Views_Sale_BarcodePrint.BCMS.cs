#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line hidden
    #nullable restore
    #line (1,2)-(1,9) 1 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (2,2)-(2,9) 2 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (3,2)-(3,13) 3 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (4,2)-(4,42) 4 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (5,2)-(5,25) 5 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using System.Security.Claims;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (6,2)-(6,11) 6 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (7,2)-(7,13) 7 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (8,2)-(8,13) 8 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (9,2)-(9,29) 9 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using System.Security.Principal;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (10,2)-(10,24) 10 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Shared;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (11,2)-(11,10) 11 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (12,2)-(12,11) 12 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using SGPC.UI;

#line default
#line hidden
#nullable disable

    #nullable restore
    #line (13,2)-(13,15) 13 "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
#nullable disable

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748", @"/Views/Sale/BarcodePrint.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Views/Sale/BarcodePrint.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Sale_BarcodePrint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (15, 2) - (261, 249) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"

    var LoginInfo = (TGn_LoginInfo)httpContextAccessor.HttpContext.Items[Utility.TGn_LoginInfo];
    ViewBag.Title = translate.GetDefaultMessage("برچسب زن‌", translate.GetResource("SA_SministProfileInfo"));

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n    <style>\r\n        .form-card {\r\n            height: calc(100vh - 118px);\r\n            padding: 20px !important;\r\n        }\r\n\r\n        .box-level {\r\n            width: 177px;\r\n            height: 16px;\r\n            position: absolute;\r\n            right: 40%;\r\n            top: 14px;\r\n        }\r\n\r\n        .level {\r\n            width: 12px;\r\n            height: 12px;\r\n            background-color: #666666;\r\n            border-radius: 100%;\r\n        }\r\n\r\n        .level-line {\r\n            width: 70px;\r\n            border-bottom: 2px solid #666666;\r\n            margin-top: 5px;\r\n        }\r\n\r\n        .active-level {\r\n            background-color: #01a0bb;\r\n        }\r\n\r\n        .active-level-line {\r\n            border-bottom-color: #01a0bb;\r\n        }\r\n\r\n        .label-value-readonly {\r\n            margin-bottom: 0;\r\n        }\r\n\r\n        .title {\r\n            font-size: 14px;\r\n            font-weight: 700;\r\n            margin-bottom: 20px;\r\n        }\r\n\r\n        .div-checkbox {\r\n            margin-bottom: 16px;\r");
            WriteLiteral(@"
            margin-top: 24px;
        }

        .img-opr {
            width: 34px;
            cursor: pointer;
            margin: 6px auto;
        }

        .navbar-fixed-bottom.header {
            z-index: 100;
        }

        .border-left {
            border-left-color: #cfd8dc;
            border-left-style: dashed;
        }

        #settingBarcodeModal .has-float-label {
            margin-bottom: 16px;
        }

        #settingBarcodeModal .width-calc {
            width: calc(100% - 39px);
        }

        .container-fluid {
            margin-top: 53px;
            height: calc(100vh - 53px);
        }

    </style>
");
#nullable restore
#line (60, 5) - (60, 49) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
     if (LoginInfo.IsLeftToRight)
    {

#line default
#line hidden
#nullable disable

            WriteLiteral(@"        <style>
            .img-opr {
                transform: rotate(180deg);
            }

            .border-left {
                border-right-color: #cfd8dc;
                border-right-style: dashed;
            }

            .box-level {
                right: unset !important;
                left: 40%;
                top: 14px;
            }
        </style>
");
#nullable restore
#line (77, 5) - (77, 6) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
    }

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n");
            DefineSection("FilterSection", async() => {
                WriteLiteral(@"
    <div class=""row"">
        <div class=""col-sm has-float-label"">
            <input id=""BarCodeCount"" value=""1"" class=""form-control"" type=""number"" min=""1"" maxlength=""2"" max=""30"" step=""1""
                   autocomplete=""off"" dir=""ltr"" />
            <label class=""right-caption"">تعداد چاپ هر بارکد</label>
        </div>
        <div class=""col-sm"">
            <select id=""cboBarcodeTemplate"" class=""form-control"">
                <option value=""-1"">[انتخاب ناشده]</option>
                <option value=""0"">در دو صف افقی</option>
                <option value=""1"">در دو صف عمودی</option>
                <option value=""3"">در یک صف</option>
            </select>
            <label class=""right-caption"">نوع الگوی بارکد</label>
        </div>
        <div class=""col-sm box-border"">
            <div class=""div-checkbox"">
                <label class=""checkbox-container"">نمایش قیمت خالص
                    <input id=""chkNetPrice"" type=""checkbox"">
           ");
                WriteLiteral(@"         <span class=""checkmark""></span>
                </label>
            </div>
        </div>
        <div class=""col-sm box-border"">
            <div class=""div-checkbox"">
                <label class=""checkbox-container"">نمایش تخفیف محصول
                    <input id=""chkProductDiscount"" type=""checkbox"">
                    <span class=""checkmark""></span>
                </label>
            </div>
        </div>
        <div class=""col-sm box-border two-lv"">
            <div class=""div-checkbox"">
                <label class=""checkbox-container"">نمایش درصد تخفیف
                    <input id=""chkShowDiscountPercent"" type=""checkbox"">
                    <span class=""checkmark""></span>
                </label>
            </div>
        </div>
        <div class=""col-sm box-border border-left"">
            <div class=""div-checkbox"">
                <label class=""checkbox-container"">نمایش پرچم کشور
                    <input id=""chkCountryFlag"" type=""checkbox"">
    ");
                WriteLiteral(@"                <span class=""checkmark""></span>
                </label>
            </div>
        </div>
        <div class=""col-sm"">
            <select id=""cboCurrencyType"" class=""form-control"">
                <option value=""-1"">[انتخاب ناشده]</option>
                <option value=""2"">ریال</option>
                <option value=""4"">یورو</option>
                <option value=""5"">یوان</option>
                <option value=""6"">دلار آمریکا</option>
            </select>
            <label class=""right-caption"">واحد پول</label>
        </div>
        <div class=""col-sm"">
            <select id=""cboPrice"" class=""form-control""");
                BeginWriteAttribute("field-name", " field-name=\"", 5349, "\"", 5364, 1);
#nullable restore
#line (146, 61) - (146, 76) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 5361, "PriceListCode", 5361, 13, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@">
                <option value="""">[انتخاب ناشده]</option>
            </select>
            <label class=""right-caption"">قیمت</label>
        </div>
        <div class=""col-sm"">
            <select id=""cboDiscount"" class=""form-control""");
                BeginWriteAttribute("field-name", " field-name=\"", 5670, "\"", 5688, 1);
#nullable restore
#line (151, 66) - (151, 88) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 5685, "DiscountListCode", 5685, 15, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@">
                <option value="""">[بدون تخفیف]</option>
            </select>
            <label class=""right-caption"">تخفیف</label>
        </div>
        <div class=""col-sm""> </div>
        <div class=""col-sm""> </div>
        <div class=""row col-12"">
            <div class=""col-6"">
                <h5 class=""title"">محصولات واحد شمارش شده</h5>
                <div id=""gridListNoSelect""");
                BeginWriteAttribute("key-field", " key-field=\"", 6037, "\"", 6048, 1);
#nullable restore
#line (158, 49) - (158, 53) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6048, "Code", 6048, 4, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("sort-by-fields", " sort-by-fields=\"", 6049, "\"", 6071, 1);
#nullable restore
#line (158, 61) - (158, 65) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6071, "Code", 6071, 4, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("data-model", " data-model=\"", 6072, "\"", 6118, 1);
#nullable restore
#line (158, 73) - (158, 115) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6084, "RENNOTIA.Valtelix.UI.Models.ProductGroupedByPropertyModel", 6084, 34, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@">
                    <table id=""tblProducts"">
                        <colgroup>
                            <col width=""10%"" />
                            <col width=""70%"" />
                            <col width=""15%"">
                            <col width=""5%"" />
                            <col width=""5%"" />
                        </colgroup>
                    </table>
                </div>
            </div>
            <div class=""col-1 pt-2"">
                <img onclick=""addRemoveSingle(true)""");
                BeginWriteAttribute("src", " src=\"", 6604, "\"", 6644, 1);
#nullable restore
#line (174, 51) - (174, 91) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6610, Url.Content("~/img/pages/general/addSingle.svg"), 6610, 34, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("class", " class=\"", 6645, "\"", 6676, 1);
#nullable restore
#line (174, 102) - (174, 113) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6653, "img-opr", 6653, 23, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" />
                <img onclick=""addRemoveAll(true)""");
                BeginWriteAttribute("src", " src=\"", 6724, "\"", 6762, 1);
#nullable restore
#line (175, 48) - (175, 86) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6730, Url.Content("~/img/pages/general/addAll.svg"), 6730, 32, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("class", " class=\"", 6763, "\"", 6794, 1);
#nullable restore
#line (175, 98) - (175, 109) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6771, "img-opr", 6771, 23, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" />
                <img onclick=""addRemoveSingle(false)""");
                BeginWriteAttribute("src", " src=\"", 6840, "\"", 6886, 1);
#nullable restore
#line (176, 51) - (176, 95) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6846, Url.Content("~/img/pages/general/removeSingele.svg"), 6846, 40, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" style=""margin-top: 28px;"" />
                <img onclick=""addRemoveAll(false)""");
                BeginWriteAttribute("src", " src=\"", 6976, "\"", 7015, 1);
#nullable restore
#line (177, 48) - (177, 87) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 6982, Url.Content("~/img/pages/general/removeAll.svg"), 6982, 33, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" />
            </div>
            <div class=""col-5"">
                <h5 class=""title"">محصولات واحد شمارش نشده</h5>
                <div id=""gridListSelect""");
                BeginWriteAttribute("key-field", " key-field=\"", 7116, "\"", 7131, 1);
#nullable restore
#line (180, 48) - (180, 55) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 7131, "Code", 7131, 4, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("sort-by-fields", " sort-by-fields=\"", 7132, "\"", 7154, 1);
#nullable restore
#line (180, 60) - (180, 62) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 7154, "Code", 7154, 4, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("data-model", " data-model=\"", 7155, "\"", 7201, 1);
#nullable restore
#line (180, 72) - (180, 114) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 7167, "RENNOTIA.Valtelix.UI.Models.ProductGroupedByPropertyModel", 7167, 34, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@">
                    <table id=""tblAddedProducts"">
                        <colgroup>
                            <col width=""20%"" />
                            <col width=""20%"" />
                            <col width=""15%"" />
                            <col width=""15%"" />
                            <col width=""15%"">
                            <col width=""15%"">
                            <col width=""20%"">
                        </colgroup>
                    </table>
                </div>
            </div>
            <div class=""col-6"">
                <h5 class=""title"">محصولات جستجو شده </h5>
                <div id=""gridListProduct""");
                BeginWriteAttribute("key-field", " key-field=\"", 7686, "\"", 7691, 1);
#nullable restore
#line (195, 47) - (195, 51) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 7691, "Code", 7691, 4, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("data-model", " data-model=\"", 7692, "\"", 7738, 1);
#nullable restore
#line (195, 59) - (195, 101) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 7704, "RENNOTIA.Valtelix.UI.Models.ProductGroupedByPropertyModel", 7704, 34, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@">
                    <table id=""tblSearchedProducts"">
                        <colgroup>
                            <col width=""50%"" />
                            <col width=""25%"" />
                            <col width=""25%"">
                        </colgroup>
                    </table>
                </div>
            </div>
        </div>
    </div>
    <div id=""settingBarcodeModal"" class=""modal fade modal-floating-label modal-center"" role=""dialog"" aria-hidden=""true"">
        <div class=""modal-dialog modal-md modal-floating-label modal-center"">
            <div class=""modal-content"">
                <div class=""modal-header p-0"">
                    <div class=""col"">
                        <img");
                BeginWriteAttribute("src", " src=\"", 8301, "\"", 8344, 1);
#nullable restore
#line (218, 48) - (218, 88) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 8307, Url.Content("~/img/pages/header/close.svg"), 8307, 37, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("class", " class=\"", 8345, "\"", 8394, 1);
#nullable restore
#line (218, 99) - (218, 127) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 8353, "close-svg modal-header-style", 8353, 41, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" alt=""close-icon"" />
                    </div>
                </div>
                <div class=""modal-body container-fluid"" style=""padding-top: 0;"">
                    <div class=""row"">
                        <div class=""col"">
                            <h5 class=""title"">تعداد چاپ فیلدهای بارکد</h5>
                        </div>
                    </div>
                    <div class=""row"">
                        <div class=""col-sm has-float-label"">
                            <input id=""Serial"" class=""form-control"" type=""number"" min=""0"" maxlength=""1"" max=""2"" step=""1""
                                   autocomplete=""off"" dir=""ltr"" />
                            <label class=""right-caption"">سریال</label>
                        </div>
                        <div class=""col-sm has-float-label"">
                            <input id=""Count"" class=""form-control"" type=""number"" min=""0"" maxlength=""1"" max=""2"" step=""1""
                                   autocomplete=""off"" dir=""ltr"" />
               ");
                WriteLiteral(@"             <label class=""right-caption"">تعداد</label>
                        </div>
                        <div class=""col-sm has-float-label"">
                            <input id=""Price"" class=""form-control"" type=""number"" min=""0"" maxlength=""1"" max=""2"" step=""1""
                                   autocomplete=""off"" dir=""ltr"" />
                            <label class=""right-caption"">قیمت</label>
                        </div>
                        <div class=""col-sm has-float-label"">
                            <input id=""DiscountAmount"" class=""form-control"" type=""number"" min=""0"" maxlength=""1"" max=""2"" step=""1""
                                   autocomplete=""off"" dir=""ltr"" />
                            <label class=""right-caption"">تخفیف</label>
                        </div>
                        <div class=""col-sm has-float-label"">
                            <input id=""PriceAfterDiscount"" class=""form-control"" type=""number"" min=""0"" maxlength=""");
                WriteLiteral(@"1"" max=""2"" step=""1""
                                   autocomplete=""off"" dir=""ltr"" />
                            <label class=""right-caption"">قیمت با تخفیف</label>
                        </div>
                        <div class=""col-sm has-float-label"">
                            <input id=""CurrencyTypeName"" class=""form-control"" type=""number"" min=""0"" maxlength=""1"" max=""2"" step=""1""
                                   autocomplete=""off"" dir=""ltr"" />
                            <label class=""right-caption"">واحد پولی</label>
                        </div>
                        <div class=""col-sm has-float-label"">
                            <input id=""BarcodeId"" class=""form-control"" type=""number"" min=""0"" maxlength=""1"" max=""2"" step=""1""
                                   autocomplete=""off"" dir=""ltr"" />
                            <label class=""right-caption"">بارکد</label>
                        </div>
                    </div>
  ");
                WriteLiteral("              </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
            }
            );
            DefineSection("ScriptsSecondeReferenceSection", async() => {
                WriteLiteral("\r\n    <script");
                BeginWriteAttribute("src", " src=\"", 11603, "\"", 11650, 1);
#nullable restore
#line (261, 37) - (261, 61) "C:\Users\devuser\source\repos\BCMS_Backend_Final\FINAL\BCMS_UI\Views\Sale\BarcodePrint.cshtml"
WriteAttributeValue("", 11609, Url.ContentWithVersion("~/js/sale/barcode.print.js"), 11609, 41, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral("></script>\r\n");
            }
            );
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
