/*
 * Renders the salary treaty-row form page: code and name inputs, two required online combo boxes
 * for an insurance detail account group and a detail account, a save button and a cancel label,
 * plus a "styles" section and a "scripts" section. The inline script reads a "code" query value.
 * When it is present, the script loads that row and later saves it with "/update"; otherwise it
 * saves with "/create". All tag-helper rendering goes through the single
 * __tagHelperExecutionContext field. Each scope Begin must therefore be followed by
 * WriteTagHelperOutputAsync, which ends that scope before the next one opens.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using RENNOTIA.Valtelix.UI;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadata("Identifier", "/Views/Salary/TreatyRowSave.cshtml")]
    internal sealed class Views_Salary_TreatyRowSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        /// <summary>
        /// The id values here must match the case labels in the script's getEventLookupCombo
        /// switch. The script also reads the group combo's selection through
        /// "#cboInsuranceDetailAccountGroup", so renaming either id breaks lookup loading and
        /// filtering.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("id", "cboInsuranceDetailAccountGroup", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_1 = new TagHelperAttribute("field-name", "InsuranceDetailAccountGroupCode", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_2 = new TagHelperAttribute("id", "cboInsuranceDetailAccount", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_3 = new TagHelperAttribute("field-name", "InsuranceDetailAccountId", HtmlAttributeValueStyle.DoubleQuotes);

        /// <summary>
        /// Emitted only through the "styles" section, and adds 15px bottom spacing to every
        /// float-label block on the page.
        /// </summary>
        private const string StylesMarkup =
            "\r\n    <style>\r\n        .has-float-label {\r\n            margin-bottom: 15px;\r\n        }\r\n    </style>\r\n";

        /// <summary>
        /// In the edit path, getTreatyRow fetches api/v2/salary/treatyrow/get and disables the Code
        /// input so the key cannot change. getBody then puts the query code back onto the saved
        /// body. For example, ?code=5 loads row 5 and posts to api/v2/salary/treatyrow/update with
        /// Code "5", while no code posts to .../create. Each request first gets its headers from
        /// getHeader using the url and the JSON body. The account combo copies each item's Id into
        /// Code, so its selected value is an Id, matching field-name InsuranceDetailAccountId. Its
        /// lookup sends the group combo's selected value, or null when none is selected.
        /// </summary>
        private const string TreatyRowScript =
            "\r\n" +
            "        const code = getQuery(\"code\");\r\n" +
            "        const api = \"api/v2/salary/treatyrow\";\r\n" +
            "        $(document).ready(function () {\r\n" +
            "            initial();\r\n" +
            "        });\r\n" +
            "        async function initial() {\r\n" +
            "            if (code) {\r\n" +
            "                await getTreatyRow();\r\n" +
            "            }\r\n" +
            "            $(\"#divMain\").show();\r\n" +
            "            closeLoading();\r\n" +
            "        }\r\n" +
            "        async function save() {\r\n" +
            "            const error = checkValidation('');\r\n" +
            "            if (error) {\r\n" +
            "                showMsgModal(0, error);\r\n" +
            "                return;\r\n" +
            "            }\r\n" +
            "            const body = getBody();\r\n" +
            "            const url = getUrl();\r\n" +
            "            const header = await getHeader(url, JSON.stringify(body));\r\n" +
            "            ajax({\r\n" +
            "                loading: true,\r\n" +
            "                headers: header,\r\n" +
            "                url: url,\r\n" +
            "                data: body,\r\n" +
            "                success: function (result) {\r\n" +
            "                    showMsgModal(2, result.Message);\r\n" +
            "                    refreshParent(\"loadGrid()\");\r\n" +
            "                    closeTopModal();\r\n" +
            "                }\r\n" +
            "            });\r\n" +
            "        }\r\n" +
            "        async function getTreatyRow() {\r\n" +
            "            const body = { code: code };\r\n" +
            "            const url = api + \"/get\";\r\n" +
            "            const header = await getHeader(url, JSON.stringify(body));\r\n" +
            "            let data = {};\r\n" +
            "            await ajax({\r\n" +
            "                headers: header,\r\n" +
            "                url: url,\r\n" +
            "                data: body,\r\n" +
            "                success: function (result) {\r\n" +
            "                    data = result.Data;\r\n" +
            "                }\r\n" +
            "            });\r\n" +
            "            $(\"[data-id='Code']\").prop(\"disabled\", true);\r\n" +
            "            await setJsonValue(data);;\r\n" +
            "        }\r\n" +
            "        async function getEventLookupCombo($combo, search, code) {\r\n" +
            "            code = (code ?? \"\").toString();\r\n" +
            "            var id = $combo.attr('id');\r\n" +
            "            var url = \"\";\r\n" +
            "            var body = null;\r\n" +
            "            switch (id) {\r\n" +
            "                case \"cboInsuranceDetailAccountGroup\":\r\n" +
            "                    url = window.top.api.accounting.detailAccountGroup.getItems;\r\n" +
            "                    body = { search: search, selectedCode: code };\r\n" +
            "                    break;\r\n" +
            "                case \"cboInsuranceDetailAccount\":\r\n" +
            "                    url = window.top.api.accounting.detailAccount.getItems;\r\n" +
            "                    body = { groupCode: $(\"#cboInsuranceDetailAccountGroup\").lookupBuilder().getSelectedValue() || null, search: search, selectedCode: code };\r\n" +
            "                    break;\r\n" +
            "            }\r\n" +
            "            const header = await getHeader(url, JSON.stringify(body));\r\n" +
            "            await ajax({\r\n" +
            "                headers: header,\r\n" +
            "                url: url,\r\n" +
            "                data: body,\r\n" +
            "                loading: false,\r\n" +
            "                success: function (result) {\r\n" +
            "                    result = addRecordCount(result.Data);\r\n" +
            "                    if (id === \"cboInsuranceDetailAccount\") {\r\n" +
            "                        result.forEach(function (item) {\r\n" +
            "                            item.Code = item.Id;\r\n" +
            "                        });\r\n" +
            "                    }\r\n" +
            "                    $combo.lookupBuilder().bindData(result);\r\n" +
            "                }\r\n" +
            "            });\r\n" +
            "        }\r\n" +
            "        function getBody() {\r\n" +
            "            const body = getJsonValue(\"\");\r\n" +
            "            if (code)\r\n" +
            "                body.Code = code;\r\n" +
            "            return body;\r\n" +
            "        }\r\n" +
            "        const getUrl = () => api + (code ? \"/update\" : \"/create\");\r\n" +
            "    ";

        /// <summary>
        /// The runner is stateless across uses. The scope manager is created lazily with this
        /// page's writing-scope callbacks, so nested tag-helper output is buffered rather than
        /// written straight to the response.
        /// </summary>
        private readonly TagHelperRunner __tagHelperRunner = new TagHelperRunner();
        private TagHelperScopeManager __backed__tagHelperScopeManager;
        /// <summary>
        /// Holds whichever tag-helper scope is open. Begin replaces it and End restores it, so two
        /// scopes must not be interleaved.
        /// </summary>
        private TagHelperExecutionContext __tagHelperExecutionContext;

        private TagHelperScopeManager __tagHelperScopeManager =>
            __backed__tagHelperScopeManager ??= new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);

        /// <summary>
        /// Sets the page title, registers the styles section, writes the body, then registers the
        /// scripts section. The main div is written hidden and only shown by the script's initial()
        /// after any existing row has loaded.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            ViewData["Title"] = "TreatyRowSave";

            DefineSection("styles", () =>
            {
                WriteLiteral(StylesMarkup);
                return Task.CompletedTask;
            });

            // The Code input's data-id is the selector the script uses to disable it when editing,
            // so it must stay "Code".
            WriteLiteral("\r\n<div id=\"divMain\" style=\"display:none\">\r\n    <div style=\"padding:20px 30px;\">\r\n        <div class=\"form-card\" style=\"padding:26px 20px!important;margin:0!important;\">\r\n            <div class=\"row no-margin\">\r\n                <div class=\"col-3 col-xs-3 col-sm-3 has-float-label\">\r\n                    <input type=\"text\" class=\"text-control\" data-id=\"Code\" data-mask=\"num\" data-required=\"true\" />\r\n                    <span>");
            Write(translate.GetValue("کد"));
            WriteLiteral("</span>\r\n                </div>\r\n            </div>\r\n            <div class=\"has-float-label\">\r\n                <input type=\"text\" class=\"text-control\" data-id=\"Name\" data-required=\"true\" />\r\n                <span>");
            Write(translate.GetValue("نام"));
            WriteLiteral("</span>\r\n            </div>\r\n            <div>\r\n                ");

            // The group combo is rendered before the account combo because the account lookup
            // filters by the group's current selection.
            await RenderComboBoxAsync("a2137dd1d0b20789735c52a9404a91757b4935adee30bc1851df990ef91ad3e08170",
                __tagHelperAttribute_0, __tagHelperAttribute_1, "گروه تفصیل شرکت بیمه");

            WriteLiteral("\r\n            </div>\r\n            <div>\r\n                ");

            await RenderComboBoxAsync("a2137dd1d0b20789735c52a9404a91757b4935adee30bc1851df990ef91ad3e010656",
                __tagHelperAttribute_2, __tagHelperAttribute_3, "تفصیل شرکت بیمه");

            WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"navbar-fixed-bottom header\">\r\n        <input type=\"button\" class=\"button-accept\"");
            // Writes the button's value attribute with the translated save caption. Its onclick
            // runs the script's save() and returns false so the button triggers no default action.
            BeginWriteAttribute("value", " value=\"", 1468, "\"", 1502, 1);
            WriteAttributeValue("", 1476, translate.GetValue("ثبت"), 1476, 26, false);
            EndWriteAttribute();
            WriteLiteral(" onclick=\"save(); return false;\" />\r\n        <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
            Write(translate.GetValue("انصراف"));
            WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n");

            // The script body is not written directly. It becomes the child content of a script
            // tag processed by the WebOptimizer ScriptTagHelper, and is written when
            // WriteTagHelperOutputAsync renders that tag.
            DefineSection("scripts", async () =>
            {
                WriteLiteral("\r\n    ");
                // The child-content callback writes TreatyRowScript. It runs only if the tag
                // helper leaves the output content unmodified.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", TagMode.StartTagAndEndTag,
                    "a2137dd1d0b20789735c52a9404a91757b4935adee30bc1851df990ef91ad3e014148", () =>
                    {
                        WriteLiteral(TreatyRowScript);
                        return Task.CompletedTask;
                    });
                var scriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(scriptTagHelper);
                await WriteTagHelperOutputAsync();
                WriteLiteral("\r\n");
            });
        }

        /// <summary>
        /// Builds one combo box tag helper. Each property set on the helper is also recorded as an
        /// attribute on the execution context, so the rendered tag and the helper agree. The unique
        /// id string is only passed through to Begin. Both combos on this page are marked online
        /// and required.
        /// </summary>
        private async Task RenderComboBoxAsync(string uniqueId, TagHelperAttribute idAttribute, TagHelperAttribute fieldNameAttribute, string captionKey)
        {
            // The empty child-content callback means the combo contributes no inner markup of its
            // own; everything comes from the ComboBox helper.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("comboBox", TagMode.StartTagAndEndTag, uniqueId, () => Task.CompletedTask);

            var comboBox = CreateTagHelper<global::Utils.ComboBox>();
            __tagHelperExecutionContext.Add(comboBox);

            comboBox.Id = (string)idAttribute.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(idAttribute);
            comboBox.FieldName = (string)fieldNameAttribute.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(fieldNameAttribute);

            // Redirects writes into a buffer, so the translated caption text is captured and
            // returned as the Caption value instead of reaching the page.
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue(captionKey));
            comboBox.Caption = EndWriteTagHelperAttribute();
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", comboBox.Caption, HtmlAttributeValueStyle.DoubleQuotes);

            comboBox.Online = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("online", comboBox.Online, HtmlAttributeValueStyle.DoubleQuotes);
            comboBox.Required = true;
            // Minimized style renders "required" as a bare attribute without a value.
            __tagHelperExecutionContext.AddTagHelperAttribute("required", comboBox.Required, HtmlAttributeValueStyle.Minimized);

            await WriteTagHelperOutputAsync();
        }

        /// <summary>
        /// Runs the helpers attached to the current context. If none set content, it executes the
        /// child-content callback given to Begin to fill the output. It then writes the result and
        /// ends the scope. Calling it without a preceding Begin would use a stale or null context.
        /// </summary>
        private async Task WriteTagHelperOutputAsync()
        {
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Skipping this check would overwrite content that a helper such as the script helper
            // has already produced.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End hands back the outer scope's context, keeping the shared field consistent for
            // the next Begin.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }

        #nullable restore
        /// <summary>
        /// Injected page services. Of these, translate is used for every caption and label on this
        /// page, and the others are only available to the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = default!;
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<object> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
