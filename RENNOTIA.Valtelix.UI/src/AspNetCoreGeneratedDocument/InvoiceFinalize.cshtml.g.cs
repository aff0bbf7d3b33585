#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using WebOptimizer.Taghelpers;
    #line 1 "Views\Accounting\InvoiceFinalize.cshtml"
    using RENNOTIA.Valtelix.Application;

    #line default
    #line 2 "Views\Accounting\InvoiceFinalize.cshtml"
    using RENNOTIA.Valtelix.Application.Models;

    #line default
    #line 3 "Views\Accounting\InvoiceFinalize.cshtml"
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

    #line default
    #line 4 "Views\Accounting\InvoiceFinalize.cshtml"
    using Microsoft.AspNetCore.Http;

    #line default
    #line 5 "Views\Accounting\InvoiceFinalize.cshtml"
    using Utils;

    #line default
    #line 6 "Views\Accounting\InvoiceFinalize.cshtml"
    using System.Text.Json;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"c211b66db4f2c39f9ccb4bf51764f037313bbfdc4a53b4fc765d97e78fac91fb", @"/Views/Accounting/InvoiceFinalize.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    #nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Accounting/InvoiceFinalize.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Accounting_InvoiceFinalize : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 169
        private WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
        #pragma warning restore 169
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
        #line hidden
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; } = default!;
        #line hidden
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 7 "Views\Accounting\InvoiceFinalize.cshtml"
  
    ViewData["Title"] = "InvoiceFinalize";
    TGn_LoginInfo LoginInfo = null;
    string userToken = ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
    if (userToken.IsNotEmpty() && userToken.StartsWith("{"))
        LoginInfo = JsonSerializer.Deserialize<TGn_LoginInfo>(userToken);

