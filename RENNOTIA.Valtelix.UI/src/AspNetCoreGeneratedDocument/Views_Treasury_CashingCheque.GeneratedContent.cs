#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Routing;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
using RENNOTIA.Shared.Kernel;
    using global::Microsoft.AspNetCore.Razor.TagHelpers;

    internal sealed partial class Views_Treasury_CashingCheque : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        private async global::System.Threading.Tasks.Task __GeneratedContent_1()
        {
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634756989", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("سریال سند"));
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634759276", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("شماره سند"));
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634761564", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_4.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("تاریخ"));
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634763848", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_5.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_5);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("نوع سند"));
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634766135", async() => {
            }
            );
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_6.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_6);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("خالص سند"));
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = 120;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Mask = Utils.ColumnMask.Currency;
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
