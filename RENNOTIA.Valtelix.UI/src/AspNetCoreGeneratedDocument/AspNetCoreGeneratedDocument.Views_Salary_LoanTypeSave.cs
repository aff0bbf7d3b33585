/*
 * Renders a small form bound to a CodeNameModel, with a Code input, a required Name input, an
 * accept button and a cancel label, plus a script section that submits the form. The save script
 * validates the inputs and serializes them to JSON. It posts that body to either the loan type
 * update route or the create route, depending on whether the page URL has a "code" query value. On
 * success it shows the result message, reloads the parent grid and closes the top modal. The same
 * "code" query value also decides whether the Code input is rendered disabled, so edit mode locks
 * the code.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Salary/LoanTypeSave.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"373be1a89cbb39a1e4546942d6af04eaa0769192066db569b3f6eede2ead68af", @"/Views/Salary/LoanTypeSave.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Salary_LoanTypeSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.Application.Models.CodeNameModel>
    {
        #line hidden
        #pragma warning disable 0649
        /// <summary>
        /// Holds the active tag helper context between Begin and End on the scope manager; each tag
        /// helper block reads and replaces it, so calls must stay paired.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0649
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Lazily creates the scope manager on first use, wiring it to the page's writing-scope
        /// methods so tag helper bodies can be buffered instead of written straight to the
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
        /// Reassigned for each script block rendered through the scripts section.
        /// </summary>
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 6 "/Views/Salary/LoanTypeSave.cshtml"
  
    // The title is stored in ViewData so a layout can read it; nothing in this page reads it back.
    ViewData["Title"] = "LoanTypeSave";

#line default
#line hidden
#nullable disable
            // The styles section only holds an empty style element, so any layout that renders
            // this section gets no rules from this page.
            DefineSection("styles", async() => {
                WriteLiteral("\r\n<style>\r\n\r\n</style>\r\n");
            }
            );
            WriteLiteral("<div style=\"padding:20px 30px;\">\r\n    <div class=\"row no-margin form-card\" style=\"padding:26px 20px!important;margin:0!important;\">\r\n        <div class=\"col-xs-6 col-sm-6 has-float-label\" style=\"margin-bottom: 20px;\">\r\n            <input type=\"text\" class=\"text-control\" data-id=\"Code\" data-mask=\"num\"");
            BeginWriteAttribute("value", " value=\"", 414, "\"", 434, 1);
#nullable restore
#line 17 "/Views/Salary/LoanTypeSave.cshtml"
// The null-conditional access means a null model renders an empty value instead of throwing, which
// is the create case where no record has been loaded.
WriteAttributeValue("", 422, Model?.Code, 422, 12, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" ");
#nullable restore
#line 17 "/Views/Salary/LoanTypeSave.cshtml"
                                                                      // Emits the bare word "disabled" inside the input
                                                                      // tag when the "code" query check returns true, and
                                                                      // an empty string otherwise. With a query of ?code=5
                                                                      // the Code box is locked, matching the script's
                                                                      // choice of the update route for the same query.
                                                                      Write(Utils.TextExtensions.IsNotEmpty((object)Utils.ContextManager.GetQuery("code")) ? "disabled" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(" />\r\n            <span>کد</span>\r\n        </div>\r\n        <div class=\"col-sm-12 has-float-label\" style=\"margin-bottom: 20px;\">\r\n            <input type=\"text\" class=\"text-control\" data-id=\"Name\"");
            BeginWriteAttribute("value", " value=\"", 695, "\"", 715, 1);
#nullable restore
#line 20 "/Views/Salary/LoanTypeSave.cshtml"
// As with Code, a null model leaves the Name box empty.
WriteAttributeValue("", 703, Model?.Name, 703, 12, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-required=\"true\" />\r\n            <span>نام</span>\r\n        </div>\r\n    </div>\r\n</div>\r\n<div class=\"navbar-fixed-bottom header\">\r\n    <input type=\"button\" class=\"button-accept\"");
            BeginWriteAttribute("value", " value=\"", 896, "\"", 930, 1);
#nullable restore
#line 26 "/Views/Salary/LoanTypeSave.cshtml"
// The button caption is looked up through the injected translate service instead of being written
// as fixed text.
WriteAttributeValue("", 904, translate.GetValue("ثبت"), 904, 26, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The inline handler returns false after save() so the click does not trigger the
            // button's default action.
            WriteLiteral(" onclick=\"save(); return false;\" />\r\n    <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
#nullable restore
#line 27 "/Views/Salary/LoanTypeSave.cshtml"
                                                      // The cancel caption goes through the same translate
                                                      // lookup and is HTML-encoded by Write.
                                                      Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n</div>\r\n");
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n    ");
                // Opens a script tag helper scope. The lambda is the tag body, and it only runs if
                // the helper asks for content or the unmodified-content branch below requests it.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "373be1a89cbb39a1e4546942d6af04eaa0769192066db569b3f6eede2ead68af8350", async() => {
                    // getUrl maps a truthy code to "api/v2/salary/loantype/update" and an empty or
                    // missing code to ".../create". The header is awaited before the ajax call
                    // because it is built from the URL and the stringified body.
                    WriteLiteral("\r\n        async function save() {\r\n            const error = checkValidation('');\r\n            if (error) {\r\n                showMsgModal(0, error);\r\n                return;\r\n            }\r\n            const code = getQuery(\"code\");\r\n            const body = getJsonValue(\"\");\r\n            const url = getUrl(code);\r\n            const header = await getHeader(url, JSON.stringify(body));\r\n            ajax({\r\n                loading: true,\r\n                headers: header,\r\n                url: url,\r\n                data: body,\r\n                success: function (result) {\r\n                    showMsgModal(2, result.Message);\r\n                    refreshParent(\"loadGrid()\");\r\n                    closeTopModal();\r\n                }\r\n            });\r\n\r\n        }\r\n        const getUrl = (code) => `api/v2/salary/loantype/${(code ? \"update\" : \"create\")}`;\r\n    ");
                }
                );
                // The WebOptimizer script helper is attached to the context before running, so it
                // can rewrite the script output.
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                // If the helper left the content alone, the body lambda is executed here to supply
                // the inline script text.
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                // End restores the enclosing context. Skipping it would leave the stale script
                // context in place for later tag helpers.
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
        /// <summary>
        /// Used for the button and cancel captions. It is assigned by the Razor inject mechanism
        /// before rendering, so the null! initializer is never read.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = null!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<RENNOTIA.Valtelix.Application.Models.CodeNameModel> Html { get; private set; } = null!;
        #nullable disable
    }
}
#pragma warning restore 1591
