/*
 * Renders the online-store settings form for an EshopViewModel. ExecuteAsync writes a styles
 * section, a header whose buttons call the client-side save() and closeCurrentTab(), and a card
 * prefilled from Model.Setting: store name, activity name, an active checkbox, a document-type
 * select built from Model.DocumentTypes, and two customer radios. Every label comes from the
 * injected translate service. The scripts section reads those inputs back by data-id or element id
 * and posts them to GeneralApi/SaveEShopSetting, so the ids in the markup and in the script must
 * stay in step. Option and script tag helpers run through one execution context that each
 * Begin/End pair swaps in and out.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using RENNOTIA.Valtelix.UI;
    using RENNOTIA.Valtelix.UI.Models;
    using RENNOTIA.Valtelix.Domain;
    using RENNOTIA.Shared.Kernel.Security.Models;
    using Microsoft.AspNetCore.Http;
    using Microsoft.FeatureManagement;
    using Microsoft.Extensions.Configuration;
    using Microsoft.AspNetCore.SignalR;
    using RENNOTIA.Valtelix.Application.Configurations;
    using RENNOTIA.Valtelix.UI.Filters;
    using RENNOTIA.Valtelix.UI.Market.EShop.Filters;
    using RENNOTIA.Valtelix.UI.Market.EShop.Controllers;
    using RENNOTIA.Valtelix.UI.Market.EShop.Services;
    using RENNOTIA.Valtelix.UI.Market.EShop.TagHelpers;
    using WebOptimizer.Taghelpers;
#line 1 "Views/Setting/Eshop.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#line 3 "Views/Setting/Eshop.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#line 6 "Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden
#line 7 "Views/_ViewImports.cshtml"
using Microsoft.FeatureManagement;

#line default
#line hidden
#line 8 "Views/_ViewImports.cshtml"
using Microsoft.Extensions.Configuration;

#line default
#line hidden
#line 9 "Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.SignalR;

#line default
#line hidden
#line 10 "Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Configurations;

#line default
#line hidden
#line 11 "Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Filters;

#line default
#line hidden
#line 12 "Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Market.EShop.Filters;

#line default
#line hidden
#line 13 "Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Market.EShop.Controllers;

#line default
#line hidden
#line 14 "Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Market.EShop.Services;

#line default
#line hidden
#line 15 "Views/_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Market.EShop.TagHelpers;

#line default
#line hidden
#nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"2d56a7f1e14e3e9b4741e9464f7e4428fadda8a4623bb22b8bbfbfc2355a038a", @"/Views/Setting/Eshop.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Setting/Eshop.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Setting_Eshop : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.UI.Models.EshopViewModel>
    #nullable disable
    {
        /// <summary>
        /// Static value="0" attribute for the placeholder option, built once and shared by every
        /// render of this page. Its string value is copied into the OptionTagHelper's Value before
        /// the helper runs, so the placeholder posts 0 as its DocumentType.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("value", (object)(
#nullable restore
#line 31 "Views/Setting/Eshop.cshtml"
                                                            "0"

#line default
#line hidden
#nullable disable
        )
#nullable disable
        , global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Points at the context of the tag helper element being rendered. Begin on the scope
        /// manager replaces it, and End restores the enclosing one, so every Begin must be matched
        /// by an End before the next sibling element starts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner is reused for every tag helper element on the page. It runs the helpers added
        /// to the current execution context in order.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds the rendered text of an attribute that contains code. Here that is the value of
        /// each document-type option, captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is created lazily, on the first tag helper element. It is bound to the
        /// page's writing-scope methods, so a helper's child content is buffered instead of going
        /// straight to the response.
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
        /// A fresh OptionTagHelper is created for each option and stored here. This single field is
        /// overwritten per element rather than kept per option.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper;
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
        #pragma warning disable 1998

        /// <summary>
        /// Writes the whole page in document order. The style and script blocks are not emitted
        /// inline: they are registered as sections, and their lambdas run only when the layout
        /// renders those sections.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewData["Title"] = "Eshop";
            // Registers the "styles" section. Razor throws if a page defines the same section name
            // twice, so this name must stay unique within the page.
            DefineSection("styles", async() => {
                WriteLiteral("\r\n    <style>\r\n        .container-fluid {\r\n            margin-top: 53px;\r\n            height: calc(100vh - 53px);\r\n        }\r\n\r\n        .box-card {\r\n            width: 536px;\r\n            border-radius: 2px;\r\n            margin: 0 auto;\r\n            padding: 26px 30px;\r\n            background-color: #fff;\r\n            box-shadow: 0 0 2px 0 rgba(0,0,0,.12), 0 2px 2px 0 rgba(0,0,0,.24);\r\n        }\r\n    </style>\r\n");
            }
            );
            // The save button calls the save() function that the scripts section defines.
            // data-access and tabindex are written as fixed literals.
            WriteLiteral("\r\n<div class=\"navbar-fixed-top header no-padding-top center-vertical\">\r\n    <div class=\"float-left\">\r\n        <button class=\"button-accept\" data-access=\"false\" type=\"button\" tabindex=\"12\" onclick=\"save()\">");
#nullable restore
#line 26 "Views/Setting/Eshop.cshtml"
                                                                                                              Write(translate.GetValue("ثبت"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</button>\r\n        <button class=\"button-default\" data-access=\"false\" onclick=\"closeCurrentTab()\" type=\"button\" tabindex=\"14\">");
#nullable restore
#line 27 "Views/Setting/Eshop.cshtml"
                                                                                                                                                    Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</button>\r\n    </div>\r\n</div>\r\n<div class=\"container-fluid center-vertical\">\r\n    <div class=\"box-card\">\r\n        <div style=\"font-size: 14px; font-weight: 700; margin-bottom: 36px;\">\r\n            ");
#nullable restore
#line 32 "Views/Setting/Eshop.cshtml"
       Write(translate.GetValue("تنظیمات عمومی فروشگاه اینترنتی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n        <div class=\"row no-margin\">\r\n            <div class=\"col-sm-6 has-float-label\">\r\n                <input type=\"text\" class=\"text-control\" data-id=\"Name\" data-required=\"true\"");
            // Writes the saved name as the input's value. The numeric arguments are source offsets
            // and lengths that Razor uses for mapping. They do not affect the output.
            BeginWriteAttribute("value", " value=\"", 1332, "\"", 1359, 1);
#nullable restore
#line 35 "Views/Setting/Eshop.cshtml"
WriteAttributeValue("", 1340, Model.Setting.Name, 1340, 19, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The disabled attribute's only value is the result of IsNotEmpty on the saved name.
            // Razor omits an attribute whose sole value is false and writes disabled="disabled"
            // for true. jQuery's val() still reads a disabled input, so save() keeps sending the
            // existing name.
            BeginWriteAttribute("disabled", " disabled=\"", 1360, "\"", 1405, 1);
#nullable restore
#line 35 "Views/Setting/Eshop.cshtml"
WriteAttributeValue("", 1371, Utils.TextExtensions.IsNotEmpty(Model.Setting.Name), 1371, 34, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <span>");
#nullable restore
#line 36 "Views/Setting/Eshop.cshtml"
                 Write(translate.GetValue("نام فروشگاه"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n            </div>\r\n            <div class=\"col-sm-6\" style=\"direction:ltr\">\r\n                <span class=\"label-value-readonly\">www.storefront.example/eshop/</span>\r\n            </div>\r\n        </div>\r\n        <div style=\"background-color:#ffebee;border-radius:4px;border:1px solid #de5e5e;padding:6px\">\r\n            <span>");
#nullable restore
#line 42 "Views/Setting/Eshop.cshtml"
             Write(translate.GetValue("در انتخاب نام فروشگاه دقت فرمایید پس از ثبت، نام فروشگاه غیر قابل تغییر می باشد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(".</span>\r\n        </div>\r\n        <div class=\"has-float-label\" style=\"margin-top:16px\">\r\n            <input type=\"text\" class=\"text-control\" data-required=\"true\" data-id=\"ActivityName\"");
            BeginWriteAttribute("value", " value=\"", 2078, "\"", 2113, 1);
#nullable restore
#line 45 "Views/Setting/Eshop.cshtml"
WriteAttributeValue("", 2086, Model.Setting.ActivityName, 2086, 27, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n            <span>");
#nullable restore
#line 46 "Views/Setting/Eshop.cshtml"
             Write(translate.GetValue("حوزه فعالیت"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n        </div>\r\n        <div style=\"border-bottom: 1px solid #d5d5d5;margin-top:22px;padding-bottom:22px !important\">\r\n            <input type=\"checkbox\" class=\"checkbox-control\" id=\"chIsActive\" ");
#nullable restore
#line 49 "Views/Setting/Eshop.cshtml"
                                                                         // Writes either the bare word checked or nothing
                                                                         // inside the tag. The checkbox starts ticked only
                                                                         // when Setting.IsActive is true.
                                                                         Write(Model.Setting.IsActive ? "checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(" />\r\n            <span class=\"checkbox-title\">");
#nullable restore
#line 50 "Views/Setting/Eshop.cshtml"
                                    Write(translate.GetValue("فروشگاه اینترنتی فعال و در دسترس عموم باشد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(".</span>\r\n        </div>\r\n        <div class=\"has-float-label\" style=\"margin-top:25px\">\r\n");
#nullable restore
#line 52 "Views/Setting/Eshop.cshtml"
             // The saved document type is read once here and converted for each option in the loop
             // below.
             var documentType = Model.Setting.DocumentType;

#line default
#line hidden
#nullable disable
            WriteLiteral("            <select class=\"text-control\" data-id=\"DocumentType\">\r\n                ");
            // Starts the placeholder option. The lambda writes the translated label, but it runs
            // only later, if no helper has already supplied content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d56a7f1e14e3e9b4741e9464f7e4428fadda8a4623bb22b8bbfbfc2355a038a11888", async() => {
#nullable restore
#line 54 "Views/Setting/Eshop.cshtml"
                            Write(translate.GetValue("بدون انتخاب"));

#line default
#line hidden
#nullable disable
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // After the helper runs, the child content is rendered only when the helper left the
            // content unmodified. Output is then written, and End pops back to the outer context.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line 55 "Views/Setting/Eshop.cshtml"
                 // Each entry in Model.DocumentTypes becomes one option. The select has no
                 // asp-for, so the OptionTagHelper finds no selected values to apply, and the
                 // selected flag computed here is the only thing that picks an option.
                 foreach (var item in Model.DocumentTypes)
                {
                    var selected = false;
                    // Compares each code with ToLong(documentType, -1). For example, if the saved
                    // type converts to 3, only the item with Code 3 is marked. If no code matches,
                    // the browser shows the first option, the value-0 placeholder.
                    if (item.Code == Utils.TextExtensions.ToLong(documentType, -1))
                        selected = true;

#line default
#line hidden
#nullable disable
                WriteLiteral("                    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d56a7f1e14e3e9b4741e9464f7e4428fadda8a4623bb22b8bbfbfc2355a038a13682", async() => {
#nullable restore
#line 61 "Views/Setting/Eshop.cshtml"
                        Write(item.Name);

#line default
#line hidden
#nullable disable
                }
                );
                __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
                // Renders item.Code into a buffer rather than the response. The captured string
                // becomes both the helper's Value and the emitted value attribute.
                BeginWriteTagHelperAttribute();
#nullable restore
#line 61 "Views/Setting/Eshop.cshtml"
                                      WriteLiteral(item.Code);

#line default
#line hidden
#nullable disable
                __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = __tagHelperStringValueBuffer;
                __tagHelperExecutionContext.AddTagHelperAttribute("value", __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                // The selected attribute has a single boolean value. As with disabled, false drops
                // the attribute, and true writes selected="selected" on this option.
                BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "selected", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 61 "Views/Setting/Eshop.cshtml"
AddHtmlAttributeValue("", 3139, selected, 3139, 9, false);

#line default
#line hidden
#nullable disable
                EndAddHtmlAttributeValues(__tagHelperExecutionContext);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n");
#nullable restore
#line 62 "Views/Setting/Eshop.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("            </select>\r\n            <span>");
#nullable restore
#line 64 "Views/Setting/Eshop.cshtml"
             Write(translate.GetValue("نوع سند صادر شده در فروشگاه"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n        </div>\r\n        <div style=\"font-weight:700;margin:9px 0\">\r\n            <span>");
#nullable restore
#line 67 "Views/Setting/Eshop.cshtml"
             Write(translate.GetValue("با ثبت نام کاربر جدید در فروشگاه اینترنتی، اسناد فروش"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n        </div>\r\n");
#nullable restore
#line 69 "Views/Setting/Eshop.cshtml"
         var eshopCorrespondent = Model.Setting.IsNewCorrespondent;

#line default
#line hidden
#nullable disable
            WriteLiteral("        <div>\r\n            <input type=\"radio\" class=\"radio-control\" name=\"optCustomer\" id=\"rdoNewCustomer\" ");
#nullable restore
#line 71 "Views/Setting/Eshop.cshtml"
                                                                                                // Both radios share the name optCustomer, so the
                                                                                                // browser keeps at most one checked. New customer
                                                                                                // starts checked when IsNewCorrespondent is true;
                                                                                                // the other radio takes the result of
                                                                                                // TextExtensions.Not on that same flag.
                                                                                                Write(Model.Setting.IsNewCorrespondent ? "checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(" />\r\n            <span>");
#nullable restore
#line 72 "Views/Setting/Eshop.cshtml"
             Write(translate.GetValue("به طرف حساب جدید (مشتری جدید) ایجاد گردد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(".</span>\r\n        </div>\r\n        <div>\r\n            <input type=\"radio\" class=\"radio-control\" name=\"optCustomer\" id=\"rdoDefaultCustomer\" ");
#nullable restore
#line 75 "Views/Setting/Eshop.cshtml"
                                                                                                       Write(Utils.TextExtensions.Not(Model.Setting.IsNewCorrespondent) ? "checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(" />\r\n            <span>");
#nullable restore
#line 76 "Views/Setting/Eshop.cshtml"
             Write(translate.GetValue("به عنوان مشتری متفرقه ثبت گردد"));

#line default
#line hidden
#nullable disable
            WriteLiteral(".</span>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");
            // Registers the "scripts" section. Its script element goes through the WebOptimizer
            // ScriptTagHelper, whose processing may change the tag before it is written.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n");
                WriteLiteral("    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d56a7f1e14e3e9b4741e9464f7e4428fadda8a4623bb22b8bbfbfc2355a038a18794", async() => {
                    WriteLiteral("\r\n        var isDefaultCustomer = +\'");
#nullable restore
#line 80 "Views/Setting/Eshop.cshtml"
                             // DefaultCustomer is written inside a quoted string, and unary plus
                             // turns that string into a number before the "> 0" test. For example,
                             // '15' gives 15, so the flag is true. An empty string gives 0 and
                             // non-numeric text gives NaN, and both leave isDefaultCustomer false.
                             Write(Model.Setting.DefaultCustomer);

#line default
#line hidden
#nullable disable
                    // If no default customer exists, choosing the default-customer radio is
                    // undone: the new-customer radio is re-checked and a message modal is shown.
                    // In save(), an error from checkValidation stops before any request.
                    // IsNewCorrespondent is sent as true unless the default radio is checked, so
                    // it is never false while that radio is unselected.
                    WriteLiteral("\' > 0;\r\n        $(\".radio-control\").on(\"change\", function () {\r\n            if (this.id === \"rdoDefaultCustomer\" && this.checked && !isDefaultCustomer) {\r\n                $(this).prop(\"checked\", false);\r\n                $(\"#rdoNewCustomer\").prop(\"checked\", true);\r\n                showMsgModal(0, \"ابتدا در تنظیمات مشتری متفرقه پیش فرض را انتخاب کنید\");\r\n            }\r\n        });\r\n        function save() {\r\n            var error = checkValidation(\"\");\r\n            if (error) {\r\n                showMsgModal(0, error);\r\n                return;\r\n            }\r\n            var model = {\r\n                Name: $(\"[data-id=\'Name\']\").val(),\r\n                DocumentType: $(\"[data-id=\'DocumentType\']\").val(),\r\n                IsNewCorrespondent: $(\"#rdoDefaultCustomer\").is(\":checked\") ? false : true,\r\n                IsActive: $(\"#chIsActive\").is(\":checked\") ? true : false,\r\n                ActivityName: $(\"[data-id=\'ActivityName\']\").val()\r\n            }\r\n            ajax({\r\n                loading: true,\r\n            ");
                    // The model is posted through the page's ajax helper with a loading indicator.
                    // On success, a modal shows the text held in window.top.settingsSaved. This is
                    // the only path by which these settings are sent back.
                    WriteLiteral("    url: \"GeneralApi/SaveEShopSetting\",\r\n                data: model,\r\n                success: function (result) {\r\n                    showMsgModal(2, window.top.settingsSaved);\r\n                }\r\n            });\r\n        }\r\n    ");
                }
                );
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                // The script element follows the same run, render-content-if-unmodified, write and
                // End order as the options. End here restores the context that was current before
                // the section began.
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n");
            }
            );
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = default!;
        /// <summary>
        /// Translation service used for every visible label. Each key passed to GetValue is the
        /// literal text written in the calls above, so changing a key changes which translation is
        /// looked up.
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
        /// <summary>
        /// An HTML helper typed to EshopViewModel is injected. Like the other injected properties,
        /// it is assigned before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<RENNOTIA.Valtelix.UI.Models.EshopViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
