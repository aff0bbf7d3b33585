#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Dynamic;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
#nullable restore
#line 1 "D:\sm\RenlaTec\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\sm\RenlaTec\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Common.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\sm\RenlaTec\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\sm\RenlaTec\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\sm\RenlaTec\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Extensions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "D:\sm\RenlaTec\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "D:\sm\RenlaTec\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "D:\sm\RenlaTec\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using Utils;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f", @"/Views/Accounting/InvoiceSave.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Accounting/InvoiceSave.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed partial class Views_Accounting_InvoiceSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<InvoiceSaveViewModel>
    #nullable disable
    {
        private async Task RenderVoucherItemColumnsAsync(LoginInfoModel loginInfo)
        {
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f36231", __tagHelperAttribute_5, "ردیف", 60);
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f38511", __tagHelperAttribute_6, "معین", 80);
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f40794", __tagHelperAttribute_7, "تفصیل", 80, ColumnMask.Code);
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f43547", __tagHelperAttribute_8, "مرکز هزینه", 80, ColumnMask.Code);
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f46306", __tagHelperAttribute_9, "پروژه", 80, ColumnMask.Code);
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f49059", __tagHelperAttribute_10, "شرح", 350);
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f51341", __tagHelperAttribute_11, "بدهکار", 100, ColumnMask.Money);
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f54096", __tagHelperAttribute_12, "بستانکار", 100, ColumnMask.Money);
            WriteLiteral("\r\n");
            if (loginInfo.HasCurrencySystem)
            {
                WriteLiteral("                                ");
                await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f57130", __tagHelperAttribute_13, "نوع ارز", 80);
                WriteLiteral("\r\n                                ");
                await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f59422", __tagHelperAttribute_14, "نرخ ارز", 80, ColumnMask.Money);
                WriteLiteral("\r\n                                ");
                await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f62183", __tagHelperAttribute_15, "بدهکار ارز", 100);
                WriteLiteral("\r\n                                ");
                await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f64479", __tagHelperAttribute_16, "بستانکار ارز", 100);
                WriteLiteral("\r\n");
            }
            WriteLiteral("                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f67010", __tagHelperAttribute_17, "کد پیگیری", 90);
            WriteLiteral("\r\n                            ");
            await RenderGridColumnAsync("dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f69299", __tagHelperAttribute_18, "تاریخ پیگیری", 90);
            WriteLiteral("\r\n                        ");
        }

        private async Task RenderGridColumnAsync(string uniqueId, TagHelperAttribute nameAttribute, string captionKey, int width, ColumnMask? mask = null)
        {
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", TagMode.StartTagAndEndTag, uniqueId, async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)nameAttribute.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(nameAttribute);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue(captionKey));
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = width;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, HtmlAttributeValueStyle.DoubleQuotes);
            if (mask.HasValue)
            {
                __Utils_GridViewColumn.Mask = mask.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, HtmlAttributeValueStyle.DoubleQuotes);
            }
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
    }
}
#pragma warning restore 1591
