/*
 * Renders the accounting document entry page as HTML for an InvoiceSaveViewModel, writing all
 * markup in document order in one ExecuteAsync pass. It first reads the caller's login details
 * from the X-User-Token request header. It then emits hidden state inputs, an optional toolbar,
 * the document header fields, a gridView tag helper whose columns come from Model.GridViewFields,
 * debit and credit totals, a row context menu and two hidden inputs holding JSON lists. Fixed
 * markup goes out through WriteLiteral unchanged, while model, ViewBag and translated values go
 * through Write or WriteAttributeValue, which HTML-encode them. Buttons and menu items call
 * client-side functions such as onSaveClick and gridContextMenu by name, and find their data
 * through element ids and data-id attributes.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http.Extensions
#nullable disable
    ;
#nullable restore
#line 2 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc
#nullable disable
    ;
#nullable restore
#line 3 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using Microsoft.Extensions.DependencyInjection
#nullable disable
    ;
#nullable restore
#line 4 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.EnumTypes
#nullable disable
    ;
#nullable restore
#line 5 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Features.Accounting.SanadType.Queries.GetSanadTypeList
#nullable disable
    ;
#nullable restore
#line 6 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models
#nullable disable
    ;
#nullable restore
#line 7 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Utils
#nullable disable
    ;
#nullable restore
#line 8 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.DTOs
#nullable disable
    ;
#nullable restore
#line 9 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Models.InternalAssesment
#nullable disable
    ;
#nullable restore
#line 10 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\_ViewImports.cshtml"
using Utils
#nullable disable
    ;
#nullable restore
#line 1 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
using System.Collections.Generic
#nullable disable
    ;
#nullable restore
#line 2 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
using System.Dynamic
#nullable disable
    ;
#nullable restore
#line 3 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
using System.Linq
#nullable disable
    ;
#nullable restore
#line 4 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
using System.Text.Json
#nullable disable
    ;
#nullable restore
#line 5 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
using RENNOTIA.Valtelix.Application.DTOs.Accounting
#nullable disable
    ;
#nullable restore
#line 6 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
using RENNOTIA.Valtelix.Application.Utils.Extensions
#nullable disable
    ;
#nullable restore
#line 7 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
using RENNOTIA.Valtelix.UI.Models

#line default
#line hidden
#nullable disable
    ;
    internal sealed partial class Views_Accounting_InvoiceSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::RENNOTIA.Valtelix.UI.Models.InvoiceSaveViewModel>
    {
        /// <summary>
        /// Produces the whole response body in one top-to-bottom pass, so the order of the
        /// WriteLiteral, Write and tag helper calls below is the order of the HTML sent to the
        /// browser. Local variables declared at the top, such as loginInfo, stay in scope for the
        /// rest of the method, which is why the issuer label near the end can still read the user
        /// name.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 8 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
  
    // Stores the page title in ViewData, where any other part of the page that reads the "Title"
    // key can find it; the page itself does not read it again.
    ViewData["Title"] = "InvoiceSave";
    // loginInfo stays null unless the header check below succeeds. Every later use reads it as
    // loginInfo?.UserName, so a missing or rejected header leaves the user name empty rather than
    // throwing.
    LoginInfoModel loginInfo = null;
    // Reads the X-User-Token header from the current request. The header carries the login details
    // as a JSON object, not as an opaque token.
    var userToken = ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
    // Only a non-empty value whose first character is "{" is passed to the JSON deserializer, so a
    // plain string token is skipped and loginInfo stays null. A value that starts with "{" but is
    // not valid JSON makes JsonSerializer.Deserialize throw a JsonException, and that aborts the
    // render. The result is deserialized as TGn_LoginInfo and stored in a LoginInfoModel variable,
    // which compiles only because the first type is assignable to the second.
    if (userToken.IsNotEmpty() && userToken.StartsWith("{"))
        loginInfo = JsonSerializer.Deserialize<TGn_LoginInfo>(userToken);

#line default
#line hidden
#nullable disable
            // Defines the "styles" section with only a line break, so any RenderSection call for
            // "styles" finds a section and adds nothing visible.
            DefineSection("styles", async() => {
                WriteLiteral("\r\n");
            }
            );
            // The main container starts hidden with display:none. The hidden inputs inside it
            // carry data-id names next to their ids, and the visible header fields below follow
            // the same pattern.
            WriteLiteral(@"<div id=""divMain"" style=""display:none;"">
    <input type=""hidden"" id=""hfOldCodeSanadState"" data-id=""State"" />
    <input type=""hidden"" id=""hfCodeSanadType"" data-id=""Type""");
            // Starts the value attribute of hfCodeSanadType. With a single value part, Razor drops
            // the whole attribute when that value is null or false instead of writing value="".
            BeginWriteAttribute("value", " value=\"", 1250, "\"", 1279, 1);
#nullable restore
#line 18 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
// ViewBag.DocumentType is dynamic, so its type is resolved only at run time; the value is
// HTML-encoded into the attribute.
WriteAttributeValue("", 1258, ViewBag.DocumentType, 1258, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // hfOldCode and hfSalMali are written with a fixed starting value of "-1", while
            // hfOldCodeSanadState has no value attribute at all.
            WriteLiteral(" />\r\n    <input type=\"hidden\" id=\"hfOldCode\" value=\"-1\" data-id=\"Code\" />\r\n    <input type=\"hidden\" id=\"hfSalMali\" value=\"-1\" data-id=\"SalMali\" />\r\n    <input type=\"hidden\" id=\"hfCurrentDate\"");
            BeginWriteAttribute("value", " value=\"", 1471, "\"", 1508, 1);
#nullable restore
#line 21 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
// The date is taken from the server clock at render time through DateExtensions.GetSystemDate, so
// it reflects the server's local time zone, not the browser's.
WriteAttributeValue("", 1479, DateExtensions.GetSystemDate(DateTime.Now), 1479, 29, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <input type=\"hidden\" id=\"hfCurrentUserName\"");
            BeginWriteAttribute("value", " value=\"", 1561, "\"", 1588, 1);
#nullable restore
#line 22 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
// When loginInfo is null the single attribute value is null, so Razor omits the value attribute
// from hfCurrentUserName entirely.
WriteAttributeValue("", 1569, loginInfo?.UserName, 1569, 19, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
#nullable restore
#line 23 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
      
        // The whole fixed header bar, holding the save buttons and the new-document button, is
        // rendered only when Model.CurrencyConquest.Not() holds; otherwise the page has none of
        // these buttons.
        if (Model.CurrencyConquest.Not())
        {

#line default
#line hidden
#nullable disable
            // The first button calls onSaveClick() with no argument and the second calls
            // onSaveClick(true), so one client function serves both save kinds and tells them
            // apart by that flag. Their title attributes show F9 and F10 as hints.
            WriteLiteral(@"        <div class=""navbar-fixed-top header row"">
            <div class=""col-sm-6 col-md-6 col-lg-6 "">
                <div class=""col-sm-12 col-md-12 col-lg-12 container-msg"" style=""text-align:right"">
                </div>
            </div>
            <div class=""col-sm-6 col-md-6 col-lg-6 container-btn"">
                <input type=""button"" id=""btnSaveTemp"" class=""button-accept"" onclick=""onSaveClick()""");
            BeginWriteAttribute("value", " value=\"", 2058, "\"", 2097, 1);
#nullable restore
#line 31 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
// Button captions are looked up through translate.GetValue with the Persian text as the key, so
// every visible label on the page depends on that lookup.
WriteAttributeValue("", 2066, translate.GetValue("ثبت موقت"), 2066, 31, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" title=\"F9\" />\r\n                <input type=\"button\" id=\"btnSaveNote\" class=\"button-default\" onclick=\"onSaveClick(true)\"");
            BeginWriteAttribute("value", " value=\"", 2218, "\"", 2260, 1);
#nullable restore
#line 32 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
WriteAttributeValue("", 2226, translate.GetValue("ثبت یادداشت"), 2226, 34, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" title=\"F10\" />\r\n");
#nullable restore
#line 33 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                // ViewBag.RefManager is compared with the string "0" at run time, and only an
                // exact "0" renders the new-document button. A null value compares false, so the
                // button is hidden.
                if (ViewBag.RefManager == "0")
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <input type=\"button\" id=\"btnNew\" class=\"button-default\" onclick=\"newSanad()\"");
            BeginWriteAttribute("value", " value=\"", 2442, "\"", 2481, 1);
#nullable restore
#line 35 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
WriteAttributeValue("", 2450, translate.GetValue("سند جدید"), 2450, 31, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
#nullable restore
#line 36 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                }

#line default
#line hidden
#nullable disable
            // Closes the button column and the header bar. It sits inside the CurrencyConquest
            // branch, so the opening and closing tags are always written together or not at all.
            WriteLiteral("            </div>\r\n        </div>\r\n");
#nullable restore
#line 39 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
        }

#line default
#line hidden
#nullable disable
            // Starts the document header. txtCode is marked data-required with a numeric mask, and
            // the tabindex values on the header fields run 1 to 5 in the order code, txtAft, date,
            // daily code, summary.
            WriteLiteral("\r\n    <div class=\"container-fluid\" style=\"margin-top: 53px;\">\r\n        <div style=\"padding-top:16px!important;\">\r\n            <div class=\"top-control\" style=\"margin-top: 0px;\">\r\n                <div class=\"container-document-header\">\r\n                    <div class=\"no-gutter\" style=\"margin-bottom: 6px;\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-5 no-padding\">\r\n                                <div class=\"row no-margin\">\r\n                                    <div class=\"col-sm-4 no-padding-right\">\r\n                                        <div class=\"row no-margin\">\r\n                                            <div class=\"col-sm-10 no-padding has-float-label\">\r\n                                                <input type=\"text\" id=\"txtCode\" data-id=\"Number\" class=\"text-control small-text\" data-mask=\"num\" data-required=\"true\" data-type-target=\"1\" tabindex=\"1\" />\r\n                                                <span>");
#nullable restore
#line 49 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                 Write(translate.GetValue("شماره سند"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-2"" style=""padding:4px !important"">
                                                ");
            // Each refresh icon is an img element handled by a tag helper scope. The long string
            // is a unique key for this element within the page and must not collide with any other
            // scope key.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757924337", async() => {
            }
            );
            // The UrlResolutionTagHelper resolves app-relative URLs such as "~/" paths in the
            // image's attributes against the application base path.
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            // __tagHelperAttribute_0 and __tagHelperAttribute_2 are added to all three refresh
            // icons. The middle attribute (_1, _3 or _4) is the only one that differs between
            // them, and its order between the two matters only for how the attributes are laid out
            // in the output.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // The title attribute is assembled from one value part, the translated tooltip text,
            // and wrapped in double quotes.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "title", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 52 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
AddHtmlAttributeValue("", 3810, translate.GetValue("بروز رسانی شماره سند"), 3810, 43, false);

#line default
#line hidden
#nullable disable
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            // Runs the tag helper and then writes its output. When no helper has replaced the
            // content, SetOutputContentAsync fills it from the empty child-content lambda, and the
            // element stays self-closing. End must be called after Write to pop this scope before
            // the next element begins.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                                            </div>
                                        </div>
                                    </div>
                                    <div class=""col-sm-4 no-padding-right"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-10 no-padding has-float-label"">
                                                <input type=""text"" id=""txtAft"" data-id=""ReferenceCode"" class=""text-control small-text"" data-mask=""num"" data-type-target=""2"" tabindex=""2"" />
                                                <span>");
#nullable restore
#line 59 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                 Write(translate.GetValue("شماره عطف"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-2"" style=""padding:4px !important"">
                                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757927214", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "title", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 62 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
AddHtmlAttributeValue("", 4799, translate.GetValue("بروز رسانی شماره عطف"), 4799, 43, false);

#line default
#line hidden
#nullable disable
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // Same icon sequence as the first one; __tagHelperAttribute_3 is the attribute that
            // makes this icon differ from the other two.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                                            </div>
                                        </div>
                                    </div>
                                    <div class=""col-sm-4 has-float-label"">
                                        <input type=""text"" id=""txtDate"" data-id=""DateLocal"" autocomplete=""off"" data-mask=""full-date"" class=""text-control small-text"" data-required=""true"" ");
#nullable restore
#line 69 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                // Writes a disabled attribute into the date input
                                                                                                                // only when Model.EditAccDocumentDateAccess.Not()
                                                                                                                // holds. The text goes through Write, so it is
                                                                                                                // HTML-encoded like any other value; an empty string
                                                                                                                // adds nothing to the input.
                                                                                                                Write(Model.EditAccDocumentDateAccess.Not() ? "disabled='disabled'" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(" tabindex=\"3\" />\r\n                                        <span>");
#nullable restore
#line 70 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                         Write(translate.GetValue("تاریخ"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                    </div>
                                </div>
                            </div>
                            <div class=""col-sm-5 col-xs-offset-2 offset-sm-2"">
                                <div class=""row no-margin"">
                                    <div class=""col-sm-4 no-padding-right"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-10 no-padding has-float-label"">
                                                <input type=""text"" id=""txtDailyCode"" data-id=""DailyCode"" class=""text-control"" data-required=""true"" data-mask=""num"" data-type-target=""3"" tabindex=""4"" />
                                                <span>");
#nullable restore
#line 79 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                 Write(translate.GetValue("کد روزانه"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-2"" style=""padding:4px !important"">
                                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757931292", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "title", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 82 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
AddHtmlAttributeValue("", 6492, translate.GetValue("بروز رسانی کد روزانه"), 6492, 43, false);

#line default
#line hidden
#nullable disable
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // The third icon uses __tagHelperAttribute_4 as its distinguishing attribute and
            // otherwise repeats the sequence above.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_4);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                                            </div>
                                        </div>
                                    </div>
                                    <div class=""col-sm-4 has-float-label"">
                                        <label id=""lblCodeSanadType"" class=""label-value-readonly"" data-id=""TypeName"">");
#nullable restore
#line 88 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                    // Shows ViewBag.DocumentTypeName as read-only label
                                                                                                    // text, HTML-encoded. It is the display counterpart
                                                                                                    // of the DocumentType value stored in
                                                                                                    // hfCodeSanadType.
                                                                                                    Write(ViewBag.DocumentTypeName);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                                        <span>");
#nullable restore
#line 89 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                         Write(translate.GetValue("نوع سند"));

#line default
#line hidden
#nullable disable
            // divAutoCode starts hidden, and lblCodeAuto is rendered empty, so the automatic code
            // is neither shown nor filled in when the page is rendered.
            WriteLiteral(@"</span>
                                    </div>
                                    <div class=""col-sm-4 has-float-label"" id=""divAutoCode"" style=""display:none"">
                                        <label id=""lblCodeAuto"" data-id=""AutoCode"" class=""label-value-readonly""></label>
                                        <span>");
#nullable restore
#line 92 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                         Write(translate.GetValue("کد اتوماتیک"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                    </div>
                                </div>
                            </div>
                        </div>
                    </div>
                    <div class=""no-gutter"" style=""margin-bottom: 6px;"">
                        <div class=""has-float-label"">
                            <input type=""text"" id=""txtSummary"" data-id=""Summary"" class=""text-control"" onkeydown=""jumpRowForSummery();"" tabindex=""5"" />
                            <span>");
#nullable restore
#line 98 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                             // The summary input is followed by its translated caption. Its
                             // onkeydown handler calls jumpRowForSummery on every key press.
                             Write(translate.GetValue("شرح سند"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                        </div>
                    </div>
                </div>

                <div style=""margin-bottom: 6px;height: calc(100vh - 280px);position:relative"">
                    ");
            // Opens the gridView tag helper. The lambda is its child content, and it emits one
            // col-item element for each entry in Model.GridViewFields. The loop runs only when
            // that content is requested, and because the content is cached it does not run a
            // second time. A null GridViewFields throws a NullReferenceException when the loop
            // starts.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757935598", async() => {
#nullable restore
#line 101 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                              
                            foreach (var item in Model.GridViewFields)
                            {

#line default
#line hidden
#nullable disable
                // Each col-item mixes fixed literals (is-javascript, is-link-row, is-sortable)
                // with per-field values. Values written through Write, such as is-key, always
                // appear and show a bool as "True" or "False".
                WriteLiteral("                                <col-item is-key=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                            Write(item.IsKey);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-id=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                Write(item.Id);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-field=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                     Write(item.DataField);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" is-javascript=\"true\" header-text=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                  Write(item.HeaderText);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" header-align=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                Write(item.HeaderAlign);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" width=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                                               Write(item.Width);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-align=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                                                                      Write(item.DataAlign);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" type=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                                                                                            Write(item.FieldType);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" is-readonly=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                                                                                                                         Write(item.IsReadOnly);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" is-int=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                                                                                                                                                  Write(item.IsInt);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" is-link-row=\"true\" is-sortable=\"false\"");
                // enable-edit and js-function are written as conditional attributes, unlike the
                // Write-based ones. If item.EnableEdit or item.JsFunction is null or false, that
                // attribute is left out of the col-item, and a bool true renders as the
                // attribute's own name.
                BeginWriteAttribute("enable-edit", " enable-edit=\"", 8005, "\"", 8027, 1);
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
WriteAttributeValue("", 8020, item.EnableEdit, 8020, 7, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(" is-visible=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                                                                                                                                                                                           Write(item.Visible);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" has-total=\"");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                                                                                                                                                                                                                           Write(item.HasTotal);

#line default
#line hidden
#nullable disable
                WriteLiteral("\"");
                BeginWriteAttribute("js-function", " js-function=\"", 8113, "\"", 8135, 1);
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
WriteAttributeValue("", 8126, item.JsFunction, 8126, 9, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(">");
#nullable restore
#line 104 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                                                                                                                                                                                                                                                                                              // The field's Text is written as the element content
                                                                                                                                                                                                                                                                                                                                                                              // between the col-item tags and is HTML-encoded like
                                                                                                                                                                                                                                                                                                                                                                              // the other values.
                                                                                                                                                                                                                                                                                                                                                                              Write(item.Text);

#line default
#line hidden
#nullable disable
                WriteLiteral("</col-item>\r\n");
#nullable restore
#line 105 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                            }

#line default
#line hidden
#nullable disable
            }
            );
            // Creates the GridView tag helper and sets its properties from the static attributes
            // before RunAsync. Id, KeyField and OtherFields are read by casting the preset
            // attribute values to string, so each of those attributes must hold a string or the
            // cast throws.
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
            __Utils_GridView.Id = (string)__tagHelperAttribute_27.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_27);
            __Utils_GridView.KeyField = (string)__tagHelperAttribute_28.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_28);
            // ExportExcel and AutoOpenCombo are fixed to true. They are also recorded as tag
            // helper attributes so that the output can show them in double quotes.
            __Utils_GridView.ExportExcel = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.AutoOpenCombo = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("auto-open-combo", __Utils_GridView.AutoOpenCombo, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.OtherFields = (string)__tagHelperAttribute_29.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_29);
            // Running the tag helper lets GridView produce its markup. If it leaves the content
            // untouched, SetOutputContentAsync fills it from the child content, which then runs
            // the col-item loop.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Below the grid come the caption area (detailCaption), the two option checkboxes and
            // the status labels.
            WriteLiteral("\r\n                </div>\r\n                <div>\r\n                    <div class=\"row no-margin\">\r\n                        <div class=\"col-sm-8 no-padding-right\">\r\n                            <div class=\"col-seprator\" style=\"padding: 8px; margin-top: 2px; background-color: #d4eafd;\">\r\n                                <div id=\"detailCaption\" style=\"min-height: 33px; max-height: 33px;\">\r\n                                </div>\r\n                            </div>\r\n                            <div style=\"margin-top: 12px; height: 30px;\">\r\n                                <div class=\"row no-margin\">\r\n                                    <div class=\"col-sm-3 no-padding-right\">\r\n                                        <input id=\"cboPrintAfter\" class=\"checkbox-control\" type=\"checkbox\" ");
#nullable restore
#line 131 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                                  // Checks cboPrintAfter only when CookieManager
                                                                                                  // returns exactly "1" for accounting_print_after. A
                                                                                                  // missing cookie or any other value leaves the box
                                                                                                  // unchecked.
                                                                                                  Write(CookieManager.GetValue("accounting_print_after", true) == "1" ? "checked=checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(" />\r\n                                        <label class=\"checkbox-title\">");
#nullable restore
#line 132 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                 Write(translate.GetValue("چاپ پس از تایید"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                                    </div>\r\n                                    <div class=\"col-sm-3 no-padding-right\">\r\n                                        <input id=\"cboStayInPage\" class=\"checkbox-control\" type=\"checkbox\" ");
#nullable restore
#line 135 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                    // Uses the same "1" check for cboStayInPage with the
                                                                                    // accounting_stay_in_page cookie, so each option
                                                                                    // persists independently.
                                                                                    Write(CookieManager.GetValue("accounting_stay_in_page", true) == "1" ? "checked=checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(" />\r\n                                        <label class=\"checkbox-title\">");
#nullable restore
#line 136 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                 Write(translate.GetValue("باز ماندن صفحه پس از ثبت"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                                    </div>\r\n                                    <div class=\"col-sm-3 no-padding-right\">\r\n                                        ");
#nullable restore
#line 139 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                   Write(translate.GetValue("وضعیت سند"));

#line default
#line hidden
#nullable disable
            // lblSanadState is rendered empty, and its text is filled in later through its
            // StateName data-id.
            WriteLiteral(@":
                                        <label id=""lblSanadState"" data-id=""StateName""></label>
                                    </div>
                                    <div class=""col-sm-3 no-padding-right"">
                                        ");
#nullable restore
#line 143 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                   Write(translate.GetValue("صادرکننده"));

#line default
#line hidden
#nullable disable
            WriteLiteral(":\r\n                                        <label id=\"lblOwner\" data-id=\"IssuerUsername\">");
#nullable restore
#line 144 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                                                   // The issuer label is written from
                                                                                   // loginInfo?.UserName. Write outputs nothing for
                                                                                   // null, so without a valid header the label is
                                                                                   // empty.
                                                                                   Write(loginInfo?.UserName);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                                    </div>
                                </div>
                            </div>
                        </div>
                        <div class=""col-sm-4 no-padding"" style=""padding-top: 10px!important;"">
                            <div class=""row no-margin"">
                                <div class=""col-sm-2"">
                                </div>
                                <div class=""col-sm-5"">
                                    <div class=""text-center"">
                                        ");
#nullable restore
#line 155 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                   Write(translate.GetValue("بدهکار"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                    </div>
                                </div>
                                <div class=""col-sm-5"">
                                    <div class=""text-center"">
                                        ");
#nullable restore
#line 159 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                   Write(translate.GetValue("بستانکار"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                    </div>
                                </div>
                            </div>
                            <div style=""margin-top: 5px;"">
                                <div class=""row no-margin"">
                                    <div class=""col-sm-2"" style=""line-height: 24px;"">
                                        ");
#nullable restore
#line 166 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                   Write(translate.GetValue("جمع"));

#line default
#line hidden
#nullable disable
            // The debit and credit sum labels (txtSumBadahkar, txtSumBastankar) start at the
            // literal text "0".
            WriteLiteral(@"
                                    </div>
                                    <div class=""col-sm-5"" style=""border-top: 1px solid #afafaf;"">
                                        <label id=""txtSumBadahkar"" style=""display: inline-block; width: 100%; text-align: center; line-height: 24px; margin-bottom: 0"">0</label>
                                    </div>
                                    <div class=""col-sm-5"" style=""padding-left: 0; border-top: 1px solid #afafaf;"">
                                        <label id=""txtSumBastankar"" style=""display: inline-block; width: 100%; text-align: center; line-height: 24px; margin-bottom: 0"">0</label>
                                    </div>
                                </div>
                            </div>
                            <div class=""row no-margin"">
                                <div class=""col-sm-2"" style=""line-height: 24px;"">
                                    ");
#nullable restore
#line 177 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                               Write(translate.GetValue("مانده"));

#line default
#line hidden
#nullable disable
            // The difference labels (txtDifBadahkar, txtDifBastankar) also start at "0", so a
            // newly rendered document shows balanced totals until rows are added.
            WriteLiteral(@"
                                </div>
                                <div class=""col-sm-5"" style=""border-top: 1px solid #afafaf;"">
                                    <label id=""txtDifBadahkar"" style=""display: inline-block; width: 100%; text-align: center; line-height: 24px; margin-bottom: 0"">0</label>
                                </div>
                                <div class=""col-sm-5"" style=""padding-left: 0; border-top: 1px solid #afafaf;"">
                                    <label id=""txtDifBastankar"" style=""display: inline-block; width: 100%; text-align: center; line-height: 24px; margin-bottom: 0"">0</label>
                                </div>
                            </div>
                        </div>
                    </div>
                    <div style=""border-bottom: 0; overflow: hidden; padding-top: 0;"">
                    </div>
                </div>
            </div>
        </div>
        <div id=""gridArtiklpopup"" class=""context-menu-container"">
        ");
            // Opens the grid row context menu. Each item's data-key span pairs a key code with the
            // shortcut shown in its text, for example ctrlkey+45 with ctrl+insert and 115 with f4.
            WriteLiteral("    <div>");
#nullable restore
#line 202 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
     Write(translate.GetValue("سطر جدید"));

#line default
#line hidden
#nullable disable
            WriteLiteral("<span data-key=\"ctrlkey+45\">(ctrl+insert)</span></div>\r\n            <div>");
#nullable restore
#line 203 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
             Write(translate.GetValue("حذف سطر"));

#line default
#line hidden
#nullable disable
            WriteLiteral("<span data-key=\"ctrlkey+46\">(ctrl+delete)</span></div>\r\n            <div>");
#nullable restore
#line 204 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
             Write(translate.GetValue("کپی سطر"));

#line default
#line hidden
#nullable disable
            // The first three menu items carry only their data-key spans. The f4, f7, f12 and f11
            // items also call gridContextMenu on mousedown, passing the key name and the event.
            WriteLiteral("<span data-key=\"shiftkey+ctrlkey+45\">(shift+ctrl+insert)</span></div>\r\n            <div onmousedown=\"gridContextMenu(\'f4\',event);\">");
#nullable restore
#line 205 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                      Write(translate.GetValue("تراز کردن سند"));

#line default
#line hidden
#nullable disable
            WriteLiteral("<span data-key=\"115\">(f4)</span></div>\r\n            <div onmousedown=\"gridContextMenu(\'f7\',event);\">");
#nullable restore
#line 206 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                      Write(translate.GetValue("عوض کردن بدهکار بستانکار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("<span data-key=\"118\">(f7)</span></div>\r\n            <div onmousedown=\"gridContextMenu(\'f12\',event);\">");
#nullable restore
#line 207 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                       Write(translate.GetValue("مشاهده گردش"));

#line default
#line hidden
#nullable disable
            WriteLiteral("<span data-key=\"123\">(f12)</span></div>\r\n            <div onmousedown=\"gridContextMenu(\'f11\',event);\">");
#nullable restore
#line 208 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
                                                       Write(translate.GetValue("مشاهده مانده حساب"));

#line default
#line hidden
#nullable disable
            // Closes the page containers. hfMoainList is written outside divMain, so it is present
            // even while the main container is hidden.
            WriteLiteral("<span data-key=\"122\">(f11)</span></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n<input id=\"hfMoainList\" type=\"hidden\"");
            BeginWriteAttribute("value", " value=\"", 24180, "\"", 24249, 1);
#nullable restore
#line 213 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
// Serializes Model.SubsidiaryAccounts to a JSON array for client script. A null collection
// serializes to the text "null". The JSON is HTML-encoded into the attribute, and the browser
// decodes it again when the value is read.
WriteAttributeValue("", 24188, JsonSerializer.Serialize(Model.SubsidiaryAccounts?.ToList()), 24188, 61, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n<input id=\"hfCurrencyList\" type=\"hidden\"");
            BeginWriteAttribute("value", " value=\"", 24295, "\"", 24358, 1);
#nullable restore
#line 214 "D:\builder\New7\Version7\RENNOTIA.Shared.UI\Views\Accounting\InvoiceSave.cshtml"
// hfCurrencyList follows the same pattern for Model.CurrencyList and also ends up as "null" when
// the list is null.
WriteAttributeValue("", 24303, JsonSerializer.Serialize(Model.CurrencyList?.ToList()), 24303, 55, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
            // Defines the "scripts" section with an empty body, so any RenderSection call for
            // "scripts" finds a section but gets no script tags from this page.
            DefineSection("scripts", async() => {
            }
            );
        }
    }
}
#pragma warning restore 1591
