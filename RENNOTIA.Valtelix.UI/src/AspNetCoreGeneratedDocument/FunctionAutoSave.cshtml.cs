/*
 * Renders a fixed salary-function form with no model. ExecuteAsync first puts the page title in
 * ViewData and registers an empty "styles" section. It then writes the form: read-only labels,
 * sample values and three text inputs. Next comes a bottom bar whose two button captions and
 * cancel text come from the injected translate service at render time, and last an empty "scripts"
 * section. The injected properties are set before ExecuteAsync runs, and the Write calls must keep
 * their order because each appends to the same output.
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

    // The SHA-256 checksums of the view and its imports file let runtime recompilation notice when
    // either source changes; the Identifier metadata is the application-relative path by which
    // this page is found.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"16076ce0aad5942cd9d383650dd4a682dc6b9e6694f5fa26727899ff3a828b67", @"/Views/Salary/FunctionAutoSave.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Salary/FunctionAutoSave.cshtml")]
    #nullable restore
    internal sealed class Views_Salary_FunctionAutoSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #nullable restore
        /// <summary>
        /// Each RazorInject property is assigned by the view activator before ExecuteAsync is
        /// called; the null! initializer only quiets nullable warnings, so reading one before
        /// activation yields null.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = null!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// translate provides the two button captions and the cancel text, calling GetValue once
        /// per caption on every render.
        /// </summary>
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
        /// No await appears here, hence warning 1998 is disabled; the method runs synchronously and
        /// writes everything into the page output in source order.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (2,4)-(2,34) 1 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/Salary/FunctionAutoSave.cshtml"
  
    // ViewData is shared with the layout for this request, and the layout renders after
    // ExecuteAsync returns, so this title is already in place when it is read there.
    ViewData["Title"] = "FunctionAutoSave";

#line default
#line hidden
#nullable disable
            // DefineSection only stores the callback, which runs when a layout calls
            // RenderSection("styles"); defining the same name twice throws, and a defined section
            // that no layout renders fails the render unless it is ignored.
            DefineSection("styles", async() => {
                WriteLiteral(@"
<style>

</style>
");
            }
            );
            // Writes the form body as one literal block. Its labels and sample numbers are fixed
            // text, and it stops inside the first button tag so the calls below can add its value
            // attribute.
            WriteLiteral(@"
<div style=""padding:20px 30px;"">
    <div class=""form-card"" style=""padding:26px 20px!important;margin:0!important;"">
        <div class=""row no-margin"" style=""background-color: #E3F2FD;margin: 22px 0 !important;height: 80px;padding: 32px 10px 10px;"">
            <div class=""col-sm-3 has-float-label"">
                <label class=""label-value-readonly text-ellipsis"">نام کارگاه اینجا باشد</label>
                <span>کارگاه</span>
            </div>
            <div class=""col-sm-3 has-float-label"">
                <label class=""label-value-readonly text-ellipsis"">محل خدمت اینجا باشد</label>
                <span>محل خدمت</span>
            </div>
            <div class=""col-sm-4 has-float-label"">
                <label class=""label-value-readonly no-padding-left"" style=""display: unset;"">7891011</label>
                <label class=""label-value-readonly"" style=""display: unset;padding:0 6px !important;"">تا</label>
                <label class=""label-value-readonly no-padding-right-left"" style=""display: unset;"">123456</label>
                <span>کد کارمند</span>
            </div>
            <div class=""col-sm-2 has-float-label"">
                <label class=""label-value-readonly text-ellipsis"">فروردین 98</label>
                <span>محدوده</span>
            </div>
        </div>
        <div class=""row no-margin"" style=""margin-bottom: 20px !important; border-bottom: 1px dashed #000; padding-bottom: 10px;"">
            <div class=""col-sm-4 has-float-label"">
                <span>عنوان فیلد کارکرد</span>
            </div>
        </div>
        <div class=""row no-margin"" style=""margin-bottom: 8px !important;"">
            <div class=""col-sm-4 has-float-label"">
                <span>نوع محاسبه</span>
            </div>
        </div>
        <div class=""row no-margin"" style=""margin-bottom: 8px !important;"">
            <div class=""col-sm-4 has-float-label"">
                <input type=""text"" class=""text-control"" autocomplete=""off"" />
                <span>دقیقه</span>
            </div>
            <div class=""col-sm-4 has-float-label"">
                <input type=""text"" class=""text-control"" autocomplete=""off"" />
                <span>ساعت</span>
            </div>
            <div class=""col-sm-4 no-padding-left has-float-label"">
                <span>روز</span>
            </div>
        </div>
        <div class=""row no-margin"" style=""margin-bottom: 8px !important;"">
            <div class=""col-sm-4 has-float-label"">
                <input type=""text"" class=""text-control"" autocomplete=""off"" />
                <span>نحوه درج</span>
            </div>
        </div>
    </div>
</div>
<div class=""navbar-fixed-bottom header"">
    <input type=""button"" class=""button-accept""");
            // The numbers are character offsets of the attribute prefix and suffix in the .cshtml
            // view, and the final 1 means exactly one WriteAttributeValue comes before
            // EndWriteAttribute.
            BeginWriteAttribute("value", " value=\"", 2871, "\"", 2912, 1);
#nullable restore
#line (47,61)-(47,88) 1 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/Salary/FunctionAutoSave.cshtml"
// isLiteral is false, so the translated caption is HTML-encoded, and a quote inside a translation
// cannot end the attribute early.
WriteAttributeValue("", 2879, translate.GetValue("ثبت و جدید"), 2879, 33, false);

#line default
#line hidden
#nullable disable
            // Writes the closing quote; without it the attribute would stay open into the
            // following markup.
            EndWriteAttribute();
            // Both inputs are type button, so clicking them does not submit a form.
            WriteLiteral(" />\r\n    <input type=\"button\" class=\"button-default\"");
            // Same attribute sequence as the first button, this time for the second caption.
            BeginWriteAttribute("value", " value=\"", 2965, "\"", 2999, 1);
#nullable restore
#line (48,56)-(48,75) 1 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/Salary/FunctionAutoSave.cshtml"
WriteAttributeValue("", 2973, translate.GetValue("ثبت"), 2973, 26, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The cancel label calls closeTopModal, which must be defined in the page's script;
            // otherwise the click raises a ReferenceError in the browser.
            WriteLiteral(" />\r\n    <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
#nullable restore
#line (49,63)-(49,86) 1 "/Users/developer/Documents/GitHub/RENNOTIA.Valtelix/RENNOTIA.Valtelix.UI/Views/Salary/FunctionAutoSave.cshtml"
                                                       // Write HTML-encodes the translated string, so
                                                       // markup characters in a translation show as text.
                                                       Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n</div>\r\n");
            // Sections are collected here rather than written, so placing this after the body does
            // not change output order; its content is a single line break.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n");
            }
            );
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
