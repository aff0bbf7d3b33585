/*
 * Renders the settings home page. It has a top bar of anchor links, then six titled groups of
 * clickable rows for system, database, users, general, about and update, and each row runs a
 * client-side call such as openInModal or the parent window's redirectUrl. ExecuteAsync first
 * reads an optional JSON login record from the X-User-Token request header, then writes the page
 * in source order, looking up visible captions through the injected translate service. The IsCloud
 * setting decides which database rows appear and which endpoints they open. The styles and scripts
 * sections go to the layout, and the scripts section adds the scroll script plus an inline script
 * that fills the webhook address and wires three hidden five-click actions.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Routing;
    using Microsoft.AspNetCore.SignalR;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Logging;
    using Utils;
#nullable restore
#line 1 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models.Enumerations;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.Entities.Common;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Domain.Entities.DataBase;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.HealthChecks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Utils;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Common.Utilities;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using WebOptimizer.Taghelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\_ViewImports.cshtml"
using WebOptimizer.TagHelpersDynamic;

#line default
#line hidden
#nullable disable
#pragma warning restore 1591
    // Records SHA-256 checksums of this page and of the shared imports file, plus an identifier
    // naming the view path, so the class can be matched to the source files it was built from.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"a2f825909caee19771ac1f4fd7e5d6aff8d4c5be43d805640b8530e6a4cab2cc", @"/Views/Setting/Home.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Setting/Home.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Setting_Home : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<
#nullable restore
#line (1,2)-(1,8) 14 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
 dynamic 

#line default
#line hidden
#nullable disable
    >
    #nullable disable
    {
        /// <summary>
        /// Holds the src attribute for the scroll script tag. Being static, it is created once and
        /// reused by every render. The MVC script helper and the dynamic WebOptimizer helper both
        /// read their Src from its Value, and it is added to the tag context so it still appears in
        /// the output.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", "~/js/setting/scroll.js", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Points to the context of the helper tag being processed. Begin replaces it when a tag
        /// opens and End gives back the enclosing one, so it is only meaningful between those two
        /// calls within one tag.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs, in the order they were added, every helper attached to the current context, and
        /// produces the tag's final output.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Stays null until the first helper tag opens, then holds the one scope manager for the
        /// life of this page instance.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Builds the scope manager lazily with StartTagHelperWritingScope and
        /// EndTagHelperWritingScope. Child content of a helper tag is then captured into a buffer
        /// instead of going straight into the response. The manager keeps a stack of contexts, so
        /// End restores whichever context was active before Begin.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The null check creates the manager on first access. Later accesses during the
                // same render get the same instance and therefore the same context stack.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// These fields hold one helper instance per type. CreateTagHelper makes a fresh instance
        /// each time a script tag is processed, and the field only carries it from creation to the
        /// property assignments and RunAsync call that follow.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        /// <summary>
        /// When its Src and AppendVersion are set, the dynamic WebOptimizer helper is cast to the
        /// MVC ScriptTagHelper, so it receives exactly the values given to the MVC helper.
        /// </summary>
        private global::WebOptimizer.TagHelpersDynamic.ScriptTagHelper __WebOptimizer_TagHelpersDynamic_ScriptTagHelper;
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page body in one pass. The code block runs first to set ViewData and
        /// LoginInfo. The two DefineSection calls only register callbacks, which run when the
        /// layout renders those sections. Every Write and WriteLiteral in between appends to the
        /// body in the order it appears.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 16 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
  
    // The title goes into ViewData, which the layout rendering this page reads from the same
    // request's view data.
    ViewData["Title"] = "Home";
    // Stays null unless the header below carries JSON. The only later use goes through the ?.
    // operator, so a missing or non-JSON token just leaves the lock serial blank.
    TGn_LoginInfo LoginInfo = null;
    // Reads the X-User-Token header of the current request. ToStringEmpty is applied to the header
    // value, and the result is tested with IsNotEmpty before any parsing is attempted.
    string userToken = ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
    // Only a non-empty value whose first character is '{' is parsed into TGn_LoginInfo; any other
    // token keeps LoginInfo null. JsonSerializer.Deserialize with default options matches property
    // names case-sensitively. A value that starts with '{' but is not valid JSON makes it throw
    // JsonException, which ends the render before any body text is written.
    if (userToken.IsNotEmpty())
        if (userToken.StartsWith("{"))
            LoginInfo = System.Text.Json.JsonSerializer.Deserialize<TGn_LoginInfo>(userToken);


#line default
#line hidden
#nullable disable
            // Registers the styles section. Its CSS is written where the layout renders a section
            // named styles, not at this point in the body. The rules set the 100px side padding,
            // the 68px clickable rows with a bottom border, the bold headers, the hover underlines
            // and the hidden scrollbars.
            DefineSection("styles", async() => {
                WriteLiteral(@"
    <style type=""text/css"">
        body {
            padding-left: 100px;
            padding-right: 100px;
        }

        .linear-div {
            height: 68px;
            background: white;
            border-bottom: 1px solid lightgray;
            cursor: pointer;
            padding: 14px 0;
        }

        svg {
            fill: white;
        }

        .header-form {
            margin-bottom: 8px;
            font-weight: 700;
            color: #767676;
            /*cursor: pointer;*/
        }

        .item-headers {
            margin-top: 10px;
            text-decoration: none;
            font-weight: 700;
            font-size: 12px;
        }

            .item-headers:hover {
                color: #2a6496;
                text-decoration: none !important;
                border-bottom: 1px solid #2a6496;
                margin-bottom: 4px;
            }

        .items {
            font-size: 12px;
        }

        .box-shadow {
");
                // Continues the same style block from inside the .box-shadow rule opened by the
                // previous literal. The two writes must stay together and in this order, or that
                // rule is left broken.
                WriteLiteral(@"            box-shadow: 0 2px 2px 0 rgba(0, 0, 0, 0.14), 0 1px 5px 0 rgba(0, 0, 0, 0.12), 0 3px 1px -2px rgba(0, 0, 0, 0.2);
            margin-bottom: 24px;
            background: white;
        }

        -mos-scrollbaR {
            width: 0px;
            height: 0px;
        }

        ::-webkit-scrollbar {
            display: none;
        }


        .navigate {
            color: #464646;
            font-size: 12px;
            font-weight: 700;
        }

            .navigate:hover {
                color: #2a6496;
                text-decoration: none !important;
                border-bottom: 1px solid #2a6496;
                margin-bottom: 4px;
            }

        .back-to-top:hover {
            color: lightseagreen;
        }
    </style>
");
            }
            );
            // Top navigation bar. Each link targets the id of a section header further down, and
            // the click handler in the inline script turns these jumps into an animated scroll.
            WriteLiteral("\r\n<div id=\"divMain\" class=\"row no-margin no-padding\">\r\n    <div id=\"MyDivScroll\" class=\"col-sm-12 no-padding box-shadow\" style=\"margin-bottom: 30px; overflow: -moz-scrollbars-none;\">\r\n        <div class=\"col-sm-12 no-padding card-bg\" style=\"height: 65px;\">\r\n            <div class=\"row no-margin\">\r\n                <div class=\"col-sm-2\" style=\"margin-top: 15px;\">\r\n                    <a href=\"#SystemSetting\" class=\"navigate\">");
