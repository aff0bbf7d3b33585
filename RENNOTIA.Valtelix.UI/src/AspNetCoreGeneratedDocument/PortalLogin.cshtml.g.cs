#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Builder;
    using global::Microsoft.AspNetCore.Hosting;
    using global::Microsoft.AspNetCore.Http;
    using global::Microsoft.AspNetCore.Routing;
    using global::Microsoft.Extensions.Configuration;
    using global::Microsoft.Extensions.DependencyInjection;
    using global::Microsoft.Extensions.Logging;
    using global::RENNOTIA.Shared.Kernel;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line (1,2)-(8,1) "/Views/_ViewImports.cshtml"
 
    using RENNOTIA.Shared.Common;
    using RENNOTIA.Valtelix.Application;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Domain;
    using WebOptimizer;
    using Microsoft.FeatureManagement;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"01184fa90b221de986f24d6c19c52203241c84dd3e5e20945beba684d478bd90", @"/Views/Define/PortalLogin.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Define/PortalLogin.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Define_PortalLogin : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", "~/js/define/protal.login.js", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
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
#nullable restore
#line (11,1)-(11,25) "/Views/Define/PortalLogin.cshtml"
ViewData["Title"] = "PortalLogin";

#line default
#line hidden
#nullable disable

#nullable restore
#line (345,1)-(347,2) "/Views/Define/PortalLogin.cshtml"
RENNOTIA.Valtelix.Application.Models.TGn_LoginInfo LoginInfo = null;
    string userToken = Utils.ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
    if (userToken.IsNotEmpty() && userToken.StartsWith("{")) LoginInfo = System.Text.Json.JsonSerializer.Deserialize<RENNOTIA.Valtelix.Application.Models.TGn_LoginInfo>(userToken);

