#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using X.PagedList.Mvc.Core;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using WebOptimizer;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using MediatR;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using System.Security.Claims;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using System.Text.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using Utils;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using Utils.Sanitizer;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.SaleContext.TGt_SaleOut;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.ServicesContext.TGs_Laptop;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Features.SaleFeature.TGt_SaleOut;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Common.Wrapper;

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Contracts.IFeatures.IBaseDefinitionFeature;

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Contracts.IFeatures.IUserRestricionFeature;

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Features.BaseDefinitionFeature.TGb_ProductNature;

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Features.ServiceFeature.TGs_Laptop;

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.SaleContext.TGt_SaleProduct;

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.ProductContext.TGk_Product;

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.SaleContext.TGt_SaleOutReceive;

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.SaleContext.TGt_SaleReturnRequested;

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.SaleContext.TGt_SaleReceiveMoney;

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.ProductContext.TGk_ProductStore;

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.ProductContext.TGk_DocumentNumberRifineries;

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Commons;

#line default
#line hidden
#nullable disable
#nullable restore
#line 27 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Commons.ReportFilter;

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Common.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models.LookUps;

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Contracts.IFeatures.ITGs_LaptopServicesFeature;

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Features.ServiceFeature.TGs_ServiceGroups;

#line default
#line hidden
#nullable disable
#nullable restore
#line 32 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.ServicesContext.TGs_ServiceGroups;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c61", @"/Views/Sale/PartOutSelection.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Sale/PartOutSelection.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Sale_PartOutSelection : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "SerialNumber", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "Count", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "RemainCount", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", "grid", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        private global::Utils.GridView __Utils_GridView;
        private global::Utils.GridViewColumns __Utils_GridViewColumns;
        private global::Utils.GridViewColumn __Utils_GridViewColumn;
        private global::Utils.GridViewEditTemplate __Utils_GridViewEditTemplate;
        private global::Utils.GridViewTemplate __Utils_GridViewTemplate;
        private global::Utils.GridViewButtons __Utils_GridViewButtons;
        private global::Utils.GridViewButton __Utils_GridViewButton;
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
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
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        #line hidden
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 5 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\Sale\PartOutSelection.cshtml"
  
    ViewData["Title"] = "PartOutSelection";
    TGn_LoginInfo LoginInfo = null;
    var userToken = ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
    if (userToken.IsNotEmpty() && userToken.StartsWith("{"))
    {
        LoginInfo = JsonSerializer.Deserialize<TGn_LoginInfo>(userToken);
    }

