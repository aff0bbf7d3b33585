/*
 * Renders translated column captions and a columns grid element for the sale barcode print page.
 * Each caption method writes translate.GetValue's result for a fixed key. RenderColumnsAsync opens
 * a tag-helper scope whose body comes from RenderColumnsContentAsync, attaches a GridViewColumns
 * helper, runs it and writes the output.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Threading.Tasks;

    internal sealed partial class Views_Sale_BarcodePrint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        private async System.Threading.Tasks.Task WriteProductBarcodeCaptionAsync()
        {
            // Write, unlike WriteLiteral, HTML-encodes the translated text.
            Write(translate.GetValue("بارکد کالا"));
        }

        private async System.Threading.Tasks.Task WriteSerialCaptionAsync()
        {
            Write(translate.GetValue("سریال/پارت کالا"));
        }

        private async System.Threading.Tasks.Task WriteProductIdCaptionAsync()
        {
            Write(translate.GetValue("شناسه کالا"));
        }

        private async System.Threading.Tasks.Task RenderColumnsAsync()
        {
            WriteLiteral("\r\n                            ");
            // Begin pushes a new execution context; the End call below pops it, so every Begin
            // needs its matching End.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074861052", RenderColumnsContentAsync);
            __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper replaced the content, SetOutputContentAsync runs the body delegate to
            // fill it.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                        ");
        }
    }
}
#pragma warning restore 1591
