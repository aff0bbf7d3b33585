/*
 * Renders the wallet add-and-edit form: a bank-account combo box, wallet name, a read-only
 * currency field, a wallet type select and a summary, followed by accept and cancel controls. Each
 * visible label comes from the injected translate service. The bank-account combo and the type
 * option are rendered through tag helpers, each wrapped in a begin, run, write, end sequence on
 * one shared execution context. Styles and an inline script go into named sections for the layout.
 * In the browser the script reads a code from the query string, loads that wallet if the code is
 * set, and on save calls the update or create endpoint, then refreshes the parent grid and closes
 * the modal.
 */
#pragma warning disable 1591

#pragma warning restore 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models.ViewModels;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Common;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using System.Text.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Kernel;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Pairs the view and its imports file with SHA-256 checksums of their source text, so a
    /// changed source can be told apart from the one this class was built from.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"16bcf24704d159bab952d450545fbe3598842a0b9eab634c192fd116f59b682e", @"/Views/Treasury/WalletSave.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Treasury/WalletSave.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Treasury_WalletSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Holds the context of whichever tag helper element is being rendered; each Begin replaces
        /// it and each End restores the previous one, so the sections below can reuse the same
        /// field.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the rendered caption text between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute before it is copied onto the combo box.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use rather than in the initializer because it takes the page's
        /// StartTagHelperWritingScope and EndTagHelperWritingScope methods; later reads get the
        /// same instance.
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
        /// One runner serves every tag helper element on the page; it runs the helpers attached to
        /// the current execution context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Utils.ComboBox __Utils_ComboBox;
        /// <summary>
        /// Static attribute instances are shared by every render; they carry both the value
        /// assigned to the helper property and the attribute recorded on the context.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", "cboBankAccount", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("field-name", "BankAccountCode", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper;
        /// <summary>
        /// The only option of the type select uses this value, so the Type field can take no other
        /// value.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("value", "100", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page body in document order and registers the styles and scripts sections;
        /// section bodies run later, when the layout renders them.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 3 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
            
    // The layout can read this title from ViewData.
    ViewData["Title"] = "WalletSave";
    // The user token travels in a request header and is read through the static context manager,
    // not through the injected httpContextAccessor.
    var userToken = Utils.ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
    TGn_LoginInfo LoginInfo;
    // Deserialization runs only when the header is non-empty and starts with a brace, so a token
    // that is not a JSON object is never handed to JsonSerializer.
    if (userToken.IsNotEmpty() && userToken.StartsWith("{")) LoginInfo = JsonSerializer.Deserialize<TGn_LoginInfo>(userToken);

