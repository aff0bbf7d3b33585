/*
 * Renders the create/edit form for a sale scale record. The form is written as HTML inputs keyed
 * by data-id, with every visible label resolved at render time through the injected translate
 * service. One option element goes through the MVC option tag helper. A "scripts" section carries
 * inline client logic and passes it through the WebOptimizer script tag helper. In the browser, a
 * "code" query value switches the page from create to edit: the script loads the record from
 * api/v2/sale/scale/get and saves to /update instead of /create. Tag-helper work shares one
 * execution context that the scope manager opens and closes in matched pairs.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCoreGeneratedDocument.Views_Sale_ScaleSave), @"mvc.1.0.view", @"/Views/Sale/ScaleSave.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#nullable restore
#line 1 "Data\UI\Views\_ViewImports.cshtml"
    using System.Security.Claims;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "Data\UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "Data\UI\Views\_ViewImports.cshtml"
    using System.Net.Http;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "Data\UI\Views\_ViewImports.cshtml"
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "Data\UI\Views\_ViewImports.cshtml"
    using RENNOTIA.Valtelix.UI.Authorization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "Data\UI\Views\_ViewImports.cshtml"
    using RENNOTIA.Valtelix.UI.AutoMapper;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "Data\UI\Views\_ViewImports.cshtml"
    using RENNOTIA.Valtelix.UI.Middlewares;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "Data\UI\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Each attribute pairs a SHA-256 hash with a view path, so the runtime can match this page
    /// class against the view file and the imports file it depends on.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"dbcad59da2031509b359fb2faca65b4cda7ce7a925f5df8ebbbc32429fb188d6", @"/Views/Sale/ScaleSave.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Sale/ScaleSave.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Sale_ScaleSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Static and shared by every render of this page; it holds the value="1" attribute given
        /// to the single option element, with double quotes when written out.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("value", "1", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag-helper element currently open; Begin replaces it and End
        /// restores the enclosing one, so its value is only meaningful between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs all tag helpers attached to an execution context; one runner per page instance is
        /// reused for the option and the script element.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily built scope manager below; it stays null until the first
        /// tag-helper element is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Built on first use and bound to StartTagHelperWritingScope and EndTagHelperWritingScope,
        /// so a helper's child content is buffered for the helper instead of going straight to the
        /// response.
        /// </summary>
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
        /// <summary>
        /// Receives a new option tag helper each time the option element renders; it is only read
        /// between the matching Begin and End calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper;
        /// <summary>
        /// Receives a new WebOptimizer script tag helper when the scripts section renders.
        /// </summary>
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The scale number input is marked data-required with a numeric mask and takes tab
            // position 1; the whole form starts hidden until the script calls show.
            WriteLiteral("<div id=\"divMain\" style=\"display:none\">\r\n    <div style=\"padding:30px 20px;\">\r\n        <div class=\"form-card\" style=\"padding:30px 70px!important;margin:0 0 38px!important;\">\r\n            <div class=\"has-float-label\">\r\n                <input type=\"text\" class=\"text-control\" data-required=\"true\" data-id=\"Number\" tabindex=\"1\" data-mask=\"num\" />\r\n                <span>");
#nullable restore
#line (4,22)-(4,44) 235 "Data\UI\Views\Sale\ScaleSave.cshtml"
// Write HTML-encodes whatever translate.GetValue returns for this label key, so translated text
// cannot inject markup.
Write(translate.GetValue("شماره ترازو"));

#line default
#line hidden
#nullable disable
            // The name input is required but has no numeric mask, unlike the number field before
            // it.
            WriteLiteral("</span>\r\n            </div>\r\n            <div class=\"has-float-label\">\r\n                <input type=\"text\" class=\"text-control\" data-required=\"true\" data-id=\"Name\" tabindex=\"2\" />\r\n                <span>");
#nullable restore
#line (7,22)-(7,42) 361 "Data\UI\Views\Sale\ScaleSave.cshtml"
Write(translate.GetValue("نام ترازو"));

#line default
#line hidden
#nullable disable
            // The type select has no tabindex, so keyboard order goes from the name field (2)
            // straight to the IP field (4).
            WriteLiteral("</span>\r\n            </div>\r\n            <div class=\"has-float-label\">\r\n                <select class=\"text-control\" data-id=\"Type\">\r\n                    ");
            // Opens the option element's scope; the lambda that writes the translated caption runs
            // only when the helper or SetOutputContentAsync asks for child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "dbcad59da2031509b359fb2faca65b4cda7ce7a925f5df8ebbbc32429fb188d66823", async() => {
                Write(translate.GetValue("صدر"));
            }
            );
            // A fresh helper is created per element render, so no state carries over between
            // requests.
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            // Copies "1" from the shared static attribute into the helper's Value, so this option
            // submits 1 as the selected type.
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_0.Value;
            // Also records the attribute on the context so value="1" appears in the rendered tag.
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Lets the option helper process the element, for example to compare its Value against
            // a selected value.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper did not replace the content, the child lambda is run here to fill in
            // the translated caption.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the option scope; skipping this would leave later tag helpers nested inside
            // this element's context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </select>\r\n                <span>");
#nullable restore
#line (10,22)-(10,48) 526 "Data\UI\Views\Sale\ScaleSave.cshtml"
Write(translate.GetValue("نوع ترازو"));

#line default
#line hidden
#nullable disable
            // The IP input carries neither data-required nor a mask, so it accepts free text and
            // may be left empty.
            WriteLiteral("</span>\r\n            </div>\r\n            <div class=\"has-float-label\">\r\n                <input type=\"text\" class=\"text-control\" data-id=\"Ip\" tabindex=\"4\" />\r\n                <span>");
#nullable restore
#line (13,22)-(13,43) 660 "Data\UI\Views\Sale\ScaleSave.cshtml"
Write(translate.GetValue("IP ترازو"));

#line default
#line hidden
#nullable disable
            // Two half-width columns: the weight flag and numeric flag inputs, both with a numeric
            // mask and neither required.
            WriteLiteral(@"</span>
            </div>
            <div class=""row no-margin"">
                <div class=""col-6 col-xs-6 no-padding-right"">
                    <div class=""has-float-label"">
                        <input type=""text"" class=""text-control"" data-id=""WeightFlag"" tabindex=""5"" data-mask=""num"" />
                        <span>");
#nullable restore
#line (18,30)-(18,53) 907 "Data\UI\Views\Sale\ScaleSave.cshtml"
Write(translate.GetValue("فلگ وزنی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    </div>\r\n                </div>\r\n                <div class=\"col-6 col-xs-6 no-padding-left\">\r\n                    <div class=\"has-float-label\">\r\n                        <input type=\"text\" class=\"text-control\" data-id=\"NumericFlag\" tabindex=\"6\" data-mask=\"num\" />\r\n                        <span>");
#nullable restore
#line (23,30)-(23,54) 1104 "Data\UI\Views\Sale\ScaleSave.cshtml"
Write(translate.GetValue("فلگ تعدادی"));

#line default
#line hidden
#nullable disable
            // A second half-width row for the barcode format and print format inputs, also numeric
            // and optional.
            WriteLiteral(@"</span>
                    </div>
                </div>
            </div>
            <div class=""row no-margin"">
                <div class=""col-6 col-xs-6 no-padding-right"">
                    <div class=""has-float-label"">
                        <input type=""text"" class=""text-control"" data-id=""BarcodeFormat"" tabindex=""7"" data-mask=""num"" />
                        <span>");
#nullable restore
#line (30,30)-(30,56) 1407 "Data\UI\Views\Sale\ScaleSave.cshtml"
Write(translate.GetValue("فرمت بارکد"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    </div>\r\n                </div>\r\n                <div class=\"col-6 col-xs-6 no-padding-left\">\r\n                    <div class=\"has-float-label\">\r\n                        <input type=\"text\" class=\"text-control\" data-id=\"PrintFormat\" tabindex=\"8\" data-mask=\"num\" />\r\n                        <span>");
#nullable restore
#line (35,30)-(35,52) 1604 "Data\UI\Views\Sale\ScaleSave.cshtml"
Write(translate.GetValue("فرمت چاپ"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"navbar-fixed-bottom header\">\r\n        <input type=\"button\" id=\"btnSubmit\" class=\"button-accept\"");
            // Opens the submit button's value attribute with a single value part; the numbers are
            // offsets of the prefix and suffix in the view source.
            BeginWriteAttribute("value", " value=\"", 2980, "\"", 3014, 1);
#nullable restore
#line (40,22)-(40,48) 2984 "Data\UI\Views\Sale\ScaleSave.cshtml"
// The final false marks the translated caption as non-literal, so it is HTML-encoded inside the
// attribute.
WriteAttributeValue("", 2988, translate.GetValue("ثبت"), 2988, 26, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The button calls save() and returns false to stop any default action; the cancel
            // label only closes the top modal without saving.
            WriteLiteral(" onclick=\"save(); return false;\" tabindex=\"34\" />\r\n        <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
#nullable restore
#line (41,66)-(41,83) 3145 "Data\UI\Views\Sale\ScaleSave.cshtml"
Write(translate.GetValue("لغو"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n");
            // Registers the "scripts" section; its lambda runs only when the layout renders that
            // section, not at this point in the page.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n    ");
                // Opens the script element's scope so its inline body is buffered as child content
                // for the script helper.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "dbcad59da2031509b359fb2faca65b4cda7ce7a925f5df8ebbbc32429fb188d612567", async() => {
                    // On load, the script awaits getScale only when code is set and shows the form
                    // afterward. If the success callback never runs, setJsonValue receives the
                    // empty object. save stops with a message when validation returns text. It
                    // then builds the body, adding Code when editing, and signs the URL and
                    // serialized body through getHeader before sending, so the body must not
                    // change between these steps. For ?code=5 the calls are /get, then /update;
                    // with no code, save calls /create. On success it refreshes the parent grid
                    // and closes the modal.
                    WriteLiteral("\r\n        const code = getQuery(\"code\");\r\n        const api = \"api/v2/sale/scale\";\r\n        $(document).ready(function () {\r\n            initial();\r\n        });\r\n        async function initial() {\r\n            if (code) {\r\n                await getScale();\r\n            }\r\n            $(\"#divMain\").show();\r\n            closeLoading();\r\n        }\r\n        async function getScale() {\r\n            const body = { code: code };\r\n            const url = api + \"/get\";\r\n            const header = await getHeader(url, JSON.stringify(body));\r\n            let data = {};\r\n            await ajax({\r\n                headers: header,\r\n                url: url,\r\n                data: body,\r\n                success: function (result) {\r\n                    data = result.Data;\r\n                }\r\n            });\r\n            setJsonValue(data);;\r\n        }\r\n        async function save() {\r\n            const error = checkValidation('');\r\n            if (error) {\r\n                showMsgModal(0, error);\r\n                return;\r\n            }\r\n            const body = getBody();\r\n            const url = getUrl();\r\n            const header = await getHeader(url, JSON.stringify(body));\r\n            ajax({\r\n                loading: true,\r\n                headers: header,\r\n                url: url,\r\n                data: body,\r\n                success: function (result) {\r\n                    showMsgModal(2, result.Message);\r\n                    refreshParent(\"loadGrid()\");\r\n                    closeTopModal();\r\n                }\r\n            });\r\n        }\r\n        function getBody() {\r\n            const body = getJsonValue(\"\");\r\n            if (code)\r\n                body.Code = code;\r\n            return body;\r\n        }\r\n        const getUrl = () => api + (code ? \"/update\" : \"/create\");\r\n    ");
                }
                );
                // The WebOptimizer helper processes the inline script before it is written; if it
                // leaves the content untouched, the buffered body is used as-is.
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                // Closes the script scope, returning to the context that was active before the
                // element opened.
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n");
            }
            );
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject marks properties that the view activator fills from dependency injection
        /// before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = default!;
        /// <summary>
        /// Supplies every visible label and the button caption on this page through GetValue.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; } = default!;
    }
}