#line default
#line hidden
#nullable disable

            DefineSection("styles", async() => {
                WriteLiteral(@"
<style>
    .portal-item-circle {
        border-radius: 50%;
        display: block;
        width: 24px;
        height: 24px;
        background: #fff;
        border: 1px solid #ccc;
        margin: 10px auto;
        font-size: 10px;
        font-weight: normal;
        text-align: center;
    }

        .portal-item-circle.active {
            background: #037c91;
            color: #fff;
            border: 1px solid #fff;
        }

        .portal-item-circle.passed {
            background: #037c91;
            color: #fff;
            border: 1px solid #fff;
        }

    .portal-item-lbl {
        margin: 0;
        color: #464646;
    }

        .portal-item-lbl.active {
            color: #037c91;
        }

        .portal-item-lbl.passed {
            color: #037c91;
        }


    .div-item {
        display: inline-block;
        text-align: center;
        width: 14%;
    }

    .portal-inactive-lbl {
        /*float: left;
                border: none;
                background: transparent;
                font-size: 12px;
                font-weight: normal;
                cursor: pointer;*/
        /*margin-right: 10px;
                outline: none;*/
        width: 100px;
        height: 26px;
        border: 1px solid #a9a9a9;
        background: #ccc;
        border-radius: 4px;
    }

    .portal-inactive-button {
        /*float: left;
                border: none;
                background: transparent;
                font-size: 12px;
                font-weight: normal;
                cursor: pointer;
                outline: none;
                margin-right: 10px;*/
        height: 26px;
        width: 100px;
        border: 1px solid #a9a9a9;
        background: #ccc;
        border-radius: 4px;
        display: none;
    }

    .portal-active-button {
        /*float: left;*/
        /*font-size: 12px;
                font-weight: normal;
                cursor: pointer;*/
        width: 100px;
        height: 26px;
        border: none;
        background: #037c91;
        border-radius: 4px;
        margin: 0 10px;
        color: #fff;
        /*margin-right: 10px;
                outline: none;*/
    }

    .items-box {
        height: 365px;
        width: 100%;
        display: none;
        box-shadow: 0 2px 4px -1px rgba(0,0,0,.2), 0 4px 5px 0 rgba(0,0,0,.14), 0 1px 10px 0 rgba(0,0,0,.12);
        margin: 0 auto;
        margin-top: 30px;
        padding: 20px;
        background: #fff;
        overflow: auto;
    }

        .items-box.active {
            display: block;
        }

    .portal-text {
        font-size: 12px;
        font-weight: normal;
        line-height: 2;
        margin: 0;
        color: #464646;
        display: block;
    }

    .lbl-username {
        font-size: 12px;
        font-weight: 700;
        line-height: 1.5;
        margin: 0;
        color: #464646;
        display: inline-block;
        height: 28px;
    }

    .portal-lbl {
        display: block;
        font-size: 12px;
        font-weight: normal;
    }

    .portal-txt {
        display: block;
        font-size: 12px;
        font-weight: normal;
        width: 100%;
        border: 1px solid #ccc;
        border-radius: 2px;
        height: 28px;
        margin-bottom: 15px;
        padding: 2px 5px;
        outline: none;
    }

    .resendBtn {
        border: none;
        font-size: 12px;
        font-weight: normal;
        cursor: pointer;
        background: #037c91;
        color: #fff;
        height: 30px;
        width: 150px;
        outline: none;
    }

    #line1 {
        right: 200px;
        width: 14%;
    }

    #line2 {
        right: 300px;
        width: 14%;
    }

    #line3 {
        right: 400px;
        width: 14%;
    }

    .has-float-label {
        margin-bottom: 20px;
    }

    @media(max-width:433px) {
        .portal-lbl {
            display: block;
            font-size: 12px;
            font-weight: normal;
            text-align: justify;
        }

        .portal-txt {
            display: block;
            font-size: 12px;
            font-weight: normal;
            text-align: justify;
            width: 100%;
            border: 1px solid #ccc;
            border-radius: 2px;
            height: 28px;
            margin-bottom: 15px;
            padding: 2px 5px;
            outline: none;
        }

        .portal-text {
            font-size: 12px;
            font-weight: normal;
            text-align: justify;
            line-height: 2;
            margin: 0;
            color: #464646;
            display: block;
     ");
                WriteLiteral(@"   }

        .div-item {
            display: inline-block;
            text-align: center;
            width: 21%;
        }

        #line1 {
            right: 90px;
            width: 18%;
            position: absolute;
            top: 22px;
            border-top: 1px solid #ccc;
            z-index: -1;
        }

        #line2 {
            right: 176px;
            width: 18%;
            position: absolute;
            top: 22px;
            border-top: 1px solid #ccc;
            z-index: -1;
        }

        #line3 {
            right: 264px;
            width: 18%;
            position: absolute;
            top: 22px;
            border-top: 1px solid #ccc;
            z-index: -1;
        }
    }
</style>
");
            }
            );
            WriteLiteral("\r\n<input type=\"hidden\" id=\"hfMobileNoL\"");
            BeginWriteAttribute("value", " value=\"", 5967, "\"", 5994, 1);
#nullable restore
#line (361,44)-(361,71) "/Views/Define/PortalLogin.cshtml"
WriteAttributeValue("", 5975, LoginInfo == null ? null : (object)((RENNOTIA.Valtelix.Application.Models.LoginInfoModel)LoginInfo).MobileNo, 5975, 19, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n<input type=\"hidden\" id=\"hfEmailAddressL\"");
            BeginWriteAttribute("value", " value=\"", 6041, "\"", 6072, 1);
