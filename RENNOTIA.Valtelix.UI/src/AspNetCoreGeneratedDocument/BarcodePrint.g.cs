#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Builder;
    using global::Microsoft.AspNetCore.Hosting;
    using global::Microsoft.AspNetCore.Http;
    using global::Microsoft.AspNetCore.Http.Features;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Routing;

    #nullable restore
    internal sealed partial class Views_Sale_BarcodePrint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        private async global::System.Threading.Tasks.Task RenderBarcodeGridColumnsAsync()
        {
            await RenderGridColumnAsync(__tagHelperAttribute_10, 80, "شناسه", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074888594");
            await RenderGridColumnAsync(__tagHelperAttribute_11, 150, "نام", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074890863");
            await RenderGridColumnAsync(__tagHelperAttribute_27, 100, "کد فنی", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074893131");
            await RenderGridColumnAsync(__tagHelperAttribute_28, 150, "بارکد", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074895403");
            await RenderGridColumnAsync(__tagHelperAttribute_29, 150, "سریال/پارت", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074897673");
            await RenderGridColumnAsync(__tagHelperAttribute_30, 150, "تعداد", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074899949");
            await RenderGridColumnAsync(__tagHelperAttribute_31, 150, "قیمت", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748102219");
            await RenderGridColumnAsync(__tagHelperAttribute_32, 150, "تخفیف", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748104489");
            await RenderGridColumnAsync(__tagHelperAttribute_33, 150, "قیمت پس از تخفیف", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748106761");
            await RenderGridColumnAsync(__tagHelperAttribute_34, 150, "نوع ارز", "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748109044");
            WriteLiteral("\r\n                    ");
        }

        private async global::System.Threading.Tasks.Task RenderGridColumnAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute nameAttribute, int width, string captionKey, string uniqueId)
        {
            WriteLiteral("\r\n                        ");
            #pragma warning disable 1998
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, uniqueId, async () => {
            });
            #pragma warning restore 1998
            __Utils_GridViewColumn = CreateTagHelper<Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)nameAttribute.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(nameAttribute);
            __Utils_GridViewColumn.Width = width;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue(captionKey));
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
        }
    }
}
#pragma warning restore 1591
