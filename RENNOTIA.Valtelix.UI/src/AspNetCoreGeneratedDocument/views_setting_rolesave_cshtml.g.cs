#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Utils = RENNOTIA.Valtelix.UI.Utils;
    using RENNOTIA.Valtelix.UI.Utils;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksum("Sha256", "c930a6e0f9457861de41ca6b883d7a22e35a07e1938e8c4f34f750d944210021", "/Views/Setting/RoleSave.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksum("Sha256", "712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", "/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadata("Identifier", "/Views/Setting/RoleSave.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdate]
    internal sealed class Views_Setting_RoleSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", "~/js/setting/role.save.js", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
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
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        private global::WebOptimizer.TagHelpersDynamic.ScriptTagHelper __WebOptimizer_TagHelpersDynamic_ScriptTagHelper;
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewData["Title"] = "RoleSave";

            RENNOTIA.Valtelix.Application.Models.TGn_LoginInfo LoginInfo = null;
            string userToken = Utils.ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
            if (userToken.IsNotEmpty() && userToken.StartsWith("{"))
                LoginInfo = System.Text.Json.JsonSerializer.Deserialize<RENNOTIA.Valtelix.Application.Models.TGn_LoginInfo>(userToken);

            DefineSection("styles", async() => {
                WriteLiteral(@"
<style>
    body {
        background-color: white;
    }

    #jstree {
        direction: rtl;
    }

    span.step {
        background-color: lightgray;
        border-radius: 50em;
        -moz-border-radius: 50em;
        -webkit-border-radius: 50em;
        color: #ffffff;
        display: inline-block;
        font-weight: 100;
        line-height: 25px;
        margin-top: 5px;
        text-align: center;
        width: 25px;
        height: 25px;
    }

    .checkbox-disable-false {
        float: right;
        width: 90%;
        font-size: 10px;
        color: black;
        line-height: 33px;
        font-weight: bold;
        margin: 0;
    }

    .checkbox-disable-true {
        width: 90%;
        font-size: 10px;
        color: #969696;
        line-height: 33px;
        font-weight: bold;
        margin: 0;
    }

    .access {
        font-size: 16px;
        line-height: 40px;
        margin-right: 10px;
        margin-left: 10px;
        ");
                WriteLiteral(@"font-weight: bold;
        color: #B9BABC;
    }

    .search-box {
        margin: 10px 10px 0;
    }

    p.divider {
        display: flex;
        flex-direction: row;
        align-items: center;
    }

        p.divider * {
            flex-shrink: 0
        }

        p.divider span.divider {
            width: 100%;
            flex-shrink: 1;
            border-bottom: 1px solid #C1C1C1;
            margin: 5px 0;
        }

    .step-active {
        background-color: #00838F !important;
    }

    .chb-header {
        width: 100%;
        height: 34px;
        background-color: #E6E9F0;
        border-bottom: 1px solid #E6E6E6;
    }

    ");
                WriteLiteral(@"@media (max-width: 767px) {
        #step2 div {
            padding-right: 15px;
            padding-left: 15px;
        }

        #txtSearch {
            width: 200px !important;
            margin-left: 10px !important;
            margin-right: 10px !important;
        }

        .chb-header {
            padding-left: 0px !important;
            padding-right: 0px !important;
        }

        #tblAccess, #level1, #level2 {
            padding-left: 0px !important;
            padding-right: 0px !important;
        }
    }
</style>
");
            }
            );
            WriteLiteral("\r\n<div id=\"divMain\" style=\"display:none;\">\r\n    <div class=\"col-sm-12 navbar-fixed-bottom header\">\r\n        <input type=\"button\" class=\"button-accept\" onclick=\"nextStep(); return false;\"");
            BeginWriteAttribute("value", " value=\"", 2811, "\"", 2846, 1);
            WriteAttributeValue("", 2819, translate.GetValue("بعدی"), 2819, 27, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n        <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
            Write(translate.GetValue("لغو"));
            WriteLiteral(@"</label>
    </div>
    <div class=""row"" style=""height: 50px; width: 200px; margin: 0 auto; line-height: 35px;"">
        <div class=""col-sm-12"" style=""margin-top: 10px;"">
            <p class=""divider"">
                <span id=""spStep1"" class=""step step-active float-right"">1</span>
                <span class=""divider""></span>
                <span id=""spStep2"" class=""step float-right"">2</span>
            </p>
        </div>
        <div class=""col-sm-12 text-center"" style=""width: 214px; margin-top: -15px; padding: 0;"">
            <a class=""float-right"" style=""text-decoration: none; color: #00838F; font-size: 10px;"">");
            Write(translate.GetValue("مشخصات نقش"));
            WriteLiteral("</a>\r\n            <a class=\"float-left\" style=\"text-decoration: none; color: black; font-size: 10px;\">");
            Write(translate.GetValue("میزکار و دسترسی ها"));
            WriteLiteral(@"</a>
        </div>
    </div>
    <div id=""step1"">
        <div class=""col-sm-12"">
            <div class=""col-sm-8 col-xs-offset-2 offset-sm-2"" style=""border: 1px solid gray; border-radius: 5px; padding: 20px;"">
                <div class=""col-sm-6 has-float-label"" style=""margin-bottom: 20px;"">
                    <input type=""text"" id=""txtRoleName"" class=""text-control"" data-id=""Name"" />
                    <span style=""margin-bottom: 5px;"">");
            Write(translate.GetValue("نام نقش"));
            WriteLiteral("</span>\r\n                </div>\r\n                <div class=\"col-sm-12 has-float-label\">\r\n                    <textarea id=\"txtTozihat\" class=\"textarea-control\" data-id=\"Summery\"></textarea>\r\n                    <span>");
            Write(translate.GetValue("توضیحات"));
            WriteLiteral(@"</span>
                </div>
                <div class=""col-sm-12 no-padding"">
                    <input id=""chkActive"" type=""checkbox"" class=""checkbox-control"" data-id=""IsActive"" checked />
                    <label class=""checkbox-title"">");
            Write(translate.GetValue("فعال"));
            WriteLiteral(@"</label>
                </div>
            </div>
        </div>
    </div>
    <div id=""step2"" style=""display: none;"">
        <div style=""width: 100%; background-color: #EFF2F5; height: 50px; margin-top: 30px;"">
            <p class=""access hidden-xs float-right"">");
            Write(translate.GetValue("دسترسی ها"));
            WriteLiteral("</p>\r\n            <div class=\"input-group stylish-input-group search-box float-left\">\r\n                <input type=\"text\" id=\"txtSearch\" style=\"width: 270px;\" onkeyup=\"searchUserRole();\" class=\"text-control\"");
            BeginWriteAttribute("placeholder", " placeholder=\"", 5277, "\"", 5319, 1);
            WriteAttributeValue("", 5291, translate.GetValue("جستجو"), 5291, 28, false);
            EndWriteAttribute();
            WriteLiteral(@" />
            </div>
        </div>
        <div class=""col-sm-12 no-padding"">
            <div class=""row no-margin"">
                <div class=""col-sm-4 no-padding"">
                    <div class=""col-sm-12"" style=""background-color: #F0F8F9; height: 312px; overflow-y: auto;"">
                        <div id=""jstree""></div>
                    </div>
                </div>
                <div class=""col-sm-8 no-padding"" style=""background-color: white;"">
                    <div class=""col-sm-12 no-padding container-role"" style=""overflow-y: auto;height: calc(100vh - 195px);"">
                        <div class=""col-sm-12 template-role item-role"" hidden=""hidden"">
                            <div class=""row no-margin"">
                                <div class=""col-sm-11 no-padding"" style=""width: 100%; height: 40px; border-bottom: 1px solid #E6E6E6;"">
                                    <div class=""float-right caption"" style=""width: 90%; font-size: 10px; color: black; line-height: 33px; fon");
            WriteLiteral(@"t-weight: bold;""></div>
                                    <input class=""float-left"" type=""checkbox"" hidden=""hidden"" />
                                    <label class=""switch float-left"" style=""margin-top: 14px;""></label>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>
<input type=""hidden"" id=""hfIsMelroria""");
            BeginWriteAttribute("value", " value=\"", 6824, "\"", 6920, 1);
            WriteAttributeValue("", 6832, ((RENNOTIA.Valtelix.Application.Models.LoginInfoModel)LoginInfo).ActiveModule == RENNOTIA.Valtelix.Application.Enums.ValtelixModule.Melroria ? "1" : "0", 6832, 88, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n<input type=\"hidden\" id=\"hfIsMeldevik\"");
            BeginWriteAttribute("value", " value=\"", 6960, "\"", 7054, 1);
            WriteAttributeValue("", 6968, ((RENNOTIA.Valtelix.Application.Models.LoginInfoModel)LoginInfo).ActiveModule == RENNOTIA.Valtelix.Application.Enums.ValtelixModule.Meldevik ? "1" : "0", 6968, 86, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n\r\n");
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "c930a6e0f9457861de41ca6b883d7a22e35a07e1938e8c4f34f750d94421002116649", async() => {
                }
                );
                __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __WebOptimizer_TagHelpersDynamic_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.TagHelpersDynamic.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_TagHelpersDynamic_ScriptTagHelper);
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Src = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                ((global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper)__WebOptimizer_TagHelpersDynamic_ScriptTagHelper).Src = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion = true;
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                ((global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper)__WebOptimizer_TagHelpersDynamic_ScriptTagHelper).AppendVersion = __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion;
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<object> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