#line default
#line hidden
#nullable disable

            DefineSection("styles", async() => {
                WriteLiteral("\r\n<style type=\"text/css\">\r\n    .box-checkbox {\r\n        margin-top: 10px;\r\n        border: 1px solid #ccc;\r\n        height: calc(100vh - 222px);\r\n        overflow: auto;\r\n    }\r\n\r\n    .serialNumber {\r\n        margin: 12px 0;\r\n    }\r\n\r\n        .serialNumber img {\r\n            width: 20px;\r\n            cursor: pointer;\r\n        }\r\n\r\n    .img-opr {\r\n        width: 30px;\r\n        cursor: pointer;\r\n        margin: 6px auto;\r\n    }\r\n</style>\r\n");
#nullable restore
#line 45 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\Sale\PartOutSelection.cshtml"
     if (((LoginInfoModel)LoginInfo).IsLeftToRight)
    {

#line default
#line hidden
#nullable disable
                WriteLiteral("<style>\r\n    .img-opr {\r\n        transform: rotate(180deg);\r\n    }\r\n</style>\r\n");
#nullable restore
#line 51 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\Sale\PartOutSelection.cshtml"
    }

#line default
#line hidden
#nullable disable
            }
            );
            WriteLiteral("\r\n<div class=\"col-sm-12\" style=\"padding:20px;\">\r\n    <div class=\"col-sm-12 form-card no-margin\" style=\"padding: 30px 10px 18px; height: calc(100vh - 80px);\">\r\n        <div class=\"col-sm-12\" style=\"height : calc(100vh - 132px);position:relative\">\r\n            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c618640", async() => {
                WriteLiteral("\r\n                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c618942", async() => {
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c619255", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_0.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                    __Utils_GridViewColumn.Width = 200;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("پارت"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6111521", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_1.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
                    __Utils_GridViewColumn.Width = 80;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("تعداد خروج"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6113793", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_2.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
                    __Utils_GridViewColumn.Width = 80;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("تعداد مانده"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                }
                );
                __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("editTemplate", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6116733", async() => {
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("template", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6117052", async() => {
                        WriteLiteral("\r\n                        <select id=\"cboSerial\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\">\r\n                        </select>\r\n                    ");
                    }
                    );
                    __Utils_GridViewTemplate = CreateTagHelper<global::Utils.GridViewTemplate>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewTemplate);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("template", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6118263", async() => {
                        WriteLiteral("\r\n                        <input type=\"text\" class=\"text-control\" data-mask=\"number\">\r\n                    ");
                    }
                    );
                    __Utils_GridViewTemplate = CreateTagHelper<global::Utils.GridViewTemplate>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewTemplate);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("template", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6119404", async() => {
                        WriteLiteral("\r\n                        <input type=\"text\" class=\"text-control\" data-mask=\"number\">\r\n                    ");
                    }
                    );
                    __Utils_GridViewTemplate = CreateTagHelper<global::Utils.GridViewTemplate>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewTemplate);
                    __Utils_GridViewTemplate.Disabled = true;
                    __tagHelperExecutionContext.AddTagHelperAttribute("disabled", __Utils_GridViewTemplate.Disabled, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                }
                );
                __Utils_GridViewEditTemplate = CreateTagHelper<global::Utils.GridViewEditTemplate>();
                __tagHelperExecutionContext.Add(__Utils_GridViewEditTemplate);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("buttons", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6121680", async() => {
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6121994", async() => {
                        WriteLiteral("\r\n                        <input type=\"button\" id=\"btnManualSerialEntry\" class=\"button-default\" style=\"width: 175px;\" onclick=\"openManualSerialEntryModal();\"");
                        BeginWriteAttribute("value", " value=\"", 2415, "\"", 2465, 1);
                        WriteAttributeValue("", 2423, translate.GetValue("ورود دستی پارت کالا"), 2423, 42, false);
                        EndWriteAttribute();
                        WriteLiteral(" />\r\n                    ");
                    }
                    );
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                }
                );
                __Utils_GridViewButtons = CreateTagHelper<global::Utils.GridViewButtons>();
                __tagHelperExecutionContext.Add(__Utils_GridViewButtons);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n            ");
            }
            );
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
            __Utils_GridView.Id = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            __Utils_GridView.TabIndex = 1;
            __tagHelperExecutionContext.AddTagHelperAttribute("tab-index", __Utils_GridView.TabIndex, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n<div class=\"col-sm-12 navbar-fixed-bottom header\">\r\n    <input type=\"button\" class=\"button-accept\"");
            BeginWriteAttribute("value", " value=\"", 2698, "\"", 2732, 1);
