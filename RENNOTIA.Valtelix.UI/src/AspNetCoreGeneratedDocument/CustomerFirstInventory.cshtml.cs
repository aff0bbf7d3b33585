/*
 * Renders the page for entering a customer's opening balances: a document-date field, an editable
 * grid of Moain rows with debit and credit amounts, a submit button, a cancel label, and a script
 * section that drives the grid in the browser. ExecuteAsync writes the markup top to bottom. It
 * nests tag helper scopes for the grid, its columns and its edit templates. Each scope is opened
 * with Begin, run, written and closed with End, so the shared execution-context field always
 * refers to the innermost open tag. The script reads the customer code, Tafsil group and shop flag
 * from the query string, loads the Moain list and then the existing opening document, and only
 * then shows the hidden main panel. Saving posts the kept rows with the date, refreshes the opener
 * and closes the modal.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    using Utils;

    /// <summary>
    /// Identifier ties this class to the view path. The two checksum attributes hold SHA-256 hashes
    /// of the view and of the imports file it depends on, so a changed source can be detected.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/General/CustomerFirstInventory.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c", @"/Views/General/CustomerFirstInventory.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_General_CustomerFirstInventory : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Holds the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. It is reused for every caption, so each value must be copied
        /// into its helper before the next capture overwrites it.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning disable 1998
        /// <summary>
        /// Produces the whole page in document order. The body of each tag helper is passed as a
        /// lambda, and that lambda runs only when the helper's content is rendered, not at the
        /// point where Begin is called.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewData["Title"] = "CustomerFirstInventory";

            // The main panel starts with display:none, and the script shows it only after both
            // data loads finish, so the user never sees an empty grid. The date input is marked
            // required and uses the full-date mask.
            WriteLiteral("<div class=\"col-sm-12\" style=\"padding:15px;display:none\" id=\"divMain\">\r\n    <div class=\"col-sm-12 form-card\" style=\"padding:15px !important;margin:0 !important;\">\r\n        <div class=\"col-sm-12 no-padding-right\">\r\n            <div class=\"row no-margin\">\r\n                <div class=\"col-sm-3 no-padding-right has-float-label\">\r\n                    <input type=\"text\" id=\"txtDate\" data-required=\"true\" class=\"text-control\" data-mask=\"full-date\" tabindex=\"8\" />\r\n                    <span>");
            // Every visible label goes through the injected translate service, keyed by the
            // source-language text.
            Write(translate.GetValue("تاریخ سند"));

            WriteLiteral("</span>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-12 no-padding\" style=\"height: calc(100vh - 148px)\">\r\n            ");
            // Opens the outermost grid scope. Its columns and edit templates are rendered inside
            // this lambda, so they become child content of the grid helper.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c8231", async() => {
                WriteLiteral("\r\n                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c8533", async() => {
                    WriteLiteral("\r\n                    ");
                    // A column has no body, so its lambda is empty. The CS1998 warning for async
                    // lambdas without await is suppressed around this method for that reason.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c8846", async() => {
                    }
                    );
                    // Each column gets a fresh GridViewColumn instance. The field only points at
                    // the latest one, so the properties set below apply to this column alone.
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    // Name comes from a static attribute object. That same object is also
                    // registered on the context so that the tag's output keeps the attribute.
                    __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_0.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                    // The caption is rendered into a temporary writing scope, so the translated
                    // text is returned as a string instead of going to the page.
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("کد معین"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();

                     __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;

                    // The caption is re-registered as an attribute so that the tag helper output
                    // and any later helper can see it.
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Column widths are fixed numbers. For the first column, the Moain code gets
                    // 90, the name 260, and debit and credit 100 each.
                    __Utils_GridViewColumn.Width = 90;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Runs every helper attached to the current context. A helper may replace the
                    // output or leave it as it is.
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    // If no helper supplied content, the child lambda is executed to fill the
                    // output. For these empty column bodies, that adds nothing.
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    // End pops this scope and returns the parent context. Without it, the next
                    // Begin would nest inside the column instead of beside it.
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    // The second column binds MoainName. The script fills this cell from the Moain
                    // list whenever a code is entered.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c11132", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_1.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("عنوان معین"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();

                     __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;

                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 260;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    // Debit column. The script clears Credit in the same row when a positive debit
                    // is entered.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c13424", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_2.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("بدهکار"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();

                     __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;

                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 100;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    // Credit column. It mirrors Debit, so entering a positive credit sets Debit to
                    // zero.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c15711", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_3.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("بستانکار"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();

                     __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;

                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 100;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                }
                );
                // The columns helper is created after its lambda is defined. Its RunAsync and the
                // content step below execute the four column scopes written above.
                __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                ");
                // The edit template holds one input template per column, listed in the same order
                // as the columns.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("editTemplate", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c18666", async() => {
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("template", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c18985", async() => {
                        // This combo is filled from moainList through the grid's combo-data
                        // callback registered in the script.
                        WriteLiteral("\r\n                        <select id=\"cboStore\" data-online=\"true\" class=\"system-combo-control\">\r\n                        </select>\r\n                    ");
                    }
                    );
                    __Utils_GridViewTemplate = CreateTagHelper<global::Utils.GridViewTemplate>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewTemplate);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("template", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c20174", async() => {
                        WriteLiteral("\r\n                        <input type=\"text\" class=\"text-control\" />\r\n                    ");
                    }
                    );
                    __Utils_GridViewTemplate = CreateTagHelper<global::Utils.GridViewTemplate>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewTemplate);
                    // The second template's input is disabled, so the name cell can't be typed
                    // into and is set only from the Moain lookup.
                    __Utils_GridViewTemplate.Disabled = true;
                    __tagHelperExecutionContext.AddTagHelperAttribute("disabled", __Utils_GridViewTemplate.Disabled, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("template", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c21759", async() => {
                        // The two price-masked inputs follow, in the same order as the Debit and
                        // Credit columns.
                        WriteLiteral("\r\n                        <input type=\"text\" class=\"text-control\" data-mask=\"price\" />\r\n                    ");
                    }
                    );
                    __Utils_GridViewTemplate = CreateTagHelper<global::Utils.GridViewTemplate>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewTemplate);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("template", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c22901", async() => {
                        WriteLiteral("\r\n                        <input type=\"text\" class=\"text-control\" data-mask=\"price\" />\r\n                    ");
                    }
                    );
                    __Utils_GridViewTemplate = CreateTagHelper<global::Utils.GridViewTemplate>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewTemplate);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                }
                );
                // The edit-template helper runs after its four child templates have been defined
                // in its lambda.
                __Utils_GridViewEditTemplate = CreateTagHelper<global::Utils.GridViewEditTemplate>();
                __tagHelperExecutionContext.Add(__Utils_GridViewEditTemplate);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n            ");
            }
            );
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
            // The id gridFirstInventory is the selector the script uses to attach gridBuilder.
            // Changing one without the other breaks the page.
            __Utils_GridView.Id = (string)__tagHelperAttribute_4.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            BeginWriteTagHelperAttribute();
            // The grid caption is the translated title followed by a literal space, both captured
            // into the same buffer.
            WriteLiteral(translate.GetValue("موجودی اول دوره"));
            WriteLiteral(" ");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();

                 __Utils_GridView.Caption = __tagHelperStringValueBuffer;

                __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                // Turning on ExportExcel lets the grid offer export. Its clicks reach
                // exportSampleExcel in the script.
                __Utils_GridView.ExportExcel = true;
                __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                // Closes the grid's containers and starts the fixed bottom bar that holds the
                // submit button and the cancel label.
                WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n<div class=\"col-sm-12 navbar-fixed-bottom header\">\r\n    <input type=\"button\" id=\"btnSubmit\" class=\"button-accept\"");
            // Starts a value attribute. The offsets are positions in the view source, and the
            // final 1 says that one value part follows, which is the single WriteAttributeValue
            // below.
            BeginWriteAttribute("value", " value=\"", 2216, "\"", 2276, 1);
WriteAttributeValue("", 2224, translate.GetValue("ثبت اطلاعات افتتاحیه اول دوره"), 2224, 52, false);

            EndWriteAttribute();
            // The button calls save(), and the label calls closeTopModal, which is not defined in
            // this file.
            WriteLiteral(" onclick=\"save()\" style=\"width:166px;\" />\r\n    <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
            Write(translate.GetValue("انصراف"));

            WriteLiteral("</label>\r\n</div>\r\n");
            // Registers the scripts section. The layout decides where it appears, and its lambda
            // runs only when the layout renders it.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n");
                // Wraps the inline script in the WebOptimizer script tag helper. The whole script
                // is written as literal text chunks across the next calls.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2d8cbe22a7089c4b3df5a446aa483b57677347d36c0a382eaa8541eeda458a5c27671", async() => {
                    // Script state: moainList is filled by getMoainLinkedTafsilGroup, gridBuilder
                    // by the ready handler, and customerCode from the code query parameter. Import
                    // sends XML to importXml. Any other type posts the base64 file with the key
                    // CustomerFirstInventory and loads what the server returns into the grid.
                    WriteLiteral("\r\n    var moainList = [];\r\n    var gridBuilder;\r\n    var customerCode = getQuery(\"code\");\r\n    $(document).ready(function () {\r\n        gridBuilder = $(\"#gridFirstInventory\").gridBuilder();\r\n        gridBuilder.onExportClick(exportSampleExcel);\r\n        gridBuilder.onGetComboData(getGridComboData);\r\n        gridBuilder.onCellChanged(gridCellChanged);\r\n        gridBuilder.onSetMaskEdit(setEventMaskEdit);\r\n        gridBuilder.onCellBeforeLostFocus(gridCellBeforeLostFocus);\r\n        gridBuilder.onImportClick(function (gridId, type, base64) {\r\n            if (type === \"importXml\") {\r\n                importXml(gridId, base64);\r\n            }\r\n            else {\r\n                ajax({\r\n                    loading: true,\r\n                    url: \"GeneralApi/ImportExcel\",\r\n                    data: {\r\n                        key: \"CustomerFirstInventory\",\r\n                        base64: base64\r\n                    },\r\n                    success: function (result) {\r\n                        var data = eval(result.");
                    // The excelSample type exports headers only, passing null data and the true
                    // flag, while any other type exports the current rows. initial awaits the
                    // Moain list before the opening document, then shows the panel. save keeps
                    // rows whose _status is not deleted and whose MoainCode is truthy, so blank
                    // rows are dropped.
                    WriteLiteral("result);\r\n                        gridBuilder.loadData(data);\r\n                    }\r\n                });\r\n            }\r\n        });\r\n        initial();\r\n    });\r\n    function exportSampleExcel(gridId, type) {\r\n        if (type === \"excelSample\") {\r\n            var columns = gridBuilder.getColumns().split(\",\");\r\n            var columnsCaption = gridBuilder.getColumnsCaption().split(\",\");\r\n            exportExcel(null, columns.join(\",\"), columnsCaption.join(\",\"), true);\r\n        } else\r\n            exportExcel(gridBuilder.getDataArray()[\"data\"], gridBuilder.getColumns(), gridBuilder.getColumnsCaption());\r\n    }\r\n\r\n\r\n\r\n\r\n    async function initial(){\r\n        await getMoainLinkedTafsilGroup();\r\n        await getOpeningDocumentByCustomer();\r\n        $(\"#divMain\").show();\r\n    }\r\n    function save() {\r\n        var data = gridBuilder.getDataArray()[\"data\"].filter(function (item) { return item._status !== \"deleted\" && (item.MoainCode)  });\r\n        var docDate = $(\"#txtDate\").val();\r\n        ajax({\r\n            lo");
                    // After a save, a set shop parameter makes the opener run refreshCustomer with
                    // the code quoted by JSON.stringify, and otherwise loadGrid. In
                    // gridCellChanged, an empty value is stored as "0" and the handler returns,
                    // because Number("") is 0. For example, typing 150 into Debit sets Credit to
                    // "0", while typing 0 leaves the other column unchanged.
                    WriteLiteral("ading: true,\r\n            url: \"GeneralApi/SaveCustomerInitialBalance\",\r\n            data: { articles: data, customerCode: customerCode,documentDateLocal : docDate },\r\n            success: function (result) {\r\n                showMsgModal(2, result.FinalMessage);\r\n                refreshParent(getQuery(\"shop\") ? \"refreshCustomer(\" + JSON.stringify(String(customerCode)) + \")\" : \"loadGrid()\");\r\n                closeTopModal();\r\n            }\r\n        });\r\n    }\r\n    async function gridCellChanged(rowIndex, columnIndex) {\r\n        if (stopEventCellChange)\r\n            return;\r\n        var fieldName = gridBuilder.getCellFieldName(columnIndex);\r\n        var value = gridBuilder.getCellValue(rowIndex, columnIndex);\r\n        if (value === \"\")\r\n            setValueNonRaiseEvent(gridBuilder,rowIndex,fieldName,\"0\");\r\n        if (Number(value) <= 0)\r\n            return;\r\n        if (fieldName === \"Debit\")\r\n            gridBuilder.setCellValue(rowIndex, \"Credit\", \"0\");\r\n        if (fieldName === \"Credit\")\r\n            gridBuilder.setCellValue(");
                    // The Moain lookup compares Number(value) with Code. It is reached only for
                    // positive values, and the name is set only when a match exists. Before focus
                    // leaves, an empty Debit or Credit becomes 0. The combo search is
                    // case-insensitive on Name, and it matches Code as a substring of its digits.
                    WriteLiteral("rowIndex, \"Debit\", \"0\");\r\n        if (fieldName === \"MoainCode\") {\r\n            var moainItem = moainList.find(x=>x.Code === Number(value));\r\n            if (moainItem)\r\n                gridBuilder.setCellValue(rowIndex, \"MoainName\", moainItem.Name);\r\n        }\r\n\r\n    }\r\n    function gridCellBeforeLostFocus(rowIndex, columnIndex) {\r\n        var fieldName = gridBuilder.getCellFieldName(columnIndex);\r\n        var value = gridBuilder.getCellValue(rowIndex, columnIndex);\r\n        if ((fieldName === \"Debit\" || fieldName === \"Credit\") && value === \"\")\r\n            setValueNonRaiseEvent(gridBuilder, rowIndex, fieldName, 0);\r\n    }\r\n    function getGridComboData($combo, search) {\r\n        var comboId = $combo.attr(\"id\");\r\n        var comboBuilder = $(\"#\" + comboId).comboBuilder();\r\n        var list = moainList;\r\n        if (search)\r\n            list = list.filter(function (item) { return item.Name.toLowerCase().indexOf(search.toLowerCase()) >= 0 || item.Code.toString().indexOf(search.toLowerCase()) >= 0; });\r\n       ");
                    // A new blank row is added only when Articles is an empty array; any other
                    // value is passed to loadData. When a header comes back, its date is shown and
                    // the date field is disabled. The Tafsil group comes from the tf query
                    // parameter.
                    WriteLiteral(" comboBuilder.loadData(list);\r\n    }\r\n    async function getOpeningDocumentByCustomer() {\r\n        await ajax({\r\n            url: \"AccountingApi/GetOpeningDocumentByCustomer\",\r\n            data: { Code: customerCode },\r\n            loading:true,\r\n            success: function (result) {\r\n                if (result.Articles?.length === 0)\r\n                    gridBuilder.addNewRow();\r\n                else\r\n                    gridBuilder.loadData(result.Articles);\r\n                if (result.Header)\r\n                    $(\"#txtDate\").val(result.Header.DocumentDateLocal).prop(\"disabled\",true);\r\n            }\r\n        });\r\n    }\r\n    async function getMoainLinkedTafsilGroup(){\r\n        var tafsilGroup = getQuery(\"tf\");\r\n        await ajax({\r\n            url: \"AccountingApi/GetMoainLinkedTafsilGroup\",\r\n            data: { TafsilGroupCode : tafsilGroup },\r\n            success: function (result) {\r\n                moainList = result;\r\n                moainList.forEach(function(item){\r\n                    item.Name ");
                    // Each Moain item's Name is replaced by its FullName, so the combo, the search
                    // and the name lookup all show the full name.
                    WriteLiteral("= item.FullName\r\n                });\r\n            }\r\n        });\r\n    }\r\n");
                }
                );
                // The script helper runs last, after its lambda holding the script text has been
                // defined.
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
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
        /// <summary>
        /// One runner serves every tag helper on this page. It runs the helpers held by whichever
        /// execution context it is given.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the scope manager. It stays null until the first scope is opened.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily with the page's own writing-scope callbacks, so that each nested tag body
        /// is buffered and doesn't go straight to the response.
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
        /// Always refers to the innermost open tag scope. It is replaced by each Begin and restored
        /// to the parent by each End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        /// <summary>
        /// These helper fields are reassigned for each tag of their kind. They exist only so that
        /// the properties can be set between creation and running.
        /// </summary>
        private global::Utils.GridView __Utils_GridView = null;
        private global::Utils.GridViewColumns __Utils_GridViewColumns = null;
        private global::Utils.GridViewColumn __Utils_GridViewColumn = null;
        private global::Utils.GridViewEditTemplate __Utils_GridViewEditTemplate = null;
        private global::Utils.GridViewTemplate __Utils_GridViewTemplate = null;
#nullable disable
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper = null;
#nullable restore
        /// <summary>
        /// Static attributes are shared by every render of this page. Their values give the column
        /// names and the grid id used by the script.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "MoainCode", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "MoainName", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "Debit", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "Credit", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_4 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", "gridFirstInventory", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// These properties are filled by view activation from dependency injection. Of them, only
        /// translate is used on this page.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