#nullable restore
#line 144 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                                         // translate.GetValue maps a fixed key to the text
                                                         // shown for the current language. Write HTML-encodes
                                                         // the returned string before it reaches the
                                                         // response, so translations cannot inject markup.
                                                         Write(translate.GetValue("سیستم"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n                </div>\r\n                <div class=\"col-sm-2 text-center\" style=\"margin-top: 15px;\">\r\n                    <a href=\"#DataBase\" class=\"navigate\">");
#nullable restore
#line 147 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                                    Write(translate.GetValue("پایگاه داده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n                </div>\r\n                <div class=\"col-sm-2 text-center\" style=\"margin-top: 15px;\">\r\n                    <a href=\"#Users\" class=\"navigate\">");
#nullable restore
#line 150 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                               Write(translate.GetValue("کاربران"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n                </div>\r\n                <div class=\"col-sm-2 text-center\" style=\"margin-top: 15px;\">\r\n                    <a href=\"#Publish\" class=\"navigate\">");
#nullable restore
#line 153 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                                Write(translate.GetValue("عمومی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n                </div>\r\n                <div id=\"divAboutSoftWare\" class=\"col-sm-2 no-padding-right-left text-center\" style=\"margin-top: 15px;\">\r\n                    <a href=\"#AboutUs\" class=\"navigate\">");
#nullable restore
#line 156 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                                  Write(translate.GetValue("درباره نرم افزار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n                </div>\r\n                <div id=\"divUpdate\" class=\"col-sm-2 no-padding-right-left text-center\" style=\"margin-top: 15px;\">\r\n                    <a href=\"#Update\" class=\"navigate\">");
#nullable restore
#line 159 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                               Write(translate.GetValue("به روز رسانی"));

#line default
#line hidden
#nullable disable
            // Header of the system group. Its onclick calls tO, which opens the error list tab
            // only on every fifth click and otherwise just counts.
            WriteLiteral("</a>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"col-sm-12 no-padding\">\r\n        <p onclick=\"tO()\" id=\"SystemSetting\" class=\"header-form\">");
#nullable restore
#line 164 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                                            Write(translate.GetValue("تنظیمات سیستم"));

#line default
#line hidden
#nullable disable
            // Integrated settings row. A click asks the parent window's redirectUrl to load
            // IntegratedSettings into the iframeHome frame, so the page only navigates when its
            // parent window defines that function.
            WriteLiteral("</p>\r\n    </div>\r\n    <div class=\"box-shadow col-sm-12\">\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"window.parent.redirectUrl(\'IntegratedSettings\', \'iframeHome\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 169 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("تنظیمات یکپارچه سیستم"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 172 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("تنظیم ارتباط و قواعد کاربری زیر سیستم ها"));

#line default
#line hidden
#nullable disable
            // Same navigation pattern as the row above, loading AdditionalSetting into the
            // iframeHome frame through the parent window.
            WriteLiteral("</p>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"window.parent.redirectUrl(\'AdditionalSetting\', \'iframeHome\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 177 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("تنظیمات زبان تاریخ مکان جغرافیایی و ..."));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 180 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("امکان تغییر تاریخ و زبان و سایر تنظیمات"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</p>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"col-sm-12 no-padding\">\r\n        <p id=\"DataBase\" class=\"header-form\">");
#nullable restore
#line 184 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                        Write(translate.GetValue("پایگاه داده"));

#line default
#line hidden
#nullable disable
            // Opens the backup row. Its onclick attribute is written piece by piece because the
            // endpoint name in the middle depends on configuration.
            WriteLiteral("</p>\r\n    </div>\r\n    <div class=\"box-shadow col-sm-12\">\r\n        <div class=\"col-sm-12 linear-div\"");
            // Starts an onclick attribute made of three value parts. Literal parts are written
            // unchanged, the computed part is HTML-encoded, and EndWriteAttribute closes the
            // quoted value.
            BeginWriteAttribute("onclick", " onclick=\"", 5215, "\"", 5378, 3);
            WriteAttributeValue("", 5225, "openInModal(\'\',\'Setting/", 5225, 24, true);
#nullable restore
#line 186 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
// Chooses the backup endpoint from IsCloud. With IsCloud true the finished attribute reads
// openInModal('','Setting/CreationBackupCloud',window.top.backupDatabase,'800','500'); with it
// false the path is Setting/CreationBackup and the rest is the same.
WriteAttributeValue("", 5249, AppConfigurationManager.AppSettings.IsCloud? "CreationBackupCloud":"CreationBackup", 5249, 88, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 5337, "\',window.top.backupDatabase,\'800\',\'500\');", 5337, 41, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 188 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("پشتیبان گیری پایگاه داده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 191 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("امکان تهیه نسخه پشتیبان از اطلاعات"));

#line default
#line hidden
#nullable disable
            WriteLiteral("...</p>\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 194 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
         // The restore row is written only when IsCloud.Not() is true. Otherwise nothing from this
         // block reaches the page.
         if(AppConfigurationManager.AppSettings.IsCloud.Not()){ 

#line default
#line hidden
#nullable disable
            WriteLiteral("            <div class=\"col-sm-12 linear-div\"");
            BeginWriteAttribute("onclick", " onclick=\"", 5891, "\"", 6067, 3);
            WriteAttributeValue("", 5901, "openInModal(\'\',\'Setting/", 5901, 24, true);
#nullable restore
#line 195 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
// The restore path carries type=2 in its query string and, like the backup row, takes its name
// from the IsCloud ternary. The suffix written next passes window.top.restoreDatabase to
// openInModal.
WriteAttributeValue("", 5925, AppConfigurationManager.AppSettings.IsCloud?"RestoreBackupCloud?type=2":"ReStoreBackup?type=2", 5925, 100, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6025, "\',window.top.restoreDatabase,\'700\',\'466\');", 6025, 42, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                    <a class=\"item-headers\">");
#nullable restore
#line 197 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                       Write(translate.GetValue("بازیابی پایگاه داده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n                </div>\r\n                <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                    <p class=\"items\">");
#nullable restore
#line 200 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                Write(translate.GetValue("امکان بازیابی نسخه پشتیبان اطلاعات"));

#line default
#line hidden
#nullable disable
            WriteLiteral("....</p>\r\n                </div>\r\n            </div>\r\n");
#nullable restore
#line 203 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 204 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
         // The factory-reset row is written only when IsCloud is true. It is a plain literal with
         // a fixed onclick.
         if(AppConfigurationManager.AppSettings.IsCloud){ 

#line default
#line hidden
#nullable disable
            // The reset row opens Setting/ResetFactory in a modal and passes
            // window.top.deleteAllSubmitInfo as the third argument.
            WriteLiteral("            <div class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\',\'Setting/ResetFactory\',window.top.deleteAllSubmitInfo,\'730\',\'370\');\">\r\n                <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                    <a class=\"item-headers\">");
#nullable restore
#line 206 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                       Write(translate.GetValue("حذف کلیه اطلاعات ثبت شده در سیستم"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n                </div>\r\n                <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                    <p class=\"items\">");
#nullable restore
#line 209 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                Write(translate.GetValue("حذف کلیه اطلاعات سیستم و بازگشت به حالت اولیه"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ....</p>\r\n                </div>\r\n            </div>\r\n");
#nullable restore
#line 212 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
        }

#line default
#line hidden
#nullable disable
            // Header of the users group. Its onclick feeds mO, whose counter opens the dictionary
            // editor on the fifth click; that is the same modal as the hidden dictionary row
            // further down.
            WriteLiteral("    </div>\r\n    <div class=\"col-sm-12 no-padding\">\r\n        <p onclick=\"mO()\" id=\"Users\" class=\"header-form\">");
#nullable restore
#line 214 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                                  Write(translate.GetValue("کاربران"));

#line default
#line hidden
#nullable disable
            // Rows in this group open Setting/UserProfile, Setting/Log and Setting/UserBlock
            // through openInModal. The role row instead sends the parent frame to RoleList through
            // redirectUrl.
            WriteLiteral("</p>\r\n    </div>\r\n    <div class=\"box-shadow col-sm-12\">\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\', \'Setting/UserProfile\',window.top.userDetail,\'\',\'520\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 218 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("مشخصات کاربری"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 221 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("تغییر رمز عبور و تصویر کاربر جاری"));

#line default
#line hidden
#nullable disable
            WriteLiteral("....</p>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"window.parent.redirectUrl(\'RoleList\', \'iframeHome\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 226 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("نقش های سازمان"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 229 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("تعریف دسترسی نقش ها"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</p>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\', \'Setting/Log\',window.top.logList,\'\',\'\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 234 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("لیست لاگ"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 237 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("لیست لاگ کاربران"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</p>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\', \'Setting/UserBlock\',window.top.blockUsers,\'\',\'\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 242 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("کاربران بلاک شده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 245 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("بازگشت کاربران از دسترس خارج شده"));

#line default
#line hidden
#nullable disable
            // Header of the general group. Each click feeds reloadDictionary, which calls
            // GeneralApi/ReloadDictionary only on every fifth click.
            WriteLiteral("</p>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"col-sm-12 no-padding\">\r\n        <p onclick=\"reloadDictionary()\" id=\"Publish\" class=\"header-form\">");
#nullable restore
#line 249 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                                     Write(translate.GetValue("عمومی"));

#line default
#line hidden
#nullable disable
            // The company info row calls openCompanyInfo on window.parent.parent, the grandparent
            // of this page's window, rather than on the direct parent used by the other rows.
            WriteLiteral("</p>\r\n    </div>\r\n    <div class=\"box-shadow col-xs-12\">\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"window.parent.parent.openCompanyInfo();\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 253 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("مشخصات مالک نرم افزار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 256 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("تغییر مشخصات و لوگوی شرکت"));

#line default
#line hidden
#nullable disable
            // The lock profile row sends the parent frame to LockProfile. The serial shown below
            // comes from the request header, not from that page.
            WriteLiteral("....</p>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"window.parent.redirectUrl(\'LockProfile\', \'iframeHome\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">\r\n                    ");
#nullable restore
#line 260 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
               Write(translate.GetValue("مشخصات قفل"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 263 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("سریال قفل"));

#line default
#line hidden
#nullable disable
            WriteLiteral(": <span id=\"spanSerial\">");
#nullable restore
#line 263 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                                                                      // Prints LockSerial from the header's JSON. When
                                                                                      // LoginInfo is null, the ?. operator yields null and
                                                                                      // Write outputs nothing, so spanSerial stays empty.
                                                                                      Write(LoginInfo?.LockSerial);

#line default
#line hidden
#nullable disable
            // The dictionary row is hidden with display:none. Its modal can still be opened
            // through mO on the users header, which passes an extra false argument that this row's
            // call does not.
            WriteLiteral("</span></p>\r\n            </div>\r\n        </div>\r\n        <div style=\"display: none\" class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\', \'Define/DictionaryItemSave\',window.top.dictionary,\'900\',\'\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 267 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("دیکشنری"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 270 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("ترجمه لغات استفاده شده در سیستم"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</p>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\', \'Setting/WebhookSetting\',window.top.webhook,\'450\',\'340\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">\r\n                    ");
#nullable restore
#line 274 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
               Write(translate.GetValue("وب هوک"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 277 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("آدرس"));

#line default
#line hidden
#nullable disable
            // lblWebHookUrl is left empty here. The inline script fills it once the page has
            // loaded and the webhook request has answered.
            WriteLiteral(": <span id=\"lblWebHookUrl\"></span></p>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"col-sm-12 no-padding\">\r\n        <p id=\"AboutUs\" class=\"header-form\">");
#nullable restore
#line 281 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                      Write(translate.GetValue("درباره نرم افزار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</p>\r\n    </div>\r\n    <div class=\"box-shadow col-xs-12\">\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\', \'Defin" +
"e/About\',\'\', 900, 565);\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n        " +
"        <a class=\"item-headers\">");
#nullable restore
#line 284 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("درباره نرم افزار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 287 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("نسخه نرم افزار"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ...</p>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"col-sm-12 no-padding\">\r\n        <p id=\"Update\" class=\"header-form\">");
#nullable restore
#line 291 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                     Write(translate.GetValue("به روز رسانی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</p>\r\n    </div>\r\n    <div class=\"box-shadow col-xs-12\">\r\n        <div class=\"col-sm-12 linear-div\" onclick=\"window.top.openForExtend();\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 295 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("تمدید اعتبار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 298 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("تمدید اعتبار"));

#line default
#line hidden
#nullable disable
            // divUpdateSystem wraps the system update row so the ready handler can remove it in
            // one call when the top window marks the deployment as cloud. The row itself opens
            // Setting/BackupUpdate in a modal.
            WriteLiteral(" ...</p>\r\n            </div>\r\n        </div>\r\n        <div id=\"divUpdateSystem\">\r\n            <div class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\', \'Setting/BackupUpdate\', window.top.updateSystem, 900);\">\r\n                <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                    <a class=\"item-headers\">");
#nullable restore
#line 302 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                       Write(translate.GetValue("بروز رسانی سیستم"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n                </div>\r\n                <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                    <p class=\"items\">");
#nullable restore
#line 305 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                Write(translate.GetValue("بروز رسانی سیستم"));

#line default
#line hidden
#nullable disable
            // The database update row opens Setting/BackUpChanges with state=2. Unlike
            // divUpdateSystem, nothing in the inline script removes it for cloud deployments.
            WriteLiteral(" ...</p>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div id=\"divUpdateDb\" class=\"col-sm-12 linear-div\" onclick=\"openInModal(\'\', \'Setting/BackUpChanges?state=2\', window.top.updateDatabase,\'680\');\">\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 23px;\">\r\n                <a class=\"item-headers\">");
#nullable restore
#line 309 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                                   Write(translate.GetValue("بروز رسانی پایگاه"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n            </div>\r\n            <div class=\"col-sm-12 no-padding\" style=\"height: 30px;\">\r\n                <p class=\"items\">");
#nullable restore
#line 312 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                            Write(translate.GetValue("بروز رسانی پایگاه"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ...</p>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <button class=\"back-to-top\" type=\"button\"></button>\r\n</div>\r\n\r\n");
            // Registers the scripts section. The layout writes it where it renders a section named
            // scripts. Inside, the scroll.js tag is emitted before the inline script tag.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n    ");
                // Opens a helper scope for the scroll.js tag with an empty child-content callback.
                // The third argument is a unique id for this tag instance within the page.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a2f825909caee19771ac1f4fd7e5d6aff8d4c5be43d805640b8530e6a4cab2cc33163", async() => {
                }
                );
                // Creates each helper that applies to this script tag. The URL resolver rewrites
                // the leading ~/ in src to the application base path, the MVC script helper
                // handles asp-append-version, and both WebOptimizer helpers run on the same tag.
                __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __WebOptimizer_TagHelpersDynamic_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.TagHelpersDynamic.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_TagHelpersDynamic_ScriptTagHelper);
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                // Src is set on the MVC helper and, through the cast, on the dynamic WebOptimizer
                // helper. The attribute is also recorded on the context so it remains in the tag
                // output.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Src = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                ((global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper)__WebOptimizer_TagHelpersDynamic_ScriptTagHelper).Src = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                // With AppendVersion true, the MVC helper adds a v query parameter computed from
                // the file's content hash. Browsers then fetch scroll.js again after it changes
                // instead of using a cached copy.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion = 
#nullable restore
#line 324 "G:\global_git\gheyas_main\gheyas_main\Setting\Views\Setting\Home.cshtml"
                               true

#line default
#line hidden
#nullable disable
                ;
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                ((global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper)__WebOptimizer_TagHelpersDynamic_ScriptTagHelper).AppendVersion = __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion;
                // Runs every attached helper in the order added. Each one may rewrite the tag's
                // attributes or content before it is written.
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                // When no helper replaced the content, SetOutputContentAsync runs the
                // child-content callback passed to Begin. For this tag that callback is empty, so
                // the script element gets no body.
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                // Writes the finished tag into the section. End then pops the context, so the next
                // tag starts from the enclosing scope.
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n    ");
                // The second script tag carries the inline code as its child content. Only the
                // WebOptimizer Taghelpers helper is attached, and no src is set.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a2f825909caee19771ac1f4fd7e5d6aff8d4c5be43d805640b8530e6a4cab2cc35996", async() => {
                    // On document ready, removes the system update row when the top window's
                    // hfIsCloud field holds "1", then starts initial(). initial() awaits the
                    // webhook request and writes the returned value into lblWebHookUrl. The ko, so
                    // and reloadDicTrigger counters start at 1 and keep their values until the
                    // page is reloaded.
                    WriteLiteral(@"
        $(document).ready(function () {
            var status = window.top.$(""#hfIsCloud"").val();
            if (status === ""1"") {
                $(""#divUpdateSystem"").remove();
            }
            initial();
        });
        async function initial() {
            const webHookUrl = await getWebHookUrl();
            $(""#lblWebHookUrl"").text(webHookUrl);
        }

        var ko = 1, so = 1;
        var reloadDicTrigger = 1;
        // $('a[href*=#]:not([href=#])').click(function () {
        //     var target = $(this.hash);
        //     target = target.length ? target : $('[name=' + this.hash.slice(1) + ']');
        //     if (target.length) {
        //         $('html,body').animate({
        //             scrollTop: target.offset().top - 10
        //         }, 1000);
        //         return false;
        //     }
        //     return true;
        // });
        $('a[href*=""#""]:not([href=""#""])').click(function() {
            if (!this.hash) return true;");
                    // The anchor handler finds the target by id, or by name attribute when no id
                    // matches. It animates over 1000 ms to 10 px above that element and returns
                    // false to cancel the browser's own jump; with no target it returns true and
                    // normal navigation happens. mO and tO share one rule: clicks one to four
                    // raise the counter from 1 to 5, and the fifth click sees 5, resets it to 1
                    // and acts.
                    WriteLiteral(@"
            var target = $(this.hash);
            target = target.length ? target : $('[name=""' + this.hash.slice(1) + '""]');

            if (target.length) {
                $('html,body').animate({
                    scrollTop: target.offset().top - 10
                }, 1000);
                return false;
            }
            return true;
        });

        function mO() {
            if (ko == 5) {
                ko = 1;
                openInModal('', 'Define/DictionaryItemSave', window.top.dictionary, '900', '', false);
            }
            else ko++;
        }
        function tO() {
            if (so == 5) {
                so = 1;
                openInTab(""Home/ErrorList"", window.top.errors, ""img/pages/menu/122.svg"")
            }
            else so++;
        }
        function reloadDictionary() {
            if (reloadDicTrigger == 5) {
                reloadDicTrigger = 1;
                ajax({
                    url: ""GeneralApi/ReloadDicti");
                    // reloadDictionary uses the same five-click counter and ignores the response.
                    // getWebHookUrl takes the webhook setting URL from window.top.api, gets
                    // request headers from getHeader, awaits the ajax call and returns result.Data
                    // captured in its success callback. If that callback never runs, data stays
                    // undefined.
                    WriteLiteral(@"onary"",
                    success: function (result) {
                    }
                });
            }
            else reloadDicTrigger++;
        }
        async function getWebHookUrl() { 
            let data;
            const url = window.top.api.general.keyValue.getWebHookSetting;
            const header = await getHeader(url);
            await ajax({
                headers: header,
                url: url,
                success: function (result) {
                    data = result.Data;
                }
            });
            return data;
        }
    ");
                }
                );
                // Only the WebOptimizer Taghelpers helper is created for the inline script, so no
                // URL resolution and no version suffix apply to it.
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                // Here SetOutputContentAsync matters. Unless the helper replaced the content, it
                // runs the child callback and puts the inline JavaScript into the tag body.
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
#nullable disable
        /// <summary>
        /// Each injected property is set from the request's service container when the page is
        /// activated, before ExecuteAsync runs. The null! initialiser only satisfies nullable
        /// analysis until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = null!;
        #nullable restore
        /// <summary>
        /// translate supplies the captions for the whole page. Activation requires the service to
        /// be registered, so without it the page fails before writing any output.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = null!;
        /// <summary>
        /// The standard view helpers available to every Razor view are injected the same way, so
        /// the page can use Url, Component, Json and Html.
        /// </summary>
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
