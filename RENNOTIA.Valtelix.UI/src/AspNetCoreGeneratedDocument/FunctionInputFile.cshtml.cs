/*
 * Renders a fixed page for reading values from a CSV file, with no model and no request data.
 * ExecuteAsync sets the title, registers an empty "styles" section and writes a notice and a
 * column label. It then writes a bottom bar with an accept button and a cancel label, whose
 * captions come from translate.GetValue at render time, and finally registers a "scripts" section
 * that holds only line breaks.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
    #line (1,2)-(2,48) 1 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line (3,2)-(3,35) 2 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/_ViewImports.cshtml"
using RENNOTIA.Shared.Kernel;

#line default
#line hidden
    #nullable disable

    // Checksums of the view and its imports file let runtime recompilation spot edits; the
    // Identifier is the path by which the page is looked up.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"c4661009fe2e69a1bc09f4e0cda414e14cb326896c9ed03bede40e55e7ae686d", @"/Views/Salary/FunctionInputFile.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Salary/FunctionInputFile.cshtml")]
    #nullable restore
    internal sealed class Views_Salary_FunctionInputFile : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #nullable restore
        /// <summary>
        /// These are filled in by the view activator before ExecuteAsync runs; until then they are
        /// null despite the null! initializers.
        /// </summary>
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
        #pragma warning disable 1998
        /// <summary>
        /// There is no await inside, hence warning 1998 is disabled; the body writes synchronously
        /// into the page output, in order.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (2,4)-(2,34) 1 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/Salary/FunctionInputFile.cshtml"
  
    // Stored in ViewData so the layout, which renders after this method returns, can read the
    // title.
    ViewData["Title"] = "FunctionInputFile";

#line default
#line hidden
#nullable disable
            // Stores the styles callback for a layout's RenderSection; the name must be unique in
            // the page or DefineSection throws.
            DefineSection("styles", async() => {
                WriteLiteral(@"
<style>

</style>
");
            }
            );
            // The literal ends inside the accept button tag so the translated value attribute can
            // be appended next.
            WriteLiteral(@"
<div style=""padding:20px 30px;"">
    <div class=""form-card"" style=""padding:26px 20px!important;margin:0!important;"">
            <div style=""background-color: #E3F2FD; line-height: 32px; padding: 6px 24px; margin: 28px 0;text-align: center;"">
                <div>دریافت اطلاعات از فایل CSV که شامل دو ستون کد و مقدار میباشد.</div>
            </div>
            <div style=""margin-bottom: 8px;"">
                <div class=""col-sm-6 has-float-label"">
                    <span>ستون کد</span>
                </div>
            </div>
    </div>
</div>
<div class=""navbar-fixed-bottom header"">
    <input type=""button"" class=""button-accept""");
            // The offsets point into the .cshtml view; the count 1 means one attribute value is
            // written before EndWriteAttribute closes it.
            BeginWriteAttribute("value", " value=\"", 751, "\"", 796, 1);
#nullable restore
#line (40,61)-(40,92) 1 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/Salary/FunctionInputFile.cshtml"
// Because isLiteral is false, the caption is HTML-encoded inside the attribute.
WriteAttributeValue("", 759, translate.GetValue("دریافت از فایل"), 759, 37, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The cancel label calls closeTopModal, which must exist in the hosting page's script
            // for the click to work.
            WriteLiteral(" />\r\n    <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
#nullable restore
#line (41,63)-(41,86) 1 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/Salary/FunctionInputFile.cshtml"
                                                       // Write HTML-encodes the caption before it becomes
                                                       // the label's text.
                                                       Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n</div>\r\n");
            // Sections are stored rather than written here, so this placement after the body has
            // no effect on output order; the content is two line breaks.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n\r\n");
            }
            );
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