#nullable restore
#line 109 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\Sale\PartOutSelection.cshtml"
WriteAttributeValue("", 2706, translate.GetValue("ثبت"), 2706, 26, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" onclick=\"save(); return false;\" />\r\n    <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
#nullable restore
#line 110 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\Sale\PartOutSelection.cshtml"
                                                       Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n</div>\r\n\r\n");
#nullable restore
#line 113 "D:\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\Sale\PartOutSelection.cshtml"
 DefineSection("scripts", async() => {

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f9a288a5ebc2f8f22fbeb88745ab1cd000afa7de03e3b0a023714cb1d4a29c6126566", async() => {
                    WriteLiteral("\r\n    var serialList = [];\r\n    var productId = getQuery(\"id\");\r\n    var storeCode = getQuery(\"store\");\r\n    var direct = getQuery(\"direct\");\r\n    var returnSaleMode = getQuery(\"returnSaleMode\") === \"true\";\r\n    var serialList = [];\r\n    var currentSerial = getQuery(\"current\").split(\",\");\r\n    var gridBuilder;\r\n    $(document).ready(function () {\r\n        gridBuilder = $(\".grid\").gridBuilder();\r\n        gridBuilder.onGetComboData(getGridComboData);\r\n        initial();\r\n    });\r\n    async function initial(){\r\n        await getSerialList();\r\n        if (!returnSaleMode) {\r\n            $(\"#btnManualSerialEntry\").hide();\r\n        }\r\n        gridBuilder.addNewRow();\r\n    }\r\n    function getGridComboData($combo, search) {\r\n        var comboId = $combo.attr(\"id\");\r\n        var comboBuilder = $(\"#\" + comboId).comboBuilder();\r\n        var list = JSON.parse(JSON.stringify(serialList));\r\n        if (search)\r\n            list = list.filter(x=>x.Name.toLowerCase().includes(search.toLowerCase()))\r\n        comboBuilder.loadData(list);\r\n ");
                    WriteLiteral("   }\r\n    async function getSerialList() {\r\n        const url = \"SaleApi/GetProductInventoryById\";\r\n        const body = { productId: productId, stateSerial: 2, storeCode: storeCode };\r\n        const header = await getHeader(url,JSON.stringify(body));\r\n        await ajax({\r\n            headers : header,\r\n            url: url,\r\n            data: body,\r\n            success: function (result) {\r\n                serialList = result.filter(function (item) { return (!returnSaleMode && item.Count > 0 || returnSaleMode) && !currentSerial.includes(item.SerialNumber) ; });\r\n                serialList.forEach(function(item){\r\n                    item.Code = item.SerialNumber;\r\n                    item.Name = item.SerialNumber;\r\n                    item.RemainCount = item.Count;\r\n                });\r\n            }\r\n        });\r\n    }\r\n    function save(serialInList,priceInfo) {\r\n        var data = gridBuilder.getDataArray()[\"data\"];\r\n        if (data.length == 0){\r\n            showMsgModal(0, itemNotSelect);\r\n           ");
                    WriteLiteral(" return;\r\n        }\r\n        if (serialInList)\r\n            data = data.concat(serialInList);\r\n        var sum = data.reduce((a, b) => a + (+b.Count), 0);\r\n        var remainAmount = +getQuery(\"remain\");\r\n        var msg = \"\";\r\n        if (remainAmount > -1 && sum > remainAmount){\r\n            showMsgModal(0, window.top.maxSerial);\r\n            return;\r\n        }\r\n        data.forEach(function(item){\r\n            var serialItem = serialList.find(x=>x.SerialNumber === item.SerialNumber);\r\n            if (serialItem.Count < item.Count)\r\n                msg += window.top.invalidCountForPart;\r\n        });\r\n        if (msg){\r\n            showMsgModal(0, msg);\r\n            return;\r\n        }\r\n        refreshParent(`insertSerialParent(${JSON.stringify(data)})`);\r\n    }\r\n    function openManualSerialEntryModal() {\r\n        var serial = getQuery(\"serials\");\r\n        var price = getQuery(\"fi\");\r\n        var productName = getQuery(\"nameKala\");\r\n        var unitName = getQuery(\"nameUnit\");\r\n        var discount = getQuery(\"takhfi");
                    WriteLiteral("f\");\r\n        var url = \"Sale/EntrySerial?pid=\" + productId + \"&state=2&st=\" + storeCode + \"&serials=\" + (!serial ? \"\" : serial) + \"&stateInOut=1&fi=\" + price + \"&n=\" + productName + \"&nu=\" + unitName + \"&ds=\" + (!discount ? \"\" : discount);\r\n        openInModal(\"\", url, window.top.enterProductSerial, \"850\", \"550\", true);\r\n    }\r\n    function insertSerialParent(serialList,priceInfo) {\r\n        closeTopModal();\r\n        save(serialList,priceInfo);\r\n    }\r\n\r\n");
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
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; } = null!;
        #nullable disable
    }
}
#pragma warning restore 1591