#line default
#line hidden
#nullable disable
            DefineSection("styles", async() => {
                WriteLiteral("\r\n\r\n");
            }
            );
            WriteLiteral(@"
<div id=""divMain"" class=""col-sm-12"" style=""padding:20px 30px;display:none;"">
    <div class=""col-sm-12 form-card"" style=""padding: 24px!important;margin:0!important;"">
        <div class=""col-sm-12 "" style=""padding: 16px 12px;background-color: #c5dff9;"">
            <div class=""col-sm-12 no-padding"">
                <div class=""row no-margin"">
                    <div class=""col-sm-6"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-3 no-padding-right"">
                                <label>");
#nullable restore
#line 19 "Views\Accounting\InvoiceFinalize.cshtml"
                                 Write(translate.GetValue("محدوده اسناد"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                            </div>\r\n                            <div class=\"col-sm-3 no-padding-right text-left\">\r\n                                <label id=\"lblMahdodAsnadAz\">");
#nullable restore
#line 22 "Views\Accounting\InvoiceFinalize.cshtml"
                                                        Write(LoginInfo?.CurrentYearFromDate);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                            </div>\r\n                            <div class=\"col-sm-1 no-padding text-center\">\r\n                                <label>");
#nullable restore
#line 25 "Views\Accounting\InvoiceFinalize.cshtml"
                                 Write(translate.GetValue("تا"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                            </div>\r\n                            <div class=\"col-sm-3 no-padding-right text-left\">\r\n                                <label id=\"lblMahdodAsnadTa\">");
#nullable restore
#line 28 "Views\Accounting\InvoiceFinalize.cshtml"
                                                        Write(LoginInfo?.CurrentYearToDate);

#line default
#line hidden
#nullable disable
            WriteLiteral(@" </label>
                            </div>
                        </div>
                    </div>
                    <div class=""col-sm-6 no-padding-left"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-4 no-padding"">
                                <label>");
#nullable restore
#line 34 "Views\Accounting\InvoiceFinalize.cshtml"
                                 Write(translate.GetValue("تعداد کل اسناد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                            </div>
                            <div class=""col-sm-3 no-padding-right"">
                                <label id=""lblAllCountAsnad"" data-id=""AllCount""></label>
                                <span>");
#nullable restore
#line 37 "Views\Accounting\InvoiceFinalize.cshtml"
                                 Write(translate.GetValue("عدد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""col-sm-12 no-padding"">
                <div class=""col-sm-6"">
                    <div class=""row no-margin"">
                        <div class=""col-sm-3 no-padding"">
                            <label>");
#nullable restore
#line 46 "Views\Accounting\InvoiceFinalize.cshtml"
                             Write(translate.GetValue("اسناد نهایی شده از"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                        </div>
                        <div class=""col-sm-3 no-padding-right text-left"">
                            <label id=""lblFinallyAz"" data-id=""FinalizedFromNumber""></label>
                        </div>
                        <div class=""col-sm-1 no-padding text-center"">
                            <label>");
#nullable restore
#line 50 "Views\Accounting\InvoiceFinalize.cshtml"
                             Write(translate.GetValue("تا"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                        </div>
                        <div class=""col-sm-3 no-padding-right text-left"">
                            <label id=""lblFinallyTa"" data-id=""FinalizedToNumber""></label>
                        </div>
                    </div>
                </div>
                <div class=""col-sm-6 no-padding-left"">
                    <div class=""row no-margin"">
                        <div class=""col-sm-4 no-padding"">
                            <label>");
#nullable restore
#line 58 "Views\Accounting\InvoiceFinalize.cshtml"
                             Write(translate.GetValue("تعداد اسناد نهایی شده"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                        </div>
                        <div class=""col-sm-2 no-padding"">
                            <label id=""lblCountFinallyAnsad"" data-id=""FinalizedCount""></label>
                            <span>");
#nullable restore
#line 61 "Views\Accounting\InvoiceFinalize.cshtml"
                             Write(translate.GetValue("عدد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                        </div>
                        <div class=""col-sm-4 no-padding"">
                            <label>");
#nullable restore
#line 64 "Views\Accounting\InvoiceFinalize.cshtml"
                             Write(translate.GetValue("تعداد اسناد نهایی نشده"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                        </div>
                        <div class=""col-sm-2 no-padding"">
                            <label id=""lblCountNotFinallyAnsad"" data-id=""NotFinalizedCount""></label>
                            <span>");
#nullable restore
#line 67 "Views\Accounting\InvoiceFinalize.cshtml"
                             Write(translate.GetValue("عدد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                        </div>
                    </div>
                </div>
            </div>
        </div>
        <div class=""col-sm-12 no-padding"" style=""padding:16px;margin:16px 0;border-bottom:1px dashed #ccc;"">
            <div class=""col-sm-6 no-padding-right"">
                <div class=""row no-margin"">
                    <div class=""float-right"" style=""margin-top: 6px;"">
                        <label>");
#nullable restore
#line 77 "Views\Accounting\InvoiceFinalize.cshtml"
                         Write(translate.GetValue("تاریخ نهایی کردن سند از"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                    </div>
                    <div class=""col-sm-3"">
                        <label id=""lblDateFinallySanadAz"" style=""margin-top: 6px;"" data-id=""MinNotFinalizedDateLocal""></label>
                    </div>
                    <div class=""float-right"">
                        <label style=""margin-top: 6px;"">");
#nullable restore
#line 81 "Views\Accounting\InvoiceFinalize.cshtml"
                                                   Write(translate.GetValue("تا"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                    </div>
                    <div class=""col-sm-4"" style=""margin-bottom: 12px;"">
                        <input class=""text-control"" id=""txtDateFinallySanadTa"" data-mask=""full-date"" placeholder=""----/--/--"" maxlength=""10"" onchange=""changeDate()""");
            BeginWriteAttribute("value", " value=\"", 5340, "\"", 5378, 2);
#nullable restore
#line 83 "Views\Accounting\InvoiceFinalize.cshtml"
WriteAttributeValue("", 5348, DateExtensions.GetSystemDate(DateTime.Now), 5348, 29, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 5377, "", 5378, 1, true);
            EndWriteAttribute();
            WriteLiteral(@" />
                    </div>
                </div>
            </div>
            <div class=""col-sm-6"">
                <div class=""row no-margin"">
                    <div class=""float-right"" style=""margin-top: 6px;"">
                        <label>");
#nullable restore
#line 89 "Views\Accounting\InvoiceFinalize.cshtml"
                         Write(translate.GetValue("تعداد اسناد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                    </div>
                    <div class=""col-sm-3"" style=""margin-top: 6px;"">
                        <label id=""lblAsnad"" data-id=""AllCountByDate""></label>
                        <span>");
#nullable restore
#line 92 "Views\Accounting\InvoiceFinalize.cshtml"
                         Write(translate.GetValue("عدد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                    </div>
                    <div class=""float-right"" style=""margin-top: 6px;"">
                        <label>");
#nullable restore
#line 94 "Views\Accounting\InvoiceFinalize.cshtml"
                         Write(translate.GetValue("تعداد اسناد قطعی"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                    </div>
                    <div class=""col-sm-3"" style=""margin-top: 6px;"">
                        <label id=""lblAsnadGhatee"" data-id=""CertainedCount""></label>
                        <span>");
#nullable restore
#line 97 "Views\Accounting\InvoiceFinalize.cshtml"
                         Write(translate.GetValue("عدد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                    </div>
                </div>
            </div>
        </div>

        <div class=""col-sm-12 no-padding"">
            <div class=""col-sm-12 no-padding"">
                <div class=""row no-margin"">
                    <div class=""col-sm-6 no-padding-right"">
                        <div class=""float-right"">
                            <label>");
#nullable restore
#line 108 "Views\Accounting\InvoiceFinalize.cshtml"
                             Write(translate.GetValue("تعداد اسناد موقت"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                        </div>
                        <div class=""col-sm-3"">
                            <label id=""lblAnsadMovaghat"" data-id=""TempCount""></label>
                            <span>");
#nullable restore
#line 111 "Views\Accounting\InvoiceFinalize.cshtml"
                             Write(translate.GetValue("عدد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                        </div>
                    </div>
                    <div class=""col-sm-6"">
                        <div class=""row no-margin"">
                            <div class=""float-right"">");
#nullable restore
#line 113 "Views\Accounting\InvoiceFinalize.cshtml"
                                                Write(translate.GetValue("تعداد اسناد یادداشت"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                            <div class=""col-sm-3"">
                                <label id=""lblAnsadYadasht"" data-id=""NoteCount""></label>
                                <span>");
#nullable restore
#line 115 "Views\Accounting\InvoiceFinalize.cshtml"
                                 Write(translate.GetValue("عدد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""col-sm-12 no-padding"" style=""margin-top:8px;"">
                <div class=""row no-margin"">
                    <div class=""col-sm-6 no-padding"">
                        <input id=""chkFinal"" type=""checkbox"" class=""checkbox-control"" data-id=""IsAdminUser"" />
                        <label class=""checkbox-title"">");
#nullable restore
#line 124 "Views\Accounting\InvoiceFinalize.cshtml"
                                                 Write(translate.GetValue("قطعی کردن اسناد قطعی نشده تا تاریخ"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                        <label id=\"lblDateAsnadGhati\" style=\"margin-right: 5px;\">");
#nullable restore
#line 125 "Views\Accounting\InvoiceFinalize.cshtml"
                                                                           Write(DateExtensions.GetSystemDate(DateTime.Now));

#line default
#line hidden
#nullable disable
            WriteLiteral(@" </label>
                    </div>
                    <div class=""col-sm-6"" style=""color: red"">
                        <label id=""lblMessage"">");
#nullable restore
#line 127 "Views\Accounting\InvoiceFinalize.cshtml"
                                           Write(translate.GetValue("پیش از نهایی شدن اسناد می بایست اسناد یادداشت تعیین تکلیف گردند"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@".</label>
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>
<div class=""col-sm-12 navbar-fixed-bottom header"">
    <input type=""button"" class=""button-accept"" onclick=""save(); return false;""");
            BeginWriteAttribute("value", " value=\"", 8627, "\"", 8661, 1);
#nullable restore
#line 131 "Views\Accounting\InvoiceFinalize.cshtml"
WriteAttributeValue("", 8635, translate.GetValue("ثبت"), 8635, 26, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
#nullable restore
#line 132 "Views\Accounting\InvoiceFinalize.cshtml"
                                                      Write(translate.GetValue("لغو"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n</div>\r\n\r\n");
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "c211b66db4f2c39f9ccb4bf51764f037313bbfdc4a53b4fc765d97e78fac91fb21683", async() => {
                    WriteLiteral(@"
        $(document).ready(function () {
            initial();
        });
        async function initial() {
            await GetDocumentsStateInfo();
            $(""#divMain"").show();
            closeLoading();
        }
        async function save() {
            const url = window.top.api.accounting.document.finalize;
            const body = { toDateLocal: $('#txtDateFinallySanadTa').val(), autoCertain: $('#chkFinal').prop('checked') };
            const header = await getHeader(url, JSON.stringify(body));
            ajax({
                loading: true,
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    closeLoading();
                    showMsgModal(2, window.top.savedSuccessfully);
                    refreshParent('loadGrid(""grdDocument"")');
                    closeTopModal();
                }
            });
        }
        async function GetDocumentsStateInfo() {
");
                    WriteLiteral(@"            const url = window.top.api.accounting.document.getStateSummary;
            const body = { toDateLocal: $('#txtDateFinallySanadTa').val() };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                loading: true,
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    setJsonValue(result.Data);
                    +result.Data.NoteCount == 0 ? $('#lblMessage').hide() : $('#lblMessage').show();
                }
            });
        }
        async function changeDate() {
            $('#lblDateAsnadGhati').text($('#txtDateFinallySanadTa').val());
            showLoading();
            await GetDocumentsStateInfo();
            closeLoading();
        }
    ");
                }
                );
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n");
            }
            );
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
