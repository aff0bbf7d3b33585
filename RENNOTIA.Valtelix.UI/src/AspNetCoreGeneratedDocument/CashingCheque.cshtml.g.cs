#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using RENNOTIA.Valtelix.Domain.Valtelix;
    #nullable restore
    #line 1 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 2 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 3 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 4 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Processes;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 5 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 6 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 7 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 8 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 9 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Multilinguality;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 10 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.BaseData;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 11 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Processing;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 12 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Treasury;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 13 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 14 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.ProductionProcessing;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 15 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.GoodsAndClubs;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 16 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.Programming.Treasury;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 17 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Valtelix;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 18 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.BaseData.Reports;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 19 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.Programming.ProductionProcessing;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 20 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Insurance;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 21 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.Programming.Insurance;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 22 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Timing;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 23 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.GoodStorage;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 24 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.BaseData.Reports.ReportFunctions;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 25 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Timing.DailyStatus;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 26 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Valtelix.Reports;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 27 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Sales.Customers;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 28 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.BaseData.ReportProcedures;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 29 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.SMS_Alerts;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 30 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.OtherServices;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 31 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Accounting;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line 32 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using Utils.Programing.Treasury.Reports;
#line default
#line hidden
    #nullable disable
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c6347", @"/Views/Treasury/CashingCheque.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    #nullable restore
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Treasury/CashingCheque.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed partial class Views_Treasury_CashingCheque : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634732890", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 797 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
                                                                                              WriteLiteral(translate.GetValue("سریال سند"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 80;
#nullable restore
#line 797 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
__tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

#line default
#line hidden
#nullable disable
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634735177", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 798 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
                                                                                              WriteLiteral(translate.GetValue("شماره سند"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 120;
#nullable restore
#line 798 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
__tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

#line default
#line hidden
#nullable disable
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634737465", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_4.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 799 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
                                                                                    WriteLiteral(translate.GetValue("تاریخ"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 300;
#nullable restore
#line 799 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
__tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

#line default
#line hidden
#nullable disable
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634739749", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_5.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_5);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 800 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
                                                                                     WriteLiteral(translate.GetValue("نوع سند"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 120;
#nullable restore
#line 800 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
__tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

#line default
#line hidden
#nullable disable
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634742036", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_6.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_6);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 801 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
                                                                                     WriteLiteral(translate.GetValue("خالص سند"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 120;
#nullable restore
#line 801 "/Zennenor/ZENNENORTest/ClosingMaster/RENNOTIA.Valtelix.UI/Views/Treasury/CashingCheque.cshtml"
__tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
__Utils_GridViewColumn.Mask = ColumnMask.Amount;
__tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

#line default
#line hidden
#nullable disable
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                        ");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
