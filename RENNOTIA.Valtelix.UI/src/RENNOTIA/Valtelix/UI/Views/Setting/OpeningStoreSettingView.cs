/*
 * Renders a settings form whose body depends on the "type" query value. Type 1 shows one online
 * combo box, type 2 shows a select with two options, and any other value shows three combo boxes.
 * A submit button calls the embedded script's save(), which posts the chosen values as a config
 * list. Every tag helper goes through the same cycle on a shared scope manager: begin a scope,
 * create and configure the helper, then run it in RunTagHelperAsync, which writes the output and
 * ends the scope. Nested helpers such as options inside the select therefore open and close within
 * their parent's scope.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.Hosting;
using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
using Microsoft.AspNetCore.Razor.TagHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.UI.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Utils;

[assembly: RazorCompiledItem(typeof(RENNOTIA.Valtelix.UI.Views.Setting.OpeningStoreSettingView), "mvc.1.0.view", "/Views/Setting/OpeningStoreSetting.cshtml")]

namespace RENNOTIA.Valtelix.UI.Views.Setting
{
    [RazorCompiledItemMetadata("Identifier", "/Views/Setting/OpeningStoreSetting.cshtml")]
    internal sealed class OpeningStoreSettingView : RazorPage<List<ConfigParamModel>>
    {
        /// <summary>
        /// save() builds one {Param, Value} pair per .system-lookup-control and per select element,
        /// reading Param from data-id. getEventLookupCombo picks the endpoint by combo id and
        /// returns without a request for unknown ids. It also normalises code, so undefined becomes
        /// "" and 5 becomes "5". Its success handler keeps rows with StateInOut 1 for the added
        /// combo and -1 for the reduced combo, and rows with ParentCode 15 for the transfer combo.
        /// getCorrespondentItems returns undefined unless its success callback has run.
        /// </summary>
        private const string PageScript =
            "\r\n        function save() {\r\n" +
            "            var model = [];\r\n" +
            "            $(\".system-lookup-control\").each(function () {\r\n" +
            "                model.push({ Param: $(this).attr(\"data-id\"), Value: $(this).lookupBuilder().getSelectedValue() });\r\n" +
            "            });\r\n" +
            "            $(\"select\").each(function () {\r\n" +
            "                model.push({ Param: $(this).attr(\"data-id\"), Value: $(this).val() });\r\n" +
            "            });\r\n" +
            "            ajax({\r\n" +
            "                loading: true,\r\n" +
            "                url: \"GeneralApi/SetConfigArray\",\r\n" +
            "                data: { configList: model },\r\n" +
            "                success: function (result) {\r\n" +
            "                    showMsgModal(2, window.top.settingsSaved);\r\n" +
            "                    closeTopModal();\r\n" +
            "                }\r\n" +
            "            });\r\n" +
            "        }\r\n" +
            "\r\n" +
            "        async function getEventLookupCombo($combo, search, code) {\r\n" +
            "            code = code?.toString();\r\n" +
            "            var id = $combo.attr(\"id\");\r\n" +
            "            var url = \"\";\r\n" +
            "            var data = null;\r\n" +
            "            if (!code)\r\n" +
            "                code = \"\";\r\n" +
            "            code = code.toString();\r\n" +
            "            switch (id) {\r\n" +
            "                case \"cboOpeningStoreCustomer\":\r\n" +
            "                    url = \"api/v2/general/correspondent/getitems\";\r\n" +
            "                    data = { isActive: true,search: search, selectedCode: code,isAudience:false };\r\n" +
            "                    break;\r\n" +
            "                case \"cboAddedStoreType\": case \"cboReducedStoreType\": case \"cboStoreTypeIn\" :\r\n" +
            "                    url = \"SaleApi/GetDocumentTypeList\";\r\n" +
            "                    data = { state: 2, pageNo: 1, selectedCode: code, search: search };\r\n" +
            "                    break;\r\n" +
            "            }\r\n" +
            "            if (url === \"\")\r\n" +
            "                return;\r\n" +
            "            await ajax({\r\n" +
            "                url: url,\r\n" +
            "                loading: false,\r\n" +
            "                data: data,\r\n" +
            "                success: function (result) {\r\n" +
            "                    if (id === \"cboAddedStoreType\" )\r\n" +
            "                        result = result.filter(x => x.StateInOut === 1)\r\n" +
            "                    if (id === \"cboReducedStoreType\")\r\n" +
            "                        result = result.filter(x => x.StateInOut === -1)\r\n" +
            "                    if (id === \"cboStoreTypeIn\")\r\n" +
            "                        result = result.filter(x => x.ParentCode === 15)\r\n" +
            "                    if (id === \"cboOpeningStoreCustomer\")\r\n" +
            "                        result = addRecordCount(result.Data);\r\n" +
            "                    $combo.lookupBuilder().bindData(result);\r\n" +
            "                }\r\n" +
            "            });\r\n" +
            "        }\r\n" +
            "\r\n" +
            "        async function getCorrespondentItems(search, selectedCode, params) {\r\n" +
            "            let data;\r\n" +
            "            const url = window.top.api.general.correspondent.getItems;\r\n" +
            "            const body = { search, selectedCode, ...params ,isAudience:false};\r\n" +
            "            const header = await getHeader(url, JSON.stringify(body));\r\n" +
            "            await ajax({\r\n" +
            "                headers: header,\r\n" +
            "                url: url,\r\n" +
            "                data: body,\r\n" +
            "                success: function (result) {\r\n" +
            "                    data = addRecordCount(result.Data);\r\n" +
            "                }\r\n" +
            "            });\r\n" +
            "            return data;\r\n" +
            "        }\r\n" +
            "    ";

        /// <summary>
        /// One runner is shared by every tag helper on the page, since RunTagHelperAsync always
        /// uses this instance.
        /// </summary>
        private readonly TagHelperRunner _tagHelperRunner = new TagHelperRunner();
        /// <summary>
        /// Created on first use by ScopeManager, never directly.
        /// </summary>
        private TagHelperScopeManager _scopeManager;

        [RazorInject]
        public IHttpContextAccessor httpContextAccessor { get; private set; }

        /// <summary>
        /// Supplies the texts for combo captions, option labels, the select's caption span and the
        /// button value.
        /// </summary>
        [RazorInject]
        public ITranslate translate { get; private set; }

        /// <summary>
        /// Used only to build the asp-for expression for the type 2 select.
        /// </summary>
        [RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }

        [RazorInject]
        public IUrlHelper Url { get; private set; }

        [RazorInject]
        public IViewComponentHelper Component { get; private set; }

        [RazorInject]
        public IJsonHelper Json { get; private set; }

        [RazorInject]
        public IHtmlHelper<List<ConfigParamModel>> Html { get; private set; }

        /// <summary>
        /// The manager is bound to the page's writing-scope callbacks, so each Begin must be
        /// matched by exactly one End. RunTagHelperAsync makes that End call.
        /// </summary>
        private TagHelperScopeManager ScopeManager =>
            _scopeManager ??= new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);

        /// <summary>
        /// The styles section, body and scripts section are emitted in sequence. The body branches
        /// only on the type query value.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The margin applies to has-float-label, which only the type 2 select wrapper uses.
            DefineSection("styles", () =>
            {
                WriteLiteral("\r\n    <style>\r\n        .has-float-label {\r\n            margin-bottom: 26px;\r\n        }\r\n    </style>\r\n");
                return Task.CompletedTask;
            });
            WriteLiteral("<div class=\"col-sm-12 no-padding\">\r\n    <div class=\"form-card\" style=\"padding-bottom: 20px;padding-top:32px;height:240px\">\r\n");
            // The comparison is by string, so a missing or unrecognised type, for example "3",
            // falls through to the three-combo branch.
            if (ContextManager.GetQuery("type") == "1")
            {
                WriteLiteral("            <div class=\"col-sm-12\">\r\n                ");
                // ViewBag members are cast to object so the awaited call is bound statically
                // rather than dispatched dynamically.
                await WriteComboBoxAsync("cboOpeningStoreCustomer", "ThStartDocAnbar", "طرف حساب افتتاحیه انبار",
                    (object)ViewBag.OpeningStoreCustomerName, (object)ViewBag.OpeningStoreCustomer);
                WriteLiteral("\r\n            </div>\r\n");
            }
            else if (ContextManager.GetQuery("type") == "2")
            {
                // The dynamic ViewBag value is copied to a local so the model lambda below can
                // capture it. The asp-for expression then evaluates to this value instead of a
                // model property.
                object rialStoreType = ViewBag.RialStoreType;
                WriteLiteral("            <div class=\"col-sm-12 has-float-label\">\r\n                ");
                // The option content runs only when the select helper asks for its child content.
                // This happens inside RunTagHelperAsync, so the option scopes nest inside this
                // one.
                var select = ScopeManager.Begin("select", TagMode.StartTagAndEndTag, NewId(), async () =>
                {
                    WriteLiteral("\r\n                    ");
                    await WriteOptionAsync("0", "روش میانگین");
                    WriteLiteral("\r\n                    ");
                    await WriteOptionAsync("1", "روش فایفو");
                    WriteLiteral("\r\n                ");
                });
                // The helper is added before its attributes are set. For must be assigned before
                // the run, because SelectTagHelper reads it to decide which option is selected.
                var selectTagHelper = CreateTagHelper<SelectTagHelper>();
                select.Add(selectTagHelper);
                // save() uses this data-id as the Param name for the select's value.
                select.AddHtmlAttribute(new TagHelperAttribute("data-id", new HtmlString("AnbarReyaliType"), HtmlAttributeValueStyle.DoubleQuotes));
                select.AddHtmlAttribute(new TagHelperAttribute("class", new HtmlString("text-control"), HtmlAttributeValueStyle.DoubleQuotes));
                selectTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, model => rialStoreType);
                select.AddTagHelperAttribute("asp-for", selectTagHelper.For, HtmlAttributeValueStyle.DoubleQuotes);
                await RunTagHelperAsync(select);
                WriteLiteral("\r\n                <span>");
                Write(translate.GetValue("روش محاسبه ریالی انبار"));
                WriteLiteral("</span>\r\n            </div>\r\n");
            }
            else
            {
                WriteLiteral("            <div class=\"col-sm-12\">\r\n                ");
                await WriteComboBoxAsync("cboAddedStoreType", "AnbarSanadMoadelEzafiAnbar", "سند معادل مغایرت اضافی انبار",
                    (object)ViewBag.AddedTypeName, (object)ViewBag.AddedTypeCode);
                WriteLiteral("\r\n            </div>\r\n            <div class=\"col-sm-12\" style=\"margin-top:7px\">\r\n                ");
                await WriteComboBoxAsync("cboReducedStoreType", "AnbarSanadMoadelKasrAnbar", "سند معادل مغایرت کسر انبار",
                    (object)ViewBag.ReducedTypeName, (object)ViewBag.ReducedTypeCode);
                WriteLiteral("\r\n            </div>\r\n            <div class=\"col-sm-12\" style=\"margin-top:7px\">\r\n                ");
                await WriteComboBoxAsync("cboStoreTypeIn", "AnbarSanadMoadelEnteghalAnbar", "سند معادل ورود انتقال بین انبار",
                    (object)ViewBag.StoreTransferTypeName, (object)ViewBag.StoreTransferTypeCode);
                WriteLiteral("\r\n            </div>\r\n");
            }
            // The button has no form post. It only calls save() from PageScript.
            WriteLiteral("    </div>\r\n</div>\r\n<div class=\"col-sm-12 navbar-fixed-bottom header\">\r\n    <input type=\"button\" class=\"button-accept\" onclick=\"save(); return false;\"");
            WriteLiteral(" value=\"");
            Write(translate.GetValue("ثبت"));
            WriteLiteral("\"");
            WriteLiteral(" />\r\n</div>\r\n\r\n");
            // The page script is wrapped in a script tag and passed through the WebOptimizer
            // script tag helper rather than written raw.
            DefineSection("scripts", async () =>
            {
                WriteLiteral("\r\n    ");
                var script = ScopeManager.Begin("script", TagMode.StartTagAndEndTag, NewId(), () =>
                {
                    WriteLiteral(PageScript);
                    return Task.CompletedTask;
                });
                script.Add(CreateTagHelper<WebOptimizer.Taghelpers.ScriptTagHelper>());
                await RunTagHelperAsync(script);
                WriteLiteral("\r\n");
            });
        }

        /// <summary>
        /// Each value is set both on the ComboBox helper and as a tag helper attribute in the
        /// execution context, so the rendered attributes match the helper's properties. The combo
        /// has no child content. Convert.ToString turns a null ViewBag value into an empty string
        /// and a number such as 12 into "12". The caption falls back to empty when the translation
        /// is null.
        /// </summary>
        private async Task WriteComboBoxAsync(string id, string fieldName, string captionKey, object defaultText, object defaultValue)
        {
            var context = ScopeManager.Begin("comboBox", TagMode.StartTagAndEndTag, NewId(), () => Task.CompletedTask);
            var comboBox = CreateTagHelper<ComboBox>();
            context.Add(comboBox);
            comboBox.Id = id;
            context.AddTagHelperAttribute("id", id, HtmlAttributeValueStyle.DoubleQuotes);
            comboBox.FieldName = fieldName;
            context.AddTagHelperAttribute("field-name", fieldName, HtmlAttributeValueStyle.DoubleQuotes);
            comboBox.Caption = translate.GetValue(captionKey) ?? string.Empty;
            context.AddTagHelperAttribute("caption", comboBox.Caption, HtmlAttributeValueStyle.DoubleQuotes);
            comboBox.Online = true;
            context.AddTagHelperAttribute("online", comboBox.Online, HtmlAttributeValueStyle.DoubleQuotes);
            comboBox.DefaultText = Convert.ToString(defaultText);
            context.AddTagHelperAttribute("default-text", comboBox.DefaultText, HtmlAttributeValueStyle.DoubleQuotes);
            comboBox.DefaultValue = Convert.ToString(defaultValue);
            context.AddTagHelperAttribute("default-value", comboBox.DefaultValue, HtmlAttributeValueStyle.DoubleQuotes);
            await RunTagHelperAsync(context);
        }

        /// <summary>
        /// The option value is a literal such as "0" or "1". Its text is translated only when the
        /// option's child content is executed.
        /// </summary>
        private async Task WriteOptionAsync(string value, string textKey)
        {
            var option = ScopeManager.Begin("option", TagMode.StartTagAndEndTag, NewId(), () =>
            {
                Write(translate.GetValue(textKey));
                return Task.CompletedTask;
            });
            var optionTagHelper = CreateTagHelper<OptionTagHelper>();
            option.Add(optionTagHelper);
            optionTagHelper.Value = value;
            option.AddTagHelperAttribute("value", value, HtmlAttributeValueStyle.DoubleQuotes);
            await RunTagHelperAsync(option);
        }

        /// <summary>
        /// The runner first runs every attached helper. If none of them set the content, the child
        /// content lambda is executed to fill it, and the result is written to the page. End must
        /// come last, after the write. Otherwise a nested scope, such as an option inside the
        /// select, would close its parent's scope too early.
        /// </summary>
        private async Task RunTagHelperAsync(TagHelperExecutionContext context)
        {
            await _tagHelperRunner.RunAsync(context);
            if (!context.Output.IsContentModified)
                await context.SetOutputContentAsync();
            Write(context.Output);
            ScopeManager.End();
        }

        /// <summary>
        /// Each call yields a fresh id of 32 hex digits with no hyphens. The scope manager uses it
        /// to tell one tag helper instance from another.
        /// </summary>
        private static string NewId() => Guid.NewGuid().ToString("N");
    }
}