#nullable restore
#line (362,50)-(362,81) "/Views/Define/PortalLogin.cshtml"
WriteAttributeValue("", 6049, LoginInfo == null ? null : (object)((RENNOTIA.Valtelix.Application.Models.LoginInfoModel)LoginInfo).EmailAddress, 6049, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(@" />
<div class=""col-sm-12 no-padding"">
    <div class=""col-xs-12"" style=""height: 50px; text-align: center;"">
        <div id=""line1"">
        </div>
        <div id=""line2"">
        </div>
        <div id=""line3"">
        </div>
        <div class=""div-item"" id=""head1"">
            <label class=""portal-item-circle center-vertical active"">1</label>
            <label class=""portal-item-lbl active"">");
#nullable restore
#line (373,53)-(373,73) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("شروع"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n        </div>\r\n        <div class=\"div-item\" id=\"head2\">\r\n            <label class=\"portal-item-circle center-vertical\">2</label>\r\n            <label class=\"portal-item-lbl\">");
#nullable restore
#line (376,45)-(376,79) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("مشخصات کاربری"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n        </div>\r\n        <div class=\"div-item\" id=\"head3\">\r\n            <label class=\"portal-item-circle center-vertical\">3</label>\r\n            <label class=\"portal-item-lbl\">");
#nullable restore
#line (379,45)-(379,65) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("فعال سازی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n        </div>\r\n        <div class=\"div-item\" id=\"head4\">\r\n            <label class=\"portal-item-circle center-vertical\">4</label>\r\n            <label class=\"portal-item-lbl\">");
#nullable restore
#line (382,45)-(382,65) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("پایان"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
        </div>
    </div>
    <div class=""col-sm-12"" style=""height: 425px; padding: 0 30px;"">
        <div class=""items-box active"" id=""item1"" style=""padding: 98px;"">
            <label class=""lbl-username"">");
#nullable restore
#line (385,43)-(385,76) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("کاربر گرامی آقا خانم"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" : </label>\r\n            <span id=\"lblUserName\" class=\"lbl-username\"></span>\r\n            <p class=\"portal-text\">\r\n                ");
#nullable restore
#line (387,17)-(387,108) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("جهت استفاده از خدمات پرتال مشتریان لازم است نام کاربری شما در پرتال مشتریان ثبت شود"));

#line default
#line hidden
#nullable disable
            WriteLiteral(".\r\n            </p>\r\n            <p class=\"portal-text\">\r\n                ");
#nullable restore
#line (390,17)-(390,115) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("لطفا برای ثبت نام کاربری و استفاده از پرتال بر روی دکمه ادامه کلیک کنید"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@".
            </p>
        </div>
        <div class=""items-box "" id=""item2"">
            <div class=""col-sm-12 no-padding"">
                <div class=""row no-margin"">
                    <div class=""col-sm-6 has-float-label"">
                        <input type=""text"" id=""txtName"" class=""text-control"" data-required=""true"" />
                        <span>");
#nullable restore
#line (397,31)-(397,44) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("نام"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\">\r\n                <div class=\"row no-margin\">\r\n");
            WriteLiteral(@"                    <div class=""col-sm-6 has-float-label"">
                        <input type=""text"" id=""txtMobile"" class=""text-control"" maxlength=""11"" data-mask=""num"" data-length=""11"" data-required=""true"" />
                        <span>");
#nullable restore
#line (404,31)-(404,52) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("تلفن همراه"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    </div>\r\n                    <div class=\"col-sm-6 has-float-label\">\r\n                        <input type=\"text\" id=\"txtPhone\" class=\"text-control\" data-mask=\"num\" />\r\n                        <span>");
#nullable restore
#line (407,31)-(407,48) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("تلفن"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"col-sm-12 has-float-label\">\r\n                <input type=\"text\" id=\"txtEmail\" class=\"text-control\" />\r\n                <span>");
#nullable restore
#line (411,31)-(411,66) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("پست الکترونیکی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n            </div>\r\n            <div class=\"col-sm-12 has-float-label\">\r\n                <input type=\"text\" id=\"txtAddress\" class=\"text-control\" />\r\n                <span>");
#nullable restore
#line (414,31)-(414,50) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("آدرس"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
            </div>
        </div>
        <div class=""items-box"" id=""item3"" style=""padding: 78px 98px 0;"">
            <div class=""text-right"" style=""width: 100%;"">
                <label class=""lbl-username text-right"">");
#nullable restore
#line (418,58)-(418,79) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("کاربر گرامی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n            </div>\r\n            <p class=\"portal-text\">\r\n                <label class=\"portal-text\">");
#nullable restore
#line (420,46)-(420,81) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("کد فعال سازی برای شماره همراه زیر"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                <label id=\"lblUserMobile\" class=\"portal-text\"></label>\r\n                <label class=\"portal-text\" style=\"display: inline;\">");
#nullable restore
#line (422,73)-(422,181) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("ارسال خواهد شد جهت ثبت نهایی کد ارسال شده را در کادر زیر وارد نمایید و سپس بروی دکمه ادامه کلیک کنید"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@".</label>
            </p>
            <div id=""counter"" style=""text-align: center; width: 100%; height:88px;"">
                <input type=""text"" id=""txtActivationCode"" class=""portal-txt"" Style=""width: 150px; margin:10px auto 6px;text-align: center;"" />
                <label class=""portal-text"" style=""text-align: center;"">");
#nullable restore
#line (424,75)-(424,94) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("زمان انتظار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                <label class=\"portal-text\" id=\"timer\" style=\"text-align: center;\">01:00</label>\r\n            </div>\r\n            <div id=\"resend\" style=\"text-align: center; width: 100%; height: 30px;display: none;\">\r\n                <input type=\"button\" class=\"resendBtn\"");
            BeginWriteAttribute("value", " value=\"", 11029, "\"", 11083, 1);
#nullable restore
#line (427,58)-(427,112) "/Views/Define/PortalLogin.cshtml"
WriteAttributeValue("", 11037, translate.GetValue("ارسال مجدد کد فعال سازی"), 11037, 46, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(@" onclick=""resendCode()"" />
            </div>
        </div>
        <div class=""items-box "" id=""item4"" style=""padding: 98px;"">
            <label class=""lbl-username"">");
#nullable restore
#line (430,43)-(430,83) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("پایان ثبت نام کاربری در پرتال مشتریان"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n            <p class=\"portal-text\">\r\n                ");
#nullable restore
#line (432,17)-(432,149) "/Views/Define/PortalLogin.cshtml"
Write(translate.GetValue("کاربر گرامی مشخصات شما در سیستم پرتال مشتریان شرکت نرم افزاری قیاس ثبت گردید. برای ورود به پرتال دکمه ورود به پرتال را کلیک کنید."));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
            </p>
        </div>
    </div>
    <div class=""col-sm-12"" style=""height: 56px;border-top: 1px solid #ccc; padding:15px 30px;"">
        <input type=""button""");
            BeginWriteAttribute("value", " value=\"", 11704, "\"", 11741, 1);
#nullable restore
#line (436,35)-(436,72) "/Views/Define/PortalLogin.cshtml"
WriteAttributeValue("", 11712, translate.GetValue("انصراف"), 11712, 29, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"portal-inactive-lbl float-left\" onclick=\"closeTopModal()\" />\r\n        <input type=\"button\"");
            BeginWriteAttribute("value", " value=\"", 11840, "\"", 11876, 1);
#nullable restore
#line (437,36)-(437,73) "/Views/Define/PortalLogin.cshtml"
WriteAttributeValue("", 11848, translate.GetValue("ادامه"), 11848, 28, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"portal-active-button next-btn float-left\" />\r\n        <input type=\"button\"");
            BeginWriteAttribute("value", " value=\"", 11959, "\"", 11995, 1);
#nullable restore
#line (438,36)-(438,73) "/Views/Define/PortalLogin.cshtml"
WriteAttributeValue("", 11967, translate.GetValue("برگشت"), 11967, 28, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"portal-inactive-button prev-btn float-left\" style=\"display: none;\" />\r\n    </div>\r\n</div>\r\n\r\n\r\n");
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "01184fa90b221de986f24d6c19c52203241c84dd3e5e20945beba684d478bd9025033", async() => {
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
