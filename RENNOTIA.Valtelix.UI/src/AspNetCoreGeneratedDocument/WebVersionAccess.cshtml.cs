/*
 * Renders a static, full-viewport page telling the user that their current edition is limited, and
 * lists what an upgraded edition adds. Every visible sentence goes through the injected translate
 * service. ExecuteAsync sets the page title in ViewData and registers a "styles" section with
 * inline CSS. It then writes literal HTML and translated text in the order they appear on screen,
 * and ends by registering an empty "scripts" section. The page has no model and reads no request
 * data. translate is the only injected service it calls.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line (1,2)-(1,30) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Areas\AspNetCoreGeneratedDocument\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line (2,2)-(2,35) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Areas\AspNetCoreGeneratedDocument\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Common.Extensions;

#line default
#line hidden
#nullable disable
    // The SHA-256 hashes tie this class to the content of the WebVersionAccess view and the shared
    // _ViewImports file, so editing either file changes the expected checksum.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"690319aaaa579dca1049b5c82630b689adc46b825f43e67640cf1a773594b4aa", @"/Views/Home/WebVersionAccess.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/WebVersionAccess.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Home_WebVersionAccess : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output is appended in call order, so reordering the WriteLiteral and Write calls
        /// reorders the HTML. Sections passed to DefineSection are not written here. A layout
        /// renders them where it calls RenderSection. Defining the same section name twice in one
        /// page throws.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (1,3)-(1,27) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
// ViewData is shared with the layout, so the title set here is available to it even though the
// layout renders later.
ViewData["Title"] = "WebVersionAccess";

#line default
#line hidden
#nullable disable

            // The CSS lands wherever the layout renders "styles". The li and a:hover/a:focus
            // selectors have no class, so they apply to every list item and link on the final
            // page, layout included. The .circle rule draws the 8px dots that stand in for the
            // bullets removed by list-style: none.
            DefineSection("styles", async() => {
                WriteLiteral(@"
<style>
    .font-weight {
        font-weight: 700;
        font-size: 14px;
    }

    li {
        list-style: none;
    }

    a:hover, a:focus {
        text-decoration: unset;
    }

    .div-main {
        padding-right: 86px;
    }

    .circle {
        width: 8px;
        height: 8px;
        background-color: #000;
        border-radius: 100%;
        display: inline-block;
        margin-left: 10px;
    }
</style>
");
            }
            );
            // WriteLiteral emits its text without encoding. The outer div fills the viewport
            // height, and the row splits into a 7-column text area and a 5-column image area.
            WriteLiteral("\r\n<div class=\"col-sm-12 no-padding\" style=\"height: calc(100vh); background-color: #fff;\">\r\n    <div class=\"row no-margin\">\r\n        <div class=\"col-sm-7 no-padding center-vertical\" style=\"height: 100%;\">\r\n            <div class=\"col-sm-12 no-padding-left div-main\">\r\n                <div class=\"font-weight\">");
#nullable restore
#line (48,43)-(48,71) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                                  // Write(string) HTML-encodes the translated result, so any
                                  // markup inside a translation appears as visible text instead of
                                  // being parsed.
                                  Write(translate.GetValue("کاربر گرامی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                <div class=\"font-weight\" style=\"margin: 20px 0 6px;\">");
#nullable restore
#line (49,72)-(49,176) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                                                                // Each translated sentence is used as its own lookup
                                                                // key. The literal that follows starts with ".", so
                                                                // a translation that already ends in a period will
                                                                // show two.
                                                                Write(translate.GetValue("شما در حال استفاده از نسخه صدور فاکتور فروشگاهی آنلاین پایه می‌باشید که تنها بر بستر اندروید قابل استفاده می‌باشد"));

#line default
#line hidden
#nullable disable
            // Here too the period comes from the literal, not from the translation returned for
            // the key on the next line.
            WriteLiteral(".</div>\r\n                <div class=\"font-weight\">");
#nullable restore
#line (50,43)-(50,142) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                                  Write(translate.GetValue("درصورت تمایل به استفاده از نسخه تحت وب و قابلیت‌های بیشتر می‌توانید آن را به نسخه آنلاین حرفه‌ای ارتقا دهید"));

#line default
#line hidden
#nullable disable
            // The 38px top margin separates the feature heading from the upgrade text above it.
            WriteLiteral(".</div>\r\n                <div class=\"font-weight\" style=\"margin-top: 38px;\">");
#nullable restore
#line (51,71)-(51,132) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                                                               // The key contains escaped double quotes. After
                                                               // encoding, Write emits them as &quot;, which the
                                                               // browser shows as quote marks.
                                                               Write(translate.GetValue("برخی از قابلیت‌های \"نسخه آنلاین حرفه‌ای قیاس شاپ\""));

#line default
#line hidden
#nullable disable
            // Each li pairs a .circle div with one translated feature line. The list's line-height
            // of 26px sets the spacing between items.
            WriteLiteral(@"</div>
                <ul style=""margin: 8px 0 20px; padding: 0; line-height: 26px;"">
                    <li>
                        <div class=""circle""></div>
                        ");
#nullable restore
#line (54,25)-(54,137) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                   // The feature items follow the same literal-then-translate pattern, one
                   // translate.GetValue call per item, in display order.
                   Write(translate.GetValue("نسخه کامل نرم افزار به همراه امکان استفاده از نسخه مرورگر وب نرم افزار در هر زمان و مکان"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </li>
                    <li>
                        <div class=""circle""></div>
                        ");
#nullable restore
#line (57,25)-(57,90) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                   Write(translate.GetValue("نسخه تحت وب حسابداری و انبارداری و سایر ماژول‌ها"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </li>
                    <li>
                        <div class=""circle""></div>
                        ");
#nullable restore
#line (60,25)-(60,107) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                   Write(translate.GetValue("امکان محدود کردن دسترسی کاربران با توجه به تعریف رول‌ها در نسخه وب"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </li>
                    <li>
                        <div class=""circle""></div>
                        ");
#nullable restore
#line (63,25)-(63,68) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                   Write(translate.GetValue("نمایش مانده حساب اشخاص"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </li>
                    <li>
                        <div class=""circle""></div>
                        ");
#nullable restore
#line (66,25)-(66,80) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                   Write(translate.GetValue("نمایش موجودی کالا هنگام صدور فاکتور"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </li>
                    <li>
                        <div class=""circle""></div>
                        ");
#nullable restore
#line (69,25)-(69,89) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                   // This is the last feature item. The literal after it closes the list and opens
                   // the comparison link.
                   Write(translate.GetValue("گزارشات جذاب همچون موجودی کالا، مانده اشخاص و ..."));

#line default
#line hidden
#nullable disable
            // target="_blank" opens the comparison document in a new tab, so the user stays on
            // this page.
            WriteLiteral(@"
                    </li>
                </ul>
                <div>
                    <a href=""https://www.vendor.example/pdf/compareStoreInvoices.pdf"" target=""_blank"" style=""font-weight: 700; color: #01a0bb; border-bottom: 2px solid #01a0bb; padding-bottom: 3px;"">");
#nullable restore
#line (73,204)-(73,248) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                                                                                                                    Write(translate.GetValue("دریافت جدول کامل مقایسه محصول"));

#line default
#line hidden
#nullable disable
            // The 38px/16px margins separate the upgrade prompt from the comparison link above and
            // the buy button below.
            WriteLiteral("</a>\r\n                </div>\r\n                <div class=\"font-weight\" style=\"margin: 38px 0 16px;\">");
#nullable restore
#line (75,73)-(75,128) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
                                                                 Write(translate.GetValue("برای ارتقا محصول از گزینه‌ زیر استفاده کنید"));

#line default
#line hidden
#nullable disable
            // The buy button is an input inside an anchor and belongs to no form. Clicking it
            // navigates only through the enclosing link.
            WriteLiteral(@"</div>
                <div>
                    <a href=""https://www.vendor.example/cloud/51#price-section"">
                        <input type=""button"" class=""button-accept"" style=""background-color:#1158c5;width:180px;height:30px;""");
            // BeginWriteAttribute writes the ' value="' prefix and declares one value to follow.
            // The numbers are positions and lengths in the .cshtml source and do not change the
            // rendered text.
            BeginWriteAttribute("value", " value=\"", 3585, "\"", 3620, 1);
#nullable restore
#line (77,133)-(77,162) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Home\WebVersionAccess.cshtml"
// isLiteral is false, so the translated button caption is HTML-encoded before it is placed inside
// the attribute quotes.
WriteAttributeValue("", 3593, translate.GetValue("خرید"), 3593, 27, false);

#line default
#line hidden
#nullable disable
            // This call writes the closing quote and must follow the matching BeginWriteAttribute
            // before any further output. Otherwise the attribute is left unterminated.
            EndWriteAttribute();
            // The image is served from the site's static /img path, relative to the host root.
            WriteLiteral(" />\r\n                    </a>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-5 center-vertical\" style=\"height: 100%;\">\r\n            <img src=\"/img/webVersionPic.svg\" />\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");
            // The "scripts" section holds only a newline. It is still defined, so a layout that
            // marks "scripts" as required can render this page without throwing.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n");
            }
            );
        }
        #pragma warning restore 1998
        /// <summary>
        /// Only translate is read by this page. The other injected properties remain available to
        /// it but are unused.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; } = null!;
    }
}
#pragma warning restore 1591