#line default
#line hidden
#nullable disable
            // A section defined here must be rendered or ignored by the layout; ASP.NET Core
            // raises an error for a defined section that is never rendered.
            DefineSection("styles", async() => {
                WriteLiteral(@"
    <style>
        .has-float-label {
            margin-bottom: 18px;
        }

        .copy-toast {
            display: none;
            position: absolute;
            top: 29px;
            left: 24px;
            width: 190px;
            color: #fff;
            padding: 10px 0;
            border-radius: 4px;
            background-color: #000;
            z-index: 9;
            text-align: center;
        }

    </style>
");
            }
            );
            // divMain starts hidden; the script's initial function shows it only after any wallet
            // data has been loaded into the fields.
            WriteLiteral("<div style=\"padding:20px 30px;display:none\" id=\"divMain\">\r\n    <div class=\"form-card\" style=\"padding:26px!important;margin:0!important;\">\r\n        ");
            // Opens a tag helper scope for the comboBox element with an empty body; the matching
            // End comes after the output is written.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("comboBox", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "16bcf24704d159bab952d450545fbe3598842a0b9eab634c192fd116f59b682e7437", async() => {
            }
            );
            __Utils_ComboBox = CreateTagHelper<global::Utils.ComboBox>();
            __tagHelperExecutionContext.Add(__Utils_ComboBox);
            // Each property is set on the helper and also recorded on the context as an attribute,
            // so the helper sees typed values while the output still knows the attribute list.
            __Utils_ComboBox.Id = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __Utils_ComboBox.Required = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("required", __Utils_ComboBox.Required, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.Online = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("online", __Utils_ComboBox.Online, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.FieldName = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // The caption is rendered into a buffer instead of the response, and the buffered text
            // then becomes the string value of Caption.
            BeginWriteTagHelperAttribute();
#nullable restore
#line 10 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
// WriteLiteral puts the translated text into the buffer without HTML encoding, unlike the Write
// calls used for the labels further down.
WriteLiteral(translate.GetValue("نام حساب بانکی"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_ComboBox.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_ComboBox.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.Tabindex = 1;
            __tagHelperExecutionContext.AddTagHelperAttribute("tabindex", __Utils_ComboBox.Tabindex, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Running the helpers fills Output; if none of them replaced its content, the
            // element's own body is rendered into it before writing.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End returns the enclosing context, null at this level, which the next Begin
            // overwrites.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Each input is matched to its data field by data-id, which the script's getJsonValue
            // and setJsonValue are given no other way to locate.
            WriteLiteral("\r\n        <div class=\"has-float-label\">\r\n            <input type=\"text\" id=\"txtName\" data-required=\"true\" data-id=\"Name\" class=\"text-control\" tabindex=\"2\" />\r\n            <span>");
#nullable restore
#line 16 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
             Write(translate.GetValue("نام کیف پول"));

#line default
#line hidden
#nullable disable
            // The currency input is disabled because onBankAccountChange fills it from the
            // selected bank account.
            WriteLiteral("</span>\r\n        </div>\r\n        <div class=\"has-float-label\">\r\n            <input type=\"text\" data-id=\"CurrencyTypeName\" class=\"text-control\" disabled=\"disabled\" tabindex=\"3\" />\r\n            <span>");
#nullable restore
#line 20 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
             Write(translate.GetValue("نوع ارز"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n        </div>\r\n        <div class=\"has-float-label container-pos\" data-pos-type=\"1\">\r\n            <select class=\"text-control\" data-id=\"Type\" tabindex=\"6\">\r\n                ");
            // The option body writes its translated text when the scope's content is rendered
            // after the helper runs.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "16bcf24704d159bab952d450545fbe3598842a0b9eab634c192fd116f59b682e11582", async() => {
#nullable restore
#line 24 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
                Write(translate.GetValue("کیف پول قیاس"));

#line default
#line hidden
#nullable disable
            }
            );
            // OptionTagHelper gets only its value here; with no select tag helper around it,
            // nothing else is set on it.
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </select>\r\n            <span>");
#nullable restore
#line 26 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
             Write(translate.GetValue("نوع کیف پول"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n        </div>\r\n        <div class=\"has-float-label\" style=\"margin-bottom:0 !important\">\r\n            <textarea class=\"textarea-control\" rows=\"5\" data-id=\"Summary\" style=\"resize: none;\" tabindex=\"8\"></textarea>\r\n            <span>");
#nullable restore
#line 30 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
             Write(translate.GetValue("توضیحات"));

#line default
#line hidden
#nullable disable
            // The accept button calls save; the cancel label closes the top modal without saving.
            WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n</div>\r\n<div class=\"navbar-fixed-bottom header\">\r\n    <button class=\"button-accept\" onclick=\"save()\" type=\"button\" tabindex=\"9\">");
#nullable restore
#line 34 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
                                                                             Write(translate.GetValue("ثبت"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</button>\r\n    <label class=\"label-cancel\" onclick=\"closeTopModal();\" tabindex=\"10\">");
#nullable restore
#line 35 "C:\Gheyas\RENNOTIA.Gheyas.UI\Views\Treasury\WalletSave.cshtml"
                                                                      Write(translate.GetValue("لغو"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
</div>




");
            // Script section; its script tag is processed by the WebOptimizer tag helper before
            // being written.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "16bcf24704d159bab952d450545fbe3598842a0b9eab634c192fd116f59b682e14722", async() => {
                    // The unary plus turns the query value into a number; a missing or non-numeric
                    // code becomes 0 or NaN, both falsy, so the page opens in create mode and
                    // skips getWallet.
                    WriteLiteral(@"
        const code = +getQuery(""code"");
        $(document).ready(function () {
            $(""#cboBankAccount"").lookupBuilder().onChanged(function () {
                onBankAccountChange();
            });
            initial();
        });
        async function initial() {
            if (code) {
                const data = await getWallet();
                await setJsonValue(data);
            }
            $(""#divMain"").show();
            closeLoading();
        }
        async function getWallet() {
            let data;
            const url = window.top.api.treasury.wallet.get;
            const body = { code: code };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = result.Data;
                }
            });
            return data;
        }
        async fun");
                    // The script text is split over consecutive WriteLiteral calls, some mid-word;
                    // they write back to back, so the browser receives one unbroken script.
                    WriteLiteral(@"ction save() {
            const exceptionText = checkValidation('');
            if (exceptionText) {
                showMsgModal(0, exceptionText);
                return;
            }
            const result = code ? await updateWallet() : await createWallet();
            showMsgModal(2, result.Message);
            refreshParent('loadGrid()');
            closeTopModal();
        }
        async function updateWallet() {
            let data;
            const url = window.top.api.treasury.wallet.update;
            const body = getJsonValue();
            body.Code = code;
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = result;
                }
            });
            return data;
        }
        async function createWallet() {
            let data;
            ");
                    // getEventLookupCombo appends a pipe and the currency name to each item Code
                    // before binding, so the selected value carries both: Code 12 with currency
                    // name X becomes "12|X".
                    WriteLiteral(@"const url = window.top.api.treasury.wallet.create;
            const body = getJsonValue();
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = result;
                }
            });
            return data;
        }
        async function getEventLookupCombo($combo, search, code = """") {
            code = (code ?? """").toString();
            const data = await getBankAccountItems(search, code);
            data.forEach(function (item) {
                item.Code += ""|"" + item.CurrencyTypeName;
            });
            $combo.lookupBuilder().bindData(data);
        }
        async function getBankAccountItems(search, selectedCode) {
            let data;
            const url = window.top.api.treasury.bankAccount.getItems;
            const body = { search, selectedCode, currencyTypeCo");
                    // onBankAccountChange splits the selected value on the pipe and writes element
                    // 1 to the currency input; for "12|X" that is "X".
                    WriteLiteral(@"de: 9999 };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = addRecordCount(result.Data);
                }
            });
            return data;
        }
        function onBankAccountChange() {
            const bankAccount = $(""#cboBankAccount"").lookupBuilder().getSelectedValue();
            $(""[data-id='CurrencyTypeName']"").val(bankAccount.split(""|"")[1]);
        }
        
    ");
                }
                );
                // The script helper is attached with no attributes set and runs in the same begin,
                // run, write, end order as the form helpers.
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                // Ends the section with a line break after the closing script tag.
                WriteLiteral("\r\n");
            }
            );
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties with this attribute are filled before ExecuteAsync runs; each starts as
        /// default! until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = default!;
        /// <summary>
        /// translate.GetValue supplies every visible label and the combo caption from a text key,
        /// so it must be set before rendering.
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
#pragma warning restore 1591
