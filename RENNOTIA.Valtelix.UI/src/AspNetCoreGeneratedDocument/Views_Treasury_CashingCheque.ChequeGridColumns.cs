#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::System.Net.Http;
    using global::Microsoft.AspNetCore.Mvc.RazorPages;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Razor.TagHelpers;
    using global::Microsoft.AspNetCore;
    using global::Microsoft.AspNetCore.Hosting;
    using global::Microsoft.AspNetCore.Localization;
    using global::Microsoft.AspNetCore.Mvc.Localization;
    using global::Microsoft.Extensions.Configuration;
    using global::Microsoft.Extensions.FileProviders;
    using global::System.Data;
    using global::System.Runtime.InteropServices;
    using global::Utils;

    #line default
    #line hidden
#nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Treasury/CashingCheque.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable disable
    #nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6", @"/Views/Treasury/CashingCheque.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    #nullable restore
    internal sealed partial class Views_Treasury_CashingCheque : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        private async global::System.Threading.Tasks.Task RenderChequeGridColumnsAsync()
        {
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b632890", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
#nullable restore
            WriteLiteral(translate.GetValue("سریال سند"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 80;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b635177", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            BeginWriteTagHelperAttribute();
#nullable restore
            WriteLiteral(translate.GetValue("شماره سند"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 120;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b637465", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_4.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            BeginWriteTagHelperAttribute();
#nullable restore
            WriteLiteral(translate.GetValue("تاریخ"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 300;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b639749", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_5.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_5);
            BeginWriteTagHelperAttribute();
#nullable restore
            WriteLiteral(translate.GetValue("نوع سند"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 120;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b642036", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_6.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_6);
            BeginWriteTagHelperAttribute();
#nullable restore
            WriteLiteral(translate.GetValue("خالص سند"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 120;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Mask = (global::Utils.ColumnMask)(2);
            __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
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
