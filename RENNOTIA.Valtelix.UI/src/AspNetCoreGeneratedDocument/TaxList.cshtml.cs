/*
 * Renders the page for sending sales invoices to the tax portal as one HTML response: status tabs,
 * an invoice grid with a drill-down item grid, seven modal dialogs, and the jQuery code that
 * drives them. Every tag-helper element follows the same cycle: Begin pushes a scope holding its
 * child-content callback, a fresh helper gets its properties and attributes, the runner executes
 * it, default content is filled in only if untouched, the output is written, and End pops the
 * scope. The scripts find the markup only by ids, classes and data-id names, so markup and script
 * must change together.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using System.Text.Json;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.UI;
    using RENNOTIA.Valtelix.UI.Controllers;
    using RENNOTIA.Valtelix.UI.Models;
    using Utils;
    using Utils.Extensions;

    internal sealed partial class Views_Sale_TaxList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.UI.Models.TaxListViewModel>
    {
        /// <summary>
        /// Renders the page that lists sales invoices by their status in the tax portal. It writes
        /// the status tabs, the invoice grid and the line-item grid, the modals, and the scripts
        /// that drive them. Output order is page order, so moving a block moves it on screen.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The title is a fixed Persian string stored in ViewData, which the view shares with
            // its layout for this request. Unlike the captions below, it does not go through
            // translate.GetValue, so it stays the same whatever the translation table holds.
            ViewData["Title"] = "اتصال به سامانه مودیان";
            // LoginInfo stays null unless the request carries a user token header that looks like
            // a JSON object. The summary modals below read LoginInfo.BaseCurrencyDecimalCount, so
            // without this header their decimal-count attributes are left empty.
            TGn_LoginInfo LoginInfo = null;
            // ContextManager.HttpContext comes from the static accessor that Program assigns right
            // after the app is built, so this view can only render after that assignment has run.
            // The header name is fixed here, and the value is turned into a string before the
            // emptiness and brace checks on the next lines.
            var userToken = ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
            // Only a value starting with "{" is handed to System.Text.Json. That skips empty or
            // plain-text headers, but malformed JSON that starts with "{" still makes Deserialize
            // throw a JsonException.
            if (userToken.IsNotEmpty() && userToken.StartsWith("{")) LoginInfo = System.Text.Json.JsonSerializer.Deserialize<TGn_LoginInfo>(userToken);

            // Page-local styles. .btnTemporary is the class of every item in the operations
            // dropdown, and the grid selection handler disables items by that class. Renaming it
            // breaks that handler.
            DefineSection("styles", async() => {
                // This callback does not run at this point. DefineSection only registers it, and
                // its text is written wherever the layout renders the styles section. If the
                // layout in use does not render a section named styles, ASP.NET Core reports the
                // defined but unrendered section as an error. The menu-item rules style the status
                // tabs written below, and .div-content ties the grid area to the viewport height
                // minus 97 pixels, so it grows and shrinks with the browser window.
                WriteLiteral(@"
    <style>

        .selected-menu-item {
            display: inline-block;
            color: #037c91 !important;
            border-bottom: 3px solid #037c91;
        }

        .menu-item {
            display: table-cell;
            cursor: pointer;
            padding: 15px 18px 6px;
        }

        .div-content {
            height: calc(100vh - 97px);
        }

        .printGrid {
            cursor: pointer;
            fill: #666666;
            height: 25px;
            margin: 0 4px;
        }

        .arrow {
            height: 25px;
            margin: 0 4px;
        }

        .printGrid {
            cursor: pointer;
            fill: #666666;
            height: 25px;
            margin: 0 4px;
        }

        .btnTemporary {
            padding: 3px 20px;
            width: 100%;
            border: 0;
            background: transparent;
            cursor: text;
            height: 26px
        }

        .btnTemporary-disabled {");
                // The rule for .btnTemporary-disabled is split across two writes, but the browser
                // receives one continuous stylesheet.
                WriteLiteral(@"
            padding: 3px 20px;
            width: 100%;
            border: 0;
            background: transparent;
            color: #969696;
            height: 26px
        }

            .btnTemporary:hover, .btnTemporary-disabled:hover {
                background-color: #f5f5f5;
                cursor: pointer;
            }
    </style>
");
            }
            );
            // Each status tab carries a data-value. The scripts send it as taxPayersSendStatus and
            // pass it to setGridButton. The tabs appear in the order 1, 2, 3, 5, 6, 4, so the
            // value does not follow screen position.
            WriteLiteral("<div style=\"padding:15px;\">\r\n    <div style=\"margin-bottom: 22px; border-bottom: 1px solid #ccc;\">\r\n        <div class=\"menu-item selected-menu-item\"");
            // Tab 1 is marked selected-menu-item in the markup. The document-ready script calls
            // setGridButton("1") to match it, so both must change together.
            BeginWriteAttribute("data-value", " data-value=\"", 3998, "\"", 4012, 1);
// The third argument is the value written between the quotes, so this tab gets data-value="1".
// Attribute values reach the browser as text. That is why the scripts compare them with strings
// such as "1" and "4", and why getDocumentAjaxInfo can send either that string or the number 0.
WriteAttributeValue("", 4010, 1, 3998, 14, false);
            // EndWriteAttribute writes the closing quote that BeginWriteAttribute left open. The
            // final 1 passed to BeginWriteAttribute announces one value part, and exactly one
            // WriteAttributeValue call sits between the pair.
            EndWriteAttribute();
            // This literal closes the div's start tag. It has to follow EndWriteAttribute, or the
            // caption would land inside the attribute.
            WriteLiteral(">");
// Write HTML-encodes the translated caption, so a translation containing < or & shows as text
// instead of becoming markup. WriteLiteral, by contrast, sends its text unchanged, which is why
// only fixed markup goes through it.
Write(translate.GetValue("ارسال نشده"));
            // Only the first tab carries selected-menu-item in the markup. The others get it only
            // when clicked, because the click handler first strips the class from every .menu-item
            // and then adds it to the clicked one, so at most one tab carries it at any time.
            WriteLiteral("</div>\r\n        <div class=\"menu-item\"");
            BeginWriteAttribute("data-value", " data-value=\"", 4087, "\"", 4101, 1);
// Value 2 belongs to the tab captioned as sent without an ID. The grid request passes it on as
// taxPayersSendStatus exactly as read from the attribute, with no conversion.
WriteAttributeValue("", 4099, 2, 4087, 14, false);
            EndWriteAttribute();
            WriteLiteral(">");
Write(translate.GetValue("ارسال شده بدون شناسه"));
            WriteLiteral("</div>\r\n        <div class=\"menu-item\"");
            BeginWriteAttribute("data-value", " data-value=\"", 4175, "\"", 4189, 1);
// Value 3 belongs to the tab captioned as sent with an ID. It is the only tab value for which
// setGridButton shows the cancellation item in the operations menu.
WriteAttributeValue("", 4187, 3, 4175, 14, false);
            EndWriteAttribute();
            WriteLiteral(">");
Write(translate.GetValue("ارسال شده شناسه دار"));
            WriteLiteral("</div>\r\n        <div class=\"menu-item\"");
            BeginWriteAttribute("data-value", " data-value=\"", 4262, "\"", 4276, 1);
// Value 5 belongs to the tab captioned as cancellations without an ID. In setGridButton, its case
// shows and hides exactly the same elements as case 2.
WriteAttributeValue("", 4274, 5, 4262, 14, false);
            EndWriteAttribute();
            WriteLiteral(">");
Write(translate.GetValue("ابطالی های بدون شناسه"));
            WriteLiteral("</div>\r\n        <div class=\"menu-item\"");
            BeginWriteAttribute("data-value", " data-value=\"", 4347, "\"", 4361, 1);
// Value 6 belongs to the tab captioned as cancellations with an ID. setGridButton handles it in
// the same branch as case 8, hiding both send buttons and the type editing.
WriteAttributeValue("", 4359, 6, 4347, 14, false);
            EndWriteAttribute();
            WriteLiteral(">");
Write(translate.GetValue("ابطالی های شناسه دار"));
            WriteLiteral("</div>\r\n        <div class=\"menu-item\"");
            // Tab 4 is the catch-all tab. getDocumentAjaxInfo sends 0 instead of 4 as the send
            // status for it.
            BeginWriteAttribute("data-value", " data-value=\"", 4433, "\"", 4447, 1);
// For value 4, setGridButton hides every element it manages. What remains visible are the menu
// items it never touches (clear errors, show errors, manual ID entry) and the icon buttons, plus
// whatever state .btn-send was left in by the previous tab, since case 4 does not set it.
WriteAttributeValue("", 4445, 4, 4433, 14, false);
            EndWriteAttribute();
            WriteLiteral(">");
Write(translate.GetValue("همه موارد"));
            WriteLiteral(@"</div>
    </div>
    <div class=""position-relative no-padding div-content"">
        <div no-padding level"" data-level=""1"">
            <div style=""height: calc(100vh - 108px);position:relative"">
                ");
            // Level-1 invoice grid. It is shown first, and double-clicking a row switches to the
            // level-2 item grid. The scripts look it up as #gridDocument.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296028557", async() => {
                // Everything this gridView callback writes, including whitespace literals like
                // this one, becomes the grid's child content. The callback runs only when the
                // GridView helper asks for its child content, or when SetOutputContentAsync fills
                // it in after the helper has run. So it executes after the GridView property
                // assignments that follow it in the text.
                WriteLiteral("\r\n                    ");
                // The columns element opens a scope inside the grid's scope, and each column opens
                // one inside that. The helper stack is therefore gridView, then columns, then
                // column, and the End calls pop them in the reverse order.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296028864", async() => {
                    WriteLiteral("\r\n                        ");
                    // A column tag has no body, so its callback is empty and the content filled in
                    // after the run is empty too. Every element in this method passes its own id
                    // string to Begin, so ids are never shared between elements.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296029182", async() => {
                    }
                    );
                    // Each column helper is created, given its name, caption and width, then run.
                    // A new instance is created per column, so nothing carries over between
                    // columns.
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    // Add attaches the new helper to the current scope, so the runner executes it
                    // for this element. A helper that is created but never added would not run,
                    // and its property values would have no effect.
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
// Name is cast from a shared attribute object that stores its value as object. The cast succeeds
// for a string or null and throws for anything else, so that object must hold text.
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_0.Value;
                    // Registering the same attribute object here makes it visible to helpers
                    // through the context's attribute list. Because both the property above and
                    // this registration read one object, the bound Name and the listed attribute
                    // cannot disagree.
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                    // BeginWriteTagHelperAttribute sends the following writes into a buffer
                    // instead of the page. That is how the translated caption becomes the
                    // attribute value rather than visible text.
                    BeginWriteTagHelperAttribute();
// Captions go through translate.GetValue, so the Persian text here is a lookup key as well as the
// fallback label. Changing it changes which translation is found.
WriteLiteral(translate.GetValue("سریال فاکتور"));
                    // EndWriteTagHelperAttribute stops the buffering and returns what was
                    // captured. Without it, the rest of the page would keep flowing into the
                    // buffer and never reach the response.
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    // Caption receives whatever translate.GetValue returned. For this first column
                    // the key is the Persian for invoice serial, and the scripts identify invoices
                    // by the FactorSerial value of a row.
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    // The caption is also recorded as a double-quoted attribute, so anything
                    // inspecting the element's attribute list sees the same translated text that
                    // is bound to Caption.
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // The serial, number and date columns are 70 wide each. Across all 21
                    // invoice-grid columns the widths sum to 2280: 3×70, 3×100, 5×130, 2×80,
                    // 6×120, one 150 and one 90.
                    __Utils_GridViewColumn.Width = 70;
                    // The width goes into the attribute list as an int. Only the assignment above
                    // feeds the GridViewColumn property, so changing one line without the other
                    // makes the two disagree.
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Runs the helper first. Child content is rendered only when the helper has
                    // not already replaced it, which keeps custom output from being overwritten.
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    // Writing the output emits whatever the helper left in it: any content before
                    // the element, the start tag, the content, the end tag and any content after
                    // it. A helper that suppressed its output writes nothing here.
                    Write(__tagHelperExecutionContext.Output);
                    // End pops the scope that Begin pushed. Every Begin needs exactly one End, or
                    // later helpers attach to the wrong parent.
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296031444", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_1.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for invoice number. Like the serial column before it, this column is 70
// wide.
WriteLiteral(translate.GetValue("شماره فاکتور"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 70;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296033706", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_2.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for invoice date, the last of the three 70-wide columns. Dates reach this
// grid from the api/v2/sale/invoice/get response that loadGrid requests.
WriteLiteral(translate.GetValue("تاریخ فاکتور"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 70;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296035969", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_3.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for document type, and the column is 100 wide. openInvoiceModal reads a
// row's document type code from FactorState, converting it to a number with unary +.
WriteLiteral(translate.GetValue("نوع سند"));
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
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296038227", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_4.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for tax reference. The inquiry result modal uses the same key for its
// reference-number header, so both always show the same translation.
WriteLiteral(translate.GetValue("رفرنس مالیاتی"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 130;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296040492", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_5.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_5);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for tax ID. The manual ID modal labels its taxId input with the same key,
// and openModalManualRegistration fills that input from the row's TaxSerialNumber.
WriteLiteral(translate.GetValue("شناسه مالیاتی"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 130;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296042757", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_6.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_6);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for referenced tax ID. It is shared with the caption of the
// referencedTaxId input in the manual ID modal, which is prefilled from ReferencedTaxSerialNumber.
WriteLiteral(translate.GetValue("شناسه مالیاتی مرجع"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 130;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296045027", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_7.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_7);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for invoice template, 100 wide. openTaxTypeModal reads the template of
// each selected row from TaxPayersInvoiceTemplate to prefill the edit modal.
WriteLiteral(translate.GetValue("الگوی صورتحساب"));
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
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296047293", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_8.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_8);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for invoice type, 80 wide. The edit modal prefills its InvoiceType select
// from the rows' TaxPayersInvoiceType values, and only when exactly one row is involved.
WriteLiteral(translate.GetValue("نوع صورتحساب"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 80;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296049556", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_9.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_9);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for settlement type. The next column shows its tax equivalent, and
// neither column is editable from this page.
WriteLiteral(translate.GetValue("نوع تسویه"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 80;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296051816", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_10.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_10);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for the tax equivalent of the settlement type. At 120 it is wider than
// the settlement type column it follows, which is 80.
WriteLiteral(translate.GetValue("معادل مالیاتی نوع تسویه"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 120;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296054093", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_11.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_11);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for customer name. At 150 this is the widest column of the invoice grid.
WriteLiteral(translate.GetValue("نام مشتری"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 150;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296056356", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_12.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_12);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for ID or national code. The slash is part of the lookup key, so a
// translation entry must contain it exactly.
WriteLiteral(translate.GetValue("شناسه/کد ملی"));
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
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296058622", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_13.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_13);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for error count. The operations menu's clear-errors item posts to the
// server with no row selection at all, while show-errors reads the errors of the active row only.
WriteLiteral(translate.GetValue("تعداد خطا"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 130;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296060888", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_14.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_14);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for last error. The full list for a row comes from
// SaleApi/GetTaxPayersError when show errors is used.
WriteLiteral(translate.GetValue("آخرین خطا"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 130;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296063154", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_15.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_15);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for total entry amount. It is the first of five consecutive amount
// columns, all 120 wide and all masked as Decimal.
WriteLiteral(translate.GetValue("جمع مبلغ ورود"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 120;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Decimal-masked columns hold money totals. The mask is set per column, so
                    // each new amount column needs its own.
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    // The mask goes into the attribute list the same way as width and caption.
                    // Only columns that set it get the Decimal format, which in this grid means
                    // the five amount columns and nothing else.
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296065883", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_16.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_16);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for total exit amount, the second Decimal-masked column.
WriteLiteral(translate.GetValue("جمع مبلغ خروج"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 120;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296068612", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_17.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_17);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for total discount. The send summary modal labels its discount total with
// a different key, so the two translations can differ.
WriteLiteral(translate.GetValue("جمع تخفیف"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 120;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296071337", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_18.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_18);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for total value added. The summary modals show their tax total under a
// different key, the Persian for total tax.
WriteLiteral(translate.GetValue("جمع ارزش افزوده"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 120;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296074069", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_19.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_19);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for document net, the last of the five Decimal-masked amount columns.
WriteLiteral(translate.GetValue("خالص سند"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 120;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296076793", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_20.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_20);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for document status, and this is the last invoice-grid column. It has no
// mask even though it follows the amount columns.
WriteLiteral(translate.GetValue("وضعیت سند"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 90;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                }
                );
                // The columns container is run after all its columns, so it sees every column its
                // body wrote.
                __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                // This literal is written inside the grid's callback, between the columns element
                // and the buttons element. Both therefore reach the GridView helper as parts of
                // one child content.
                WriteLiteral("\r\n                    ");
                // Toolbar of the invoice grid. The first three buttons are icon buttons whose
                // image attributes are shared with the item grid's toolbar. After them come the
                // operations dropdown and the send button.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("buttons", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296079728", async() => {
                    WriteLiteral("\r\n                        ");
                    // Each toolbar entry is a containerButton element. Its callback writes the
                    // entry's markup, which here is a single image.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296080046", async() => {
                        WriteLiteral("\r\n                            ");
                        // The image is kept self-closing, and all of its attributes come from
                        // shared attribute objects. Its source and any other settings are
                        // therefore not visible in this method.
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296080384", async() => {
                        }
                        );
                        // UrlResolutionTagHelper rewrites application-relative URLs, those
                        // starting with ~/, in attributes such as src against the request's base
                        // path. Other attribute values pass through as written.
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        // Attributes 21, 22 and 23 appear only on this first icon. Object 25,
                        // which this icon lacks, is added to the other two invoice icons and to
                        // both item-grid icons, so changing it alters four images.
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_21);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_22);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_23);
                        await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                        if (!__tagHelperExecutionContext.Output.IsContentModified)
                        {
                            await __tagHelperExecutionContext.SetOutputContentAsync();
                        }
                        Write(__tagHelperExecutionContext.Output);
                        __tagHelperExecutionContext = __tagHelperScopeManager.End();
                        WriteLiteral("\r\n                        ");
                    }
                    );
                    // Each toolbar entry gets a new GridViewButton with no properties set. The
                    // entries differ only in the markup their callbacks write.
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296082547", async() => {
                        WriteLiteral("\r\n                            ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296082885", async() => {
                        }
                        );
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        // This second icon's attributes 24 and 26 reappear on the item grid: 24 on
                        // its first icon and 26 on its second, each combined with different
                        // neighbours.
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_24);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_25);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_26);
                        await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                        if (!__tagHelperExecutionContext.Output.IsContentModified)
                        {
                            await __tagHelperExecutionContext.SetOutputContentAsync();
                        }
                        Write(__tagHelperExecutionContext.Output);
                        __tagHelperExecutionContext = __tagHelperScopeManager.End();
                        WriteLiteral("\r\n                        ");
                    }
                    );
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296085048", async() => {
                        WriteLiteral("\r\n                            ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296085386", async() => {
                        }
                        );
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        // The third icon shares 25 and 28 with the item grid's first icon and 27
                        // with its second, while 29 is added only here.
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_27);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_25);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_28);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_29);
                        await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                        if (!__tagHelperExecutionContext.Output.IsContentModified)
                        {
                            await __tagHelperExecutionContext.SetOutputContentAsync();
                        }
                        Write(__tagHelperExecutionContext.Output);
                        __tagHelperExecutionContext = __tagHelperScopeManager.End();
                        WriteLiteral("\r\n                        ");
                    }
                    );
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Operations dropdown. The item ids here are the ones setGridButton shows and
                    // hides per tab. Each item is wrapped in an li, and setGridButton toggles the
                    // li (parent), not the input.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296087645", async() => {
                        // The button uses data-toggle="dropdown" with a dropdown-menu list.
                        // Opening and closing the menu is left to the Bootstrap dropdown script,
                        // and no page script opens it.
                        WriteLiteral(@"
                            <div class=""dropdown"">
                                <button class=""button-default dropdown-toggle"" type=""button"" data-toggle=""dropdown"">
                                    ");
                               // The dropdown caption is translated and HTML-encoded like the tab
                               // captions. The caret span that follows is fixed markup.
                               Write(translate.GetValue("عملیات"));
                        WriteLiteral(@"<span class=""caret""></span>
                                </button>
                                <ul class=""dropdown-menu"">
                                    <li>
                                        <input type=""button"" id=""btnClearErrors"" class=""text-right btnTemporary""");
                        BeginWriteAttribute("value", " value=\"", 6959, "\"", 7010, 1);
// WriteAttributeValue HTML-encodes the translated label inside the quotes, so a quote character in
// a translation cannot end the value early. This item and the next two are never touched by
// setGridButton, so they show on every tab.
WriteAttributeValue("", 6967, translate.GetValue("برگشت ارسال خطادارها"), 6967, 43, false);
                        EndWriteAttribute();
                        // Each inline handler ends with return false, which cancels the click's
                        // default action after the page function has been called.
                        WriteLiteral(" onclick=\"clearErrors(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnShowErrors\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 7251, "\"", 7293, 1);
// showErrors works on the active row only, sending its FactorSerial as Code to
// SaleApi/GetTaxPayersError. An empty reply produces a message that the invoice has no errors.
WriteAttributeValue("", 7259, translate.GetValue("نمایش خطاها"), 7259, 34, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"showErrors(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnManualRegistration\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 7541, "\"", 7586, 1);
// The modal opened here has two actions: one posts the modal's values to updatetaxid, the other
// posts only the serial to deletetaxid. Both close the modal, show the server's Message and reload
// the invoice grid on success.
WriteAttributeValue("", 7549, translate.GetValue("ثبت دستی شناسه"), 7549, 37, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"openModalManualRegistration(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnFurtherInformation\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 7851, "\"", 7913, 1);
// setGridButton shows this item only for tab value 1 and hides it in every other case, so the
// extra tax data can be edited only for invoices that have not been sent.
WriteAttributeValue("", 7859, translate.GetValue("ثبت اطلاعات تکمیلی اداره مالیات"), 7859, 54, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"openModalFurtherInformation(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnInquiry\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 8167, "\"", 8231, 1);
// onInquiryClick calls getSentInfo without any parameters, so the count it checks does not depend
// on the grid selection. A count of zero stops with a message before the modal opens.
WriteAttributeValue("", 8175, translate.GetValue("دریافت شناسه منحصر به فرد مالیاتی"), 8175, 56, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"onInquiryClick(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnCanceledFactor\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 8479, "\"", 8519, 1);
// createCanceledFactor makes no request. It only shows a message pointing the user to the purchase
// and sale documents page, and setGridButton shows the item only for tab value 3.
WriteAttributeValue("", 8487, translate.GetValue("سند ابطال"), 8487, 32, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"createCanceledFactor(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnCorrectedFactor\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 8774, "\"", 8815, 1);
// openInvoiceModal first asks SaleApi/IsCorrectionInvoiceExists about the active invoice's serial
// and stops with a message when a correction already exists. Otherwise it chooses a save page and
// opens it in a modal.
WriteAttributeValue("", 8782, translate.GetValue("سند اصلاحی"), 8782, 33, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"openInvoiceModal(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnEditTaxType\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 9062, "\"", 9110, 1);
// The selection handler disables every .btnTemporary item when more than one row is checked and
// then re-enables this one by id. Because the re-enable runs second, this item stays usable with
// any number of checked rows, matching editTaxType's use of getInvoiceSerials.
WriteAttributeValue("", 9070, translate.GetValue("ویرایش نوع و الگو"), 9070, 40, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"openTaxTypeModal(); return false;\" />\r\n                                    </li>\r\n");
                                     // The pending-resend item is written only when the send type
                                     // is Taxpayers. For other send types, setGridButton's calls
                                     // on #btnResendPending match nothing, and jQuery calls on an
                                     // empty set do nothing.
                                     if (Model.TaxSendType == TaxSendType.Taxpayers)
                                    {
                        // The optional item has the same li and .btnTemporary shape as the others.
                        // The selection handler re-enables it by id after disabling the class,
                        // just as it does for the type editor.
                        WriteLiteral("                                    <li>\r\n                                        <input type=\"button\" id=\"btnResendPending\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 9463, "\"", 9516, 1);
// onReSendPendingClick gathers serials through getInvoiceSerials. It therefore acts on every row
// matching the filter in check-all mode, otherwise on the checked rows or the active row, unlike
// the plain send, which works from a cut-off date.
WriteAttributeValue("", 9471, translate.GetValue("ارسال مجدد در انتظارها"), 9471, 45, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"onReSendPendingClick(); return false;\" />\r\n                                    </li>\r\n");
                                    }
                        // The list closes after the optional item whether or not it was written,
                        // so the dropdown markup stays balanced for every send type.
                        WriteLiteral("                                </ul>\r\n                            </div>\r\n                        ");
                    }
                    );
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // The primary send button opens the summary modal through onSendClick. The
                    // grid selection handler disables it when more than one row is selected.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f779296096628", async() => {
                        // btnSend is a plain input without the .btnTemporary class, so the
                        // class-wide disabling does not reach it and the selection handler
                        // disables it separately by id. setGridButton shows it only for tab values
                        // 1 and 7.
                        WriteLiteral("\r\n                            <input type=\"button\" id=\"btnSend\" class=\"button-accept\"");
                        BeginWriteAttribute("value", " value=\"", 9899, "\"", 9945, 1);
// The label is the Persian for send to the system. onSendClick is called here without a date, so
// the first summary covers every unsent invoice.
WriteAttributeValue("", 9907, translate.GetValue("ارسال به سامانه"), 9907, 38, false);
                        EndWriteAttribute();
                        WriteLiteral(" onclick=\"onSendClick(); return false;\" />\r\n                        ");
                    }
                    );
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                }
                );
                __Utils_GridViewButtons = CreateTagHelper<global::Utils.GridViewButtons>();
                __tagHelperExecutionContext.Add(__Utils_GridViewButtons);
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
            // Invoice grid settings. ExportExcel makes the grid raise the export event that
            // loadGrid handles with exportExcel set. MultiSelect and CheckedRecordAll enable the
            // check-all mode that getInvoiceSerials tests with isCheckedAllRecords.
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
__Utils_GridView.Id = (string)__tagHelperAttribute_30.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_30);
__Utils_GridView.KeyField = (string)__tagHelperAttribute_31.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_31);
// The scripts never fix a sort order themselves. loadGrid sends whatever builder.getSortFields()
// reports, and getDocumentAjaxInfo does the same for the first request.
__Utils_GridView.SortByFields = (string)__tagHelperAttribute_32.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_32);
__Utils_GridView.ExportExcel = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
// The key is the Persian for list of invoices. It is buffered and bound to Caption in the same way
// as the column captions.
WriteLiteral(translate.GetValue("لیست فاکتورها"));
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridView.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // AddHtmlAttribute passes attribute 33 through as a plain HTML attribute. It is not
            // bound to any GridView property.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_33);
// With multi-select on, actions that use getInvoiceSerials work on all checked rows. Single-row
// actions still read only the active row.
__Utils_GridView.MultiSelect = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("multi-select", __Utils_GridView.MultiSelect, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
__Utils_GridView.CheckedRecordAll = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("checked-record-all", __Utils_GridView.CheckedRecordAll, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // changeLevel shows a level by its data-level attribute. This wrapper must keep
            // data-level="2" for a double-click on an invoice to reveal the item grid, and it
            // starts hidden through its inline display:none.
            WriteLiteral(@"
            </div>
        </div>
        <div class=""level"" data-level=""2"" style=""display:none;"">
            <div style=""height: calc(100vh - 108px);position:relative"">
                ");
            // Level-2 item grid. It is hidden until changeLevel(2) and is loaded from the active
            // invoice row. The scripts look it up as #gridArticle.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960102217", async() => {
                WriteLiteral("\r\n                    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960102525", async() => {
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960102844", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_34.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_34);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for ID, the first of the item grid's ten columns. Their widths sum to
// 1500: 2×80, 2×100, 150, 3×250 and 2×120.
WriteLiteral(translate.GetValue("شناسه"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 80;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960105104", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_35.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_35);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for commodity tax ID. The error modal uses the same key for its third
// column header, so the two always read the same.
WriteLiteral(translate.GetValue("شناسه مالیاتی کالا"));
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
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960107381", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_36.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_36);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for name. At 150 it is the widest item column apart from the three
// 250-wide amount columns.
WriteLiteral(translate.GetValue("نام"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 150;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960109640", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_37.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_37);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for unit name, 80 wide. Only text is shown here, since no mask is set.
WriteLiteral(translate.GetValue("نام واحد"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 80;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960111904", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_38.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_38);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for quantity. The four columns after it carry the Decimal mask, and this
// one does not.
WriteLiteral(translate.GetValue("مقدار"));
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
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960114165", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_39.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_39);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for unit price. This column and the value-added and line-discount columns
// after it are 250 wide each, together 750, half of the item grid's total width.
WriteLiteral(translate.GetValue("قیمت واحد"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 250;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960116889", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_40.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_40);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for value added, a Decimal-masked 250-wide column.
WriteLiteral(translate.GetValue("ارزش افزوده"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 250;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960119617", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_41.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_41);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for line discount, the last of the three 250-wide amount columns.
WriteLiteral(translate.GetValue("تخفیف ریز"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 250;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960122342", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_42.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_42);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for total product sales, 120 wide and the last Decimal-masked item
// column.
WriteLiteral(translate.GetValue("جمع فروش محصولات"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 120;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Mask = global::Utils.ColumnMask.Decimal;
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960125075", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_43.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_43);
                    BeginWriteTagHelperAttribute();
// The key is the Persian for description, the last item column and one without a mask.
WriteLiteral(translate.GetValue("شرح"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 120;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                }
                );
                __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("buttons", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960128004", async() => {
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960128323", async() => {
                        WriteLiteral("\r\n                            ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960128662", async() => {
                        }
                        );
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        // The item grid's first icon combines 24 and 25 from the invoice toolbar
                        // with 28 and its own 44. Editing a shared object therefore also changes
                        // icons on the other grid.
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_24);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_25);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_28);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_44);
                        await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                        if (!__tagHelperExecutionContext.Output.IsContentModified)
                        {
                            await __tagHelperExecutionContext.SetOutputContentAsync();
                        }
                        Write(__tagHelperExecutionContext.Output);
                        __tagHelperExecutionContext = __tagHelperScopeManager.End();
                        WriteLiteral("\r\n                        ");
                    }
                    );
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960130922", async() => {
                        WriteLiteral("\r\n                            ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960131261", async() => {
                        }
                        );
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        // The item grid's second icon reuses 27, 25 and 26, every one of them also
                        // used on an invoice-grid icon.
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_27);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_25);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_26);
                        await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                        if (!__tagHelperExecutionContext.Output.IsContentModified)
                        {
                            await __tagHelperExecutionContext.SetOutputContentAsync();
                        }
                        Write(__tagHelperExecutionContext.Output);
                        __tagHelperExecutionContext = __tagHelperScopeManager.End();
                        WriteLiteral("\r\n                        ");
                    }
                    );
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                    ");
                }
                );
                __Utils_GridViewButtons = CreateTagHelper<global::Utils.GridViewButtons>();
                __tagHelperExecutionContext.Add(__Utils_GridViewButtons);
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
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
// The item grid uses its own id, key and sort attributes. Its data comes from the Artikles list of
// the invoice response, not from the invoice list endpoint.
__Utils_GridView.Id = (string)__tagHelperAttribute_45.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_45);
__Utils_GridView.KeyField = (string)__tagHelperAttribute_46.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_46);
__Utils_GridView.SortByFields = (string)__tagHelperAttribute_47.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_47);
__Utils_GridView.ExportExcel = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
WriteLiteral(translate.GetValue("آیتم ها"));
            // A single space is buffered after the translated text. The bound caption is therefore
            // the translation followed by one trailing space.
            WriteLiteral(" ");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridView.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
// Offline paging and sorting let the item grid page and sort the rows it already holds.
__Utils_GridView.OfflinePagingSortable = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("offline-paging-sortable", __Utils_GridView.OfflinePagingSortable, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Error modal with a hidden list-template row for serial, message and commodity
            // columns.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n\r\n<div class=\"modal fade\" id=\"errorModal\" tabindex=\"-1\" role=\"dialog\" data-backdrop=\"static\" aria-labelledby=\"exampleModalLabel\" aria-hidden=\"true\" data-confirm=\"false\">\r\n    <div class=\"modal-dialog \" role=\"document\" style=\"width: 846px;\">\r\n        <div class=\"modal-content\">\r\n            <div class=\"modal-header\">\r\n                <label class=\"modal-title\" style=\"font-size: 14px; font-weight: bold; margin-right: 10px; margin-left: 10px; overflow: hidden; text-overflow: ellipsis; white-space: nowrap; width: 80%;\"></label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            // All seven modal close icons on this page add the same attribute objects 48, 49 and
            // 50. One change to them alters every close button.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960137429", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_48);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_49);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_50);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The lblTitle text is a fixed translated header for the error list.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 355px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 750px; margin-bottom: 24px; padding: 10px 24px;height:316px\">\r\n                    <div class=\"col-sm-12\">\r\n                        <label id=\"lblTitle\">");
                                       Write(translate.GetValue("موارد زیر با خطا مواجه شد"));
            WriteLiteral(@"</label>
                    </div>
                    <div class=""col-sm-12 no-padding list-template data-row"" hidden=""hidden"" style=""padding-top:5px !important;padding-bottom:5px !important"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-2"">
                                <label class=""container-serial""></label>
                            </div>
                            <div class=""col-sm-8"">
                                <label class=""container-msg""></label>
                            </div>
                            <div class=""col-sm-2"">
                                <label class=""container-comodity""></label>
                            </div>
                        </div>
                    </div>
                    <div class=""col-sm-12"" style=""padding: 8px 0;background-color: #cfd8dc;margin-bottom:5px"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-2"">");
                                               // The header row uses the same col-sm-2, col-sm-8
                                               // and col-sm-2 split as the hidden template row
                                               // above it, so headers and cloned rows line up.
                                               Write(translate.GetValue("سریال فاکتور"));
            WriteLiteral("</div>\r\n                            <div class=\"col-sm-8\">");
                                             Write(translate.GetValue("پیغام"));
            WriteLiteral("</div>\r\n                            <div class=\"col-sm-2\">");
                                             Write(translate.GetValue("شناسه مالیاتی کالا"));
            WriteLiteral(@"</div>
                        </div>
                    </div>
                    <div class=""col-sm-12 no-padding container-list"" style=""height:225px;overflow:auto"">
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-default"" data-dismiss=""modal"">");
                                                                              // data-dismiss="modal" closes the dialog through
                                                                              // Bootstrap's modal script without any page
                                                                              // function.
                                                                              Write(translate.GetValue("تایید"));
            WriteLiteral(@"</button>
            </div>
        </div>
    </div>
</div>
<div class=""modal fade"" id=""divInquiry"" tabindex=""-1"" role=""dialog"" data-backdrop=""static"" aria-labelledby=""exampleModalLabel"" aria-hidden=""true"" data-confirm=""false"">
    <div class=""modal-dialog "" role=""document"" style=""width: 846px;"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <label class=""modal-title"" style=""font-size: 14px; font-weight: bold; margin-right: 10px; margin-left: 10px; overflow: hidden; text-overflow: ellipsis; white-space: nowrap; width: 80%;""></label>
                <button type=""button"" class=""close"" data-dismiss=""modal"" aria-label=""Close"">
                    ");
            // Inquiry result modal. inquiryInvoices clones its hidden list-template row once per
            // returned item, filling the reference number into container-serial and the status
            // into container-status.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960142747", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_48);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_49);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_50);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The template row keeps the hidden attribute and the list-template class. The cloning
            // code selects it with :hidden and removes both from the copy, so only copies are
            // visible.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 355px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 750px; margin-bottom: 24px; padding: 10px 24px;height:316px\">\r\n                    <div class=\"col-sm-12 no-padding list-template data-row\" hidden=\"hidden\" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-9\">\r\n                                <label class=\"container-serial\"></label>\r\n                            </div>\r\n                            <div class=\"col-sm-3\">\r\n                                <label class=\"container-status\"></label>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"col-sm-12\" style=\"padding: 8p");
            WriteLiteral(@"x 0;background-color: #cfd8dc;margin-bottom:5px"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-9"">");
                                             // The column split of col-sm-9 and col-sm-3 matches
                                             // the template row. The key is shared with the
                                             // invoice grid's tax-reference column.
                                             Write(translate.GetValue("رفرنس مالیاتی"));
            WriteLiteral("</div>\r\n                            <div class=\"col-sm-3\">");
                                             // The key is the Persian for status. inquiryInvoices
                                             // fills the cloned row's container-status from each
                                             // item's Status.
                                             Write(translate.GetValue("وضعیت"));
            WriteLiteral(@"</div>
                        </div>
                    </div>
                    <div class=""col-sm-12 no-padding container-list"" style=""height:225px;overflow:auto"">
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-default"" data-dismiss=""modal"">");
                                                                              // Like the error modal, this dialog closes only
                                                                              // through data-dismiss. inquiryInvoices has already
                                                                              // reloaded the grid before the dialog opens.
                                                                              Write(translate.GetValue("تایید"));
            // Summary modal for both the normal send and the pending resend. Its data-state
            // attribute is set to "send" or "pending" when it opens, and onFinalSendClick picks
            // the endpoint from it.
            WriteLiteral(@"</button>
            </div>
        </div>
    </div>
</div>
<div class=""modal fade"" id=""divSummary"" tabindex=""-1"" role=""dialog"" data-backdrop=""static"" aria-labelledby=""exampleModalLabel"" aria-hidden=""true"" data-confirm=""false"" data-state="""">
    <div class=""modal-dialog d-flex align-items-center justify-content-center"" role=""document"" style=""width: 800px"">
        <div class=""modal-content"" style=""width: 800px"">
            <div class=""modal-header"">
                <label class=""modal-title"" style=""font-size: 14px; font-weight: bold; margin-right: 10px; margin-left: 10px; overflow: hidden; text-overflow: ellipsis; white-space: nowrap; width: 80%;"">
                    ");
               // The title is the Persian for sending an electronic invoice. It is shown both for
               // the first send and for the pending resend, because both open this same modal.
               Write(translate.GetValue("ارسال صورتحساب الکترونیکی"));
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960147605", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_48);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_49);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_50);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Fields with a data-id are filled by setJsonValue from the server summary. Fields
            // inside container-send are read back by getJsonValue when the final send is clicked.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 255px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 100%; margin: 18px 0; padding: 24px;height:216px\">\r\n                    <div class=\"col-sm-12 no-padding \" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-12 no-padding container-send\">\r\n                                <div class=\"row no-margin\">\r\n");
                                    // Maps the send type to the label shown in both the summary
                                    // and inquiry modals. A value with no case gets an empty
                                    // label. The variable is reused further down for the inquiry
                                    // modal.
                                    var taxSendType = Model.TaxSendType switch
                                    {
                                        TaxSendType.Taxpayers => "ارسال مستقیم به سامانه",
                                        TaxSendType.Kissan => "ارسال توسط شرکت کیسان",
                                        TaxSendType.Taksa => "ارسال توسط شرکت تکسا",
                                        _ => ""
                                    };
            // txtCount (data-id Count) is the maximum number of invoices to send. onFinalSendClick
            // rejects a value above 100 before calling the server.
            WriteLiteral("                                    <div class=\"col-sm-6\">\r\n                                        <div class=\"row no-margin\">\r\n                                            <div class=\"col-sm-7 has-float-label \">\r\n                                                <label class=\"label-value-readonly\">");
                                                                               Write(taxSendType);
            WriteLiteral("</label>\r\n                                                <span>");
                                                 Write(translate.GetValue("نحوه ارسال صورتحساب"));
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-5 has-float-label "">
                                                <input type=""text"" class=""text-control"" id=""txtCount"" data-id=""Count"" />
                                                <span>");
                                                 // The caption is the Persian for maximum number of
                                                 // invoices. onSendClick and onReSendPendingClick
                                                 // both overwrite the txtCount box with the summary's
                                                 // InvoiceCount each time they run, so a value typed
                                                 // earlier does not survive reopening.
                                                 Write(translate.GetValue("حداکثر تعداد صورتحساب"));
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>

                                    <div class=""col-sm-6"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-6 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""LastSentInvoiceDateLocal""></label>
                                                <span>");
                                                 // The same data-id, LastSentInvoiceDateLocal, also
                                                 // appears in the inquiry modal. setJsonValue is
                                                 // always given a modal selector, so each modal's
                                                 // copy is filled only by its own summary.
                                                 Write(translate.GetValue("تاریخ آخرین صورتحساب ارسالی"));
            // txtToDateLocal (data-id ToDateLocal) is the send cut-off date. Changing it re-runs
            // onSendClick with the new date, so the counts and totals below refresh.
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-6 has-float-label"">
                                                <input type=""text"" class=""text-control"" id=""txtToDateLocal"" data-mask=""full-date"" data-id=""ToDateLocal"" />
                                                <span>");
                                                 // The box is set from the summary's
                                                 // LastInvoiceDateLocal with .val, and jQuery's .val
                                                 // does not raise change events. Only a user edit
                                                 // re-runs onSendClick, so refilling the box from
                                                 // code cannot loop.
                                                 Write(translate.GetValue("ارسال صورتحساب ها تا تاریخ"));
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>
                                </div>
                            </div>
                            <div class=""col-sm-12 no-padding"">
                                <div class=""row no-margin"">
                                    <div class=""col-sm-6 no-padding-right"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-4 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""InvoiceCount""></label>
                                                <span>");
                                                 // InvoiceCount is shown here as returned.
                                                 // onSendClick stops before opening the modal when it
                                                 // is 0, and the inquiry path does the same.
                                                 Write(translate.GetValue("تعداد صورتحساب ها"));
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-4 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumPrice"" data-decimal-count=""");
                                                                                      // The decimal count from LoginInfo tells the price
                                                                                      // mask how many fraction digits to show for each
                                                                                      // total.
                                                                                      Write(LoginInfo?.BaseCurrencyDecimalCount);
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("جمع مبلغ"));
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-4 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumNetPrice"" data-decimal-count=""");
                                                                                      Write(LoginInfo?.BaseCurrencyDecimalCount);
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("خالص پرداختی"));
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>
                                    <div class=""col-sm-6 no-padding-left"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-6 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumValueAdded"" data-decimal-count=""");
                                                                                      // Each of the four totals repeats the
                                                                                      // data-decimal-count and data-mask="price" pair, and
                                                                                      // the inquiry modal repeats all four. A new total
                                                                                      // needs both attributes to be formatted like the
                                                                                      // others.
                                                                                      Write(LoginInfo?.BaseCurrencyDecimalCount);
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("مجموع مالیات"));
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-6 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumDiscount"" data-decimal-count=""");
                                                                                      Write(LoginInfo?.BaseCurrencyDecimalCount);
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("مجموع تخفیف"));
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>
                                </div>
                            </div>
                            <div class=""col-sm-12 no-padding"" style=""border-top:1px dashed #cecece;padding-top:14px !important;font-weight:bold;color:red"">
                                <label class=""label-value-readonly"" data-id=""ErrorMsg""></label>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-accept btn-send"" onclick=""onFinalSendClick()"">");
                                                                                     // The final send button carries the btn-send class.
                                                                                     // setGridButton hides it for tab values 3, 6 and 8
                                                                                     // and shows it for 1 and 7, and onReSendPendingClick
                                                                                     // shows it again before the modal opens.
                                                                                     Write(translate.GetValue("ارسال صورتحساب"));
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
                                                                              // Cancelling only closes the modal. The data-state
                                                                              // attribute keeps its last value until the next open
                                                                              // sets it again.
                                                                              Write(translate.GetValue("انصراف"));
            // Inquiry modal. lblToDate (data-id LastInvoiceDateLocal) is filled from the summary,
            // and inquiryInvoices sends its text as the cut-off date.
            WriteLiteral(@"</button>
            </div>
        </div>
    </div>
</div>
<div class=""modal fade"" id=""divReadyForInquiry"" tabindex=""-1"" role=""dialog"" data-backdrop=""static"" aria-labelledby=""exampleModalLabel"" aria-hidden=""true"" data-confirm=""false"">
    <div class=""modal-dialog "" role=""document"" style=""width: 846px;"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <label class=""modal-title"" style=""font-size: 14px; font-weight: bold; margin-right: 10px; margin-left: 10px; overflow: hidden; text-overflow: ellipsis; white-space: nowrap; width: 80%;"">
                    ");
               // The title is the Persian for getting unique tax IDs for sent invoices. The fields
               // below are filled from getSentInfo's result.
               Write(translate.GetValue("دریافت شناسه منحصر به فرد مالیاتی برای صورتحساب های ارسال شده"));
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960160523", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_48);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_49);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_50);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 175px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 750px; margin-bottom: 24px; padding: 24px;height:136px\">\r\n                    <div class=\"col-sm-12 no-padding \" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-12 no-padding\">\r\n                                <div class=\"row no-margin\">\r\n                                    <div class=\"col-sm-6 has-float-label \">\r\n                                        <label class=\"label-value-readonly\">");
                                                                       // Reuses the send-type label computed for the
                                                                       // summary modal.
                                                                       Write(taxSendType);
            WriteLiteral("</label>\r\n                                        <span>");
                                             Write(translate.GetValue("نحوه ارسال صورتحساب"));
            WriteLiteral("</span>\r\n                                    </div>\r\n                                    <div class=\"col-sm-6\">\r\n                                        <div class=\"row no-margin\">\r\n                                            <div class=\"col-sm-6 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"LastSentInvoiceDateLocal\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("تاریخ آخرین صورتحساب ارسالی"));
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-6 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"LastInvoiceDateLocal\" id=\"lblToDate\"></label>\r\n                                                <span>");
                                                 // The cut-off date here is a label rather than an
                                                 // input, so the user cannot change it.
                                                 // inquiryInvoices sends whatever date the sent
                                                 // summary put into it.
                                                 Write(translate.GetValue("دریافت شناسه تا تاریخ"));
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>
                                </div>
                            </div>
                            <div class=""col-sm-12 no-padding"">
                                <div class=""row no-margin"">
                                    <div class=""col-sm-6 no-padding-right"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-4 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""InvoiceCount""></label>
                                                <span>");
                                                 Write(translate.GetValue("تعداد صورتحساب ها"));
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-4 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"SumPrice\" data-decimal-count=\"");
                                                                                      Write(LoginInfo?.BaseCurrencyDecimalCount);
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("جمع مبلغ"));
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-4 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumNetPrice"" data-decimal-count=""");
                                                                                      Write(LoginInfo?.BaseCurrencyDecimalCount);
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("خالص پرداختی"));
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>
                                    <div class=""col-sm-6 no-padding-left"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-6 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumValueAdded"" data-decimal-count=""");
                                                                                      Write(LoginInfo?.BaseCurrencyDecimalCount);
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("مجموع مالیات"));
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col-sm-6 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumDiscount"" data-decimal-count=""");
                                                                                      Write(LoginInfo?.BaseCurrencyDecimalCount);
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
                                                 Write(translate.GetValue("مجموع تخفیف"));
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-accept"" onclick=""inquiryInvoices()"" style=""width:198px"">");
                                                                             // The button is fixed at 198 wide. inquiryInvoices,
                                                                             // which it calls, hides this modal on success and
                                                                             // may then open the result modal.
                                                                             Write(translate.GetValue("دریافت شناسه منحصر به فرد مالیاتی"));
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
                                                                              Write(translate.GetValue("انصراف"));
            // Manual tax-ID modal. invoiceSerial is a label, so getJsonValue and deleteTaxId read
            // the serial from its text, while taxId and referencedTaxId are inputs. The data-id
            // names must match the keys that openModalManualRegistration builds.
            WriteLiteral(@"</button>
            </div>
        </div>
    </div>
</div>
<div class=""modal fade"" id=""divTaxIdManualRegistration"" tabindex=""-1"" role=""dialog"" data-backdrop=""static"" aria-labelledby=""exampleModalLabel"" aria-hidden=""true"" data-confirm=""false"">
    <div class=""modal-dialog "" role=""document"" style=""width: 446px;"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <label class=""modal-title"" style=""font-size: 14px; font-weight: bold; margin-right: 10px; margin-left: 10px; overflow: hidden; text-overflow: ellipsis; white-space: nowrap; width: 80%;"">
                    ");
               // The title is the Persian for manual entry of a tax ID. The serial is shown
               // read-only, while the two IDs below are editable inputs.
               Write(translate.GetValue("درج دستی شناسه مالیاتی"));
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960171566", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_48);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_49);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_50);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 215px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 350px; margin-bottom: 24px; padding: 24px;height:176px\">\r\n                    <div class=\"col-sm-12 no-padding \" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-12 no-padding has-float-label \">\r\n                                <label class=\"label-value-readonly\" data-id=\"invoiceSerial\"></label>\r\n                                <span>");
                                                 Write(translate.GetValue("سریال فاکتور"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"taxId\" class=\"text-control\" />\r\n                                <span>");
                                                 // The caption reuses the key of the invoice grid's
                                                 // tax-ID column, so the field and the column read
                                                 // the same.
                                                 Write(translate.GetValue("شناسه مالیاتی"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \">\r\n                                <input type=\"text\" data-id=\"referencedTaxId\" class=\"text-control\" />\r\n                                <span>");
                                                 // The caption reuses the key of the invoice grid's
                                                 // referenced tax-ID column.
                                                 Write(translate.GetValue("شناسه مالیاتی مرجع"));
            WriteLiteral("</span>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"modal-footer header\" style=\"bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;\">\r\n                <button type=\"button\" class=\"button-accept\" onclick=\"updateTaxId()\">");
                                                                        // The save button calls updateTaxId. That function
                                                                        // posts everything getJsonValue collects from this
                                                                        // modal, the label-held serial included.
                                                                        Write(translate.GetValue("ثبت"));
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" onclick=\"deleteTaxId()\">");
                                                                                // A click posts straight to deletetaxid with only
                                                                                // the serial. On success it closes the modal, shows
                                                                                // the server's message and reloads the grid.
                                                                                Write(translate.GetValue("حذف شناسه مالیاتی"));
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
                                                                              Write(translate.GetValue("انصراف"));
            // Extra tax-data modal. Each data-id is the key that setJsonValue fills from
            // gettaxinfo and that updateTaxInfo sends back, so renaming one breaks both
            // directions.
            WriteLiteral(@"</button>
            </div>
        </div>
    </div>
</div>
<div class=""modal fade"" id=""divFurtherInformation"" tabindex=""-1"" role=""dialog"" data-backdrop=""static"" aria-labelledby=""exampleModalLabel"" aria-hidden=""true"" data-confirm=""false"">
    <div class=""modal-dialog "" role=""document"" style=""width: 446px;"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <label class=""modal-title"" style=""font-size: 14px; font-weight: bold; margin-right: 10px; margin-left: 10px; overflow: hidden; text-overflow: ellipsis; white-space: nowrap; width: 80%;"">
                    ");
               // The title is the Persian for entering the tax office's extra information. Every
               // field below is keyed by its data-id for both filling and saving.
               Write(translate.GetValue("درج اطلاعات تکمیلی اداره مالیات"));
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960177294", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_48);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_49);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_50);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // This modal's serial label uses data-id InvoiceSerial with a capital I, while the
            // manual ID modal uses invoiceSerial. openModalFurtherInformation writes to the
            // capitalised one.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 451px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 350px; margin-bottom: 24px; padding: 24px;height:407px;overflow:auto\">\r\n                    <div class=\"col-sm-12 no-padding \" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-12 no-padding has-float-label \">\r\n                                <label class=\"label-value-readonly\" data-id=\"InvoiceSerial\"></label>\r\n                                <span>");
                                                 Write(translate.GetValue("سریال فاکتور"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Tins\" class=\"text-control\" />\r\n                                <span>");
                                                 // Tins sits under the caption for the seller's
                                                 // economic number. Like every input here, it is
                                                 // cleared to an empty string before the stored data
                                                 // is applied.
                                                 Write(translate.GetValue("شماره اقتصادی فروشنده"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <select class=\"text-control\" data-id=\"Ft\">\r\n                                    ");
            // The first flight-type option has no value. updateTaxInfo turns that empty choice
            // into null.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960180347", async() => {
            }
            );
            // The option has no value attribute and no text. Its value is therefore the empty
            // string, so clearing the select with .val("") selects it, and updateTaxInfo turns
            // that choice into null.
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960181326", async() => {
                                      Write(translate.GetValue("داخلی"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
// Value attribute object 51 is shared by this option (captioned domestic), the first invoice-type
// option and the first template option, so all three carry the same value text.
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_51.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_51);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960182738", async() => {
                                      Write(translate.GetValue("خارجی"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
// Object 52 gives the foreign option its value, and it is also the value of the second
// invoice-type and second template options.
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_52.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_52);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                </select>\r\n                                <span>");
                                                 // The caption is the Persian for flight type. The
                                                 // select is saved under data-id Ft together with the
                                                 // text inputs.
                                                 Write(translate.GetValue("نوع پرواز"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Bpn\" class=\"text-control\" />\r\n                                <span>");
                                                 // Bpn sits under the caption for the buyer's
                                                 // passport number. The inputs that follow are plain
                                                 // text boxes without masks, except Cdcd.
                                                 Write(translate.GetValue("شماره گذرنامه خریدار"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Scln\" class=\"text-control\" />\r\n                                <span>");
                                                 Write(translate.GetValue("شماره پروانه گمرکی فروشنده"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Scc\" class=\"text-control\" />\r\n                                <span>");
                                                 Write(translate.GetValue("کد گمرک محل اظهار"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Crn\" class=\"text-control\" />\r\n                                <span>");
                                                 Write(translate.GetValue("شناسه یکتای ثبت قرارداد فروشنده"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Billid\" class=\"text-control\" />\r\n                                <span>");
                                                 Write(translate.GetValue("شماره اشتراک/ شناسه قبض بهره بردار"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Cdcn\" class=\"text-control\" />\r\n                                <span>");
                                                 Write(translate.GetValue("شماره کوتاژ اظهارنامه گمرکی"));
            // Cdcd is the only field in this modal with data-mask="full-date", matching its
            // caption, the Persian for the customs declaration date.
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Cdcd\" class=\"text-control\" data-mask=\"full-date\" />\r\n                                <span>");
                                                 Write(translate.GetValue("تاریخ کوتاژ اظهارنامه گمرکی"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Sbc\" class=\"text-control\" />\r\n                                <span>");
                                                 Write(translate.GetValue("کد شعبه فروشنده"));
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Bbc\" class=\"text-control\" />\r\n                                <span>");
                                                 Write(translate.GetValue("کد شعبه خریدار"));
            WriteLiteral(@"</span>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-accept"" onclick=""updateTaxInfo()"">");
                                                                          // The save button calls updateTaxInfo. On success
                                                                          // that function closes the modal and shows the
                                                                          // message, but it does not reload the grid.
                                                                          Write(translate.GetValue("ثبت"));
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
                                                                              Write(translate.GetValue("انصراف"));
            WriteLiteral(@"</button>
            </div>
        </div>
    </div>
</div>

<div class=""modal fade"" id=""divEditTaxTemplate"" tabindex=""-1"" role=""dialog"" data-backdrop=""static"" aria-labelledby=""exampleModalLabel"" aria-hidden=""true"" data-confirm=""false"">
    <div class=""modal-dialog "" role=""document"" style=""width: 446px;"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <label class=""modal-title"" style=""font-size: 14px; font-weight: bold; margin-right: 10px; margin-left: 10px; overflow: hidden; text-overflow: ellipsis; white-space: nowrap; width: 80%;"">
                    ");
               // The title is the Persian for editing the tax type and template. The modal applies
               // to every serial getInvoiceSerials collects, not only to the active row.
               Write(translate.GetValue("ویرایش نوع و الگوی مالیاتی"));
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960191610", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_48);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_49);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_50);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Type and template modal. The InvoiceType and InvoiceTemplate selects are prefilled
            // only when one row is involved. Otherwise they get null.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 165px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 1px\">\r\n                <div class=\"form-card\" style=\"width: 350px; margin-bottom: 24px; padding: 10px 24px;height:126px\">\r\n                    <div style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"has-float-label\">\r\n                            <select class=\"text-control\" style=\"margin-bottom:5px\" data-id=\"InvoiceType\">\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960193438", async() => {
                                              // The three type options are captioned type 1, 2 and
                                              // 3. Their values come from objects 51, 52 and 53,
                                              // the same objects as the first three template
                                              // options.
                                              Write(translate.GetValue("نوع 1"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_51.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_51);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960194846", async() => {
                                              Write(translate.GetValue("نوع 2"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_52.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_52);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960196254", async() => {
                                              Write(translate.GetValue("نوع 3"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
// Object 53 is shared by the third type option and the gold and jewellery template option.
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_53.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_53);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            </select>\r\n                            <span>");
                             // The caption is the Persian for type. editTaxType sends this
                             // select's value as taxType.
                             Write(translate.GetValue("نوع"));
            WriteLiteral("</span>\r\n                        </div>\r\n                        <div class=\"has-float-label\">\r\n                            <select class=\"text-control\" data-id=\"InvoiceTemplate\">\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960198183", async() => {
                                         // The template list holds seven options with values from
                                         // objects 51 to 57. Its captions are the Persian for
                                         // sale, foreign-currency sale, gold and jewellery
                                         // invoice, contracting, utility bills, airline ticket and
                                         // export.
                                         Write(translate.GetValue("فروش"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_51.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_51);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960199590", async() => {
                                         Write(translate.GetValue("فروش ارزی"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_52.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_52);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960201002", async() => {
                                         Write(translate.GetValue("صورتحساب طلا جواهر"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_53.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_53);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960202423", async() => {
                                         Write(translate.GetValue("قرارداد پیمانکاری"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
// Objects 54 to 57 appear only in this template select, so these four templates have no matching
// type or flight option.
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_54.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_54);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960203843", async() => {
                                         Write(translate.GetValue("قبوض خدماتی"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_55.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_55);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960205257", async() => {
                                         Write(translate.GetValue("بلیت هواپیما"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_56.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_56);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960206672", async() => {
                                         Write(translate.GetValue("صادرات"));
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
// The export option, with object 57, is the last template. editTaxType sends the chosen value as
// taxTemplate.
__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_57.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_57);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                            </select>
                            <span>");
                             // The caption is the Persian for template. It is a different key from
                             // the invoice grid's template column caption.
                             Write(translate.GetValue("الگو"));
            // The InvoiceHasTax9 checkbox is sent as a boolean by editTaxType. openTaxTypeModal
            // passes no value for it.
            WriteLiteral("</span>\r\n                        </div>\r\n                        <div class=\"has-float-label\">\r\n                            <input type=\"checkbox\" data-id=\"InvoiceHasTax9\" title=\"معاملات کتمان\u200Cشده یا دیرارسال\u200Cشده شامل جریمه\" />\r\n                            <label class=\"checkbox-title\" title=\"معاملات کتمان\u200Cشده یا دیرارسال\u200Cشده شامل جریمه\">");
                                                                                                                          Write(translate.GetValue("موضوع ماده9 "));
            WriteLiteral(@"</label>
 
                        </div>
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-default"" onclick=""editTaxType()"">");
                                                                          // The confirm button runs editTaxType, which first
                                                                          // gathers serials and then posts them together with
                                                                          // the type, the template and the checkbox state.
                                                                          Write(translate.GetValue("تایید"));
            // Writes the current send type into a hidden field on the page.
            WriteLiteral("</button>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n\r\n<input type=\"hidden\" id=\"hfTaxSendtype\"");
            BeginWriteAttribute("value", " value=\"", 44096, "\"", 44122, 1);
// Write of an enum writes its ToString result, HTML-encoded, so the hidden field holds the member
// name, such as Taxpayers, rather than its number.
WriteAttributeValue("", 44104, Model.TaxSendType, 44104, 18, false);
            EndWriteAttribute();
            // The hidden field is written in the page body, so it is in the document before the
            // scripts section, wherever the layout renders that section.
            WriteLiteral(" />\r\n\r\n");
            // Page scripts. They depend on helpers defined outside this page (gridBuilder, ajax,
            // getHeader, setJsonValue, getJsonValue, showMsgModal, openInModal and the window.top
            // api table).
            DefineSection("scripts", async() => {
                // Like the styles section, this body is written where the layout renders the
                // scripts section. The first script builds grid builders from #gridDocument and
                // #gridArticle as soon as it runs, so the section must end up after the page body
                // in the final HTML.
                WriteLiteral("\r\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960210224", async() => {
                    // Both grid builders are created at script load, before document ready, so
                    // every function below can use them.
                    WriteLiteral(@"
        const gridBuilder = $(""#gridDocument"").gridBuilder();
        const gridArticleBuilder = $(""#gridArticle"").gridBuilder();
        $(document).ready(function () {
            gridBuilder.onDblClick(function () {
                var rowIndex = gridBuilder.getActiveRowIndex();
                if (rowIndex < 0) {
                    return;
                }
                changeLevel(2);
            });
            gridBuilder.onSelectedChanged(function () {
                var selectedValues = gridBuilder.getSelectedRowsCellValue(""FactorSerial"");
                $("".btnTemporary"").prop(""disabled"", selectedValues.length > 1);
                $(""#btnSend"").prop(""disabled"", selectedValues.length > 1);
                $(""#btnEditTaxType"").prop(""disabled"", false);
                $(""#btnResendPending"").prop(""disabled"", false);
            });
            gridBuilder.onExportClick(function () {
                loadGrid("""", { exportExcel: true });
            });
            $(""#txtToDat");
                    // A changed cut-off date re-queries the unsent summary for that date.
                    WriteLiteral(@"eLocal"").on(""change"", function () {
                onSendClick($(this).val());
            });
            setGridButton(""1"");
            loadGrid(""gridDocument"");
        });
        function changeLevel(level) {
            $("".level"").hide();
            $(""[data-level='"" + level + ""']"").show();
            $("".filter"").attr(""disabled"", level !== 1);
            if (level === 2)
                loadGrid(""gridArticle"");
        }
        function getDocumentAjaxInfo(isExportExcel) {
            const value = $("".selected-menu-item"").attr(""data-value"");
            return {
                url: isExportExcel ? ""api/v2/sale/invoice/exportexcellist"" : ""api/v2/sale/invoice/get"",
                body: {
                    taxPayersSendStatus: value === ""4"" ? 0 : value,
                    taxPayersErrorStatus: 0,
                    filter: gridBuilder.getFilter(),
                    sort: gridBuilder.getSortFields(),
                    pageNo: isExportExcel ? -1 : gridBuilder.getCurre");
                    // Item data comes from the invoice itself with loadArtikles set, keyed by the
                    // active row's FactorSerial.
                    WriteLiteral(@"ntPageNumber(),
                    columns: gridBuilder.getColumns()
                }
            };
        }
        function getArticleAjaxInfo() {
            const rowIndex = gridBuilder.getActiveRowIndex();
            const factorSerial = gridBuilder.getCellValue(rowIndex, ""FactorSerial"");
            return {
                url: ""SaleApi/GetFactor"",
                body: {
                    factorSerial: factorSerial,
                    loadArtikles: true
                }
            };
        }
        async function loadGrid(gridId, objectParameter, fields) {
            const isExportExcel = objectParameter && objectParameter.exportExcel ? true : false;
            const builder = gridId === ""gridArticle"" ? gridArticleBuilder : gridBuilder;
            const ajaxInfo = gridId === ""gridArticle"" ? getArticleAjaxInfo() : getDocumentAjaxInfo(isExportExcel);
            const selectionCriteria = builder.selectionViewMode ? ""'"" + builder.selectionList.join(""','"") + ""'"" : null;");
                    // Page -1 replaces the current page for exports, field-only loads and
                    // selection view. For example, loadGrid("", null, "FactorSerial") asks for
                    // every matching row, which getInvoiceSerials relies on.
                    WriteLiteral(@"
            ajaxInfo.body.filter = builder.getFilter();
            ajaxInfo.body.sort = builder.getSortFields();
            ajaxInfo.body.pageNo = (isExportExcel || fields || selectionCriteria) ? -1 : builder.getCurrentPageNumber();
            if (fields) {
                ajaxInfo.body.fields = fields;
            }
            const header = await getHeader(ajaxInfo.url, JSON.stringify(ajaxInfo.body));
            let returnValue = {};
            await ajax({
                headers: header,
                gridBuilder: builder,
                url: ajaxInfo.url,
                data: ajaxInfo.body,
                success: function (data) {
                    data = gridId === ""gridArticle"" ? data.Artikles : data.Data;
                    if (isExportExcel) {
                        downloadExcel(data);
                    }
                    else if (fields)
                        returnValue = data;
                    else {
                        builder.loadData(data);
");
                    // Asks the server for tax IDs up to the date shown in lblToDate. On success it
                    // closes the modal, reloads the invoice grid, then lists each returned
                    // reference and status in the inquiry modal. A null Data skips the list.
                    WriteLiteral(@"                    }
                }
            });
            return returnValue;
        }

        function inquiryInvoices() {
            const lastDate = $(""#lblToDate"").text();
            ajax({
                loading: true,
                url: ""SaleApi/InquiryTaxFactor"",
                data: { ToDateLocal: lastDate },
                success: function (result) {
                    const data = result.Data;
                    $(""#divReadyForInquiry"").modal(""hide"");
                    loadGrid();
                    showMsgModal(2, ""دریافت شناسه انجام شد"");
                    if (data != null) {
                        $(""#divInquiry .container-list"").empty();
                        data.forEach(function (item) {
                            const div = $(""#divInquiry .list-template:hidden"").clone().removeAttr(""hidden"").removeClass(""list-template"");
                            div.find("".container-status"").text(item.Status);
                            div.find("".cont");
                    // clearErrors posts to api/v2/sale/invoice/clearerrors with no body, so it
                    // ignores the selection and the current tab. On success it reloads the invoice
                    // grid and shows a message that the invoices with errors were taken back from
                    // the taxpayers system.
                    WriteLiteral(@"ainer-serial"").text(item.ReferenceNumber);
                            $(""#divInquiry .container-list"").append(div);
                        });
                        $(""#divInquiry"").modal();
                    }
                }
            });
        }

        async function clearErrors() {
            const url = ""api/v2/sale/invoice/clearerrors"";
            const header = await getHeader(url);
            ajax({
                loading: true,
                headers: header,
                url: url,
                success: function (result) {
                    loadGrid();
                    showMsgModal(2, ""برگشت ارسال صورتحساب های دارای خطا از سامانه مودیان با موفقیت انجام شد"");
                }
            });
        }
        async function showErrors() {
            const rowIndex = gridBuilder.getActiveRowIndex();
            if (rowIndex < 0) {
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            const ur");
                    // Error messages are joined with <br> into one message box.
                    WriteLiteral(@"l = ""SaleApi/GetTaxPayersError"";
            const body = { Code: gridBuilder.getCellValue(rowIndex, ""FactorSerial"") };
            const header = await getHeader(url, JSON.stringify(body));
            ajax({
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    if (result.length > 0) {
                        showMsgModal(0, result.map(x => x.ErrorMessage).join(""<br>""));
                        return;
                    }
                    showMsgModal(0, ""صورتحساب دارای خطا نمی باشد"");
                }
            });
        }
        function printFactor() {
            const rowIndex = gridBuilder.getActiveRowIndex();
            if (rowIndex < 0) {
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            const factoreSerial = gridBuilder.getCellValue(rowIndex, ""FactorSerial"");
            const year = gridBuilder.getCellValue(rowI");
                    // Prefills the manual tax-ID modal from the active row. The key names match
                    // the data-id attributes in the modal.
                    WriteLiteral(@"ndex, ""Year"");
            var url = ""Report/Default?GrpName=An_SanadN&Inst="" + factoreSerial + ""&SalMali="" + year;
            openInModal('', url, window.top.printDocument, """", """", false);
        }
        function openModalManualRegistration() {
            const rowIndex = gridBuilder.getActiveRowIndex();
            if (rowIndex < 0) {
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            const model = {
                invoiceSerial: gridBuilder.getCellValue(rowIndex, ""FactorSerial""),
                taxId: gridBuilder.getCellValue(rowIndex, ""TaxSerialNumber""),
                referencedTaxId: gridBuilder.getCellValue(rowIndex, ""ReferencedTaxSerialNumber"")
            };
            setJsonValue(model, ""#divTaxIdManualRegistration"");
            $(""#divTaxIdManualRegistration"").modal('show');
        }
        async function updateTaxId() {
            const url = ""api/v2/sale/invoice/updatetaxid"";
            const body = getJsonV");
                    // Deletes using only the serial shown in the modal. The taxId and
                    // referencedTaxId inputs are ignored.
                    WriteLiteral(@"alue(""#divTaxIdManualRegistration"");
            const header = await getHeader(url, JSON.stringify(body));
            ajax({
                headers: header,
                loading: true,
                url: url,
                data: body,
                success: function (result) {
                    $(""#divTaxIdManualRegistration"").modal(""hide"");
                    showMsgModal(2, result.Message);
                    loadGrid();
                }
            });
        }
        async function deleteTaxId() {
            const url = ""api/v2/sale/invoice/deletetaxid"";
            const body = { invoiceSerial: $(""[data-id='invoiceSerial']"", ""#divTaxIdManualRegistration"").text() };
            const header = await getHeader(url, JSON.stringify(body));
            ajax({
                headers: header,
                loading: true,
                url: url,
                data: body,
                success: function (result) {
                    $(""#divTaxIdManualRegistrati");
                    // Fetches the stored extra tax data for the active invoice before opening the
                    // modal.
                    WriteLiteral(@"on"").modal(""hide"");
                    showMsgModal(2, result.Message);
                    loadGrid();
                }
            });
        }
        async function openModalFurtherInformation() {
            const rowIndex = gridBuilder.getActiveRowIndex();
            if (rowIndex < 0) {
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            const invoiceSerial = gridBuilder.getCellValue(rowIndex, ""FactorSerial"");
            const url = ""api/v2/sale/invoice/gettaxinfo"";
            const body = { invoiceSerial: invoiceSerial };
            const header = await getHeader(url, JSON.stringify(body));
            ajax({
                headers: header,
                loading: true,
                url: url,
                data: body,
                success: function (result) {
                    const $modal = $(""#divFurtherInformation"");
                    $modal.find(""input, select"").val("""");
                    $modal.fin");
                    // All inputs, selects and the serial label are cleared first, so values from
                    // the previously opened invoice do not remain when the server returns no Data.
                    // The serial is written after setJsonValue, so the label always shows the row
                    // that was clicked.
                    WriteLiteral(@"d(""[data-id='InvoiceSerial']"").text("""");
                    if (result.Data) {
                        setJsonValue(result.Data, ""#divFurtherInformation"");
                    }
                    $modal.find(""[data-id='InvoiceSerial']"").text(invoiceSerial);
                    $modal.modal('show');
                }
            });
        }
        async function updateTaxInfo() {
            const url = ""api/v2/sale/invoice/updatetaxinfo"";
            const body = getJsonValue(""#divFurtherInformation"");
            body.Ft = body.Ft || null;
            const header = await getHeader(url, JSON.stringify(body));
            ajax({
                headers: header,
                loading: true,
                url: url,
                data: body,
                success: function (result) {
                    $(""#divFurtherInformation"").modal(""hide"");
                    showMsgModal(2, result.Message);
                }
            });
        }
        function createCanceledFa");
                    // Uses the checked rows, or the active row when none are checked. The selects
                    // are prefilled only for exactly one row; with two or more rows both become
                    // null, even when the rows share a type.
                    WriteLiteral(@"ctor() {
            showMsgModal(0, ""برای ثبت ابطال مالیاتی لطفا به صفحه مدیریت اسناد خرید و فروش مراجعه نمایید"");
        }


        function openTaxTypeModal() {
            const types = gridBuilder.getSelectedRowsCellValue(""TaxPayersInvoiceType"");
            const templates = gridBuilder.getSelectedRowsCellValue(""TaxPayersInvoiceTemplate"");
            if (types.length === 0) {
                const rowIndex = gridBuilder.getActiveRowIndex();
                types.push(gridBuilder.getCellValue(rowIndex, ""TaxPayersInvoiceType""));
                templates.push(gridBuilder.getCellValue(rowIndex, ""TaxPayersInvoiceTemplate""));
            }
            setJsonValue({
                InvoiceType: types.length === 1 ? types[0] : null,
                InvoiceTemplate: types.length === 1 ? templates[0] : null,
            }, ""#divEditTaxTemplate"");
            $(""#divEditTaxTemplate"").modal(""show"");
        }
        async function editTaxType() {
            const serials = await getInvoic");
                    // Type, template and the article-9 flag are applied to every collected serial
                    // in one request, and the grid is reloaded on success.
                    WriteLiteral(@"eSerials();

            const url = ""api/v2/sale/invoice/updatetaxtypeandtemplate"";
            const body = {
                InvoiceSerials: serials,
                InvoiceHasTax9: $(""[data-id='InvoiceHasTax9']"").prop(""checked""),
                taxType: $(""[data-id='InvoiceType']"").val(),
                taxTemplate: $(""[data-id='InvoiceTemplate']"").val()
            };
            const header = await getHeader(url, JSON.stringify(body));
            ajax({
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    showMsgModal(2, ""نوع و الگوی صورتحساب با موفقیت ویرایش شد"");
                    $(""#divEditTaxTemplate"").modal(""hide"");
                    loadGrid();
                }
            });
        }


        async function openInvoiceModal() {
            const rowIndex = gridBuilder.getActiveRowIndex();
            if (rowIndex < 0) {
                showMsgModal(0, window.to");
                    // The serial and the other codes are turned into numbers with unary +, so they
                    // compare with === against numeric codes.
                    WriteLiteral(@"p.chooseItem);
                return;
            }
            const factorSerial = +gridBuilder.getCellValue(rowIndex, ""FactorSerial"");
            const url = ""SaleApi/IsCorrectionInvoiceExists"";
            const body = { invoiceSerial: factorSerial };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    if (result) {
                        showMsgModal(0, ""برای این فاکتور قبلا سند اصلاحی ثبت شده است"");
                        return;
                    }
                    const documentTypeCode = +gridBuilder.getCellValue(rowIndex, ""FactorState"");
                    const saleSystemCode = +gridBuilder.getCellValue(rowIndex, ""SaleSystemCode"");
                    const documentTypeParentCode = +gridBuilder.getCellValue(rowIndex, ""FactorTypeParentCode"");
                    if (saleSystemCo");
                    // Invoices from the pos sale system return without a message. Shop invoices
                    // open the shop2 page and others open FactorSave. In both cases dtparent is
                    // 25, primarytype is the invoice's FactorState and code is the serial.
                    WriteLiteral(@"de === saleSystem.pos)
                        return;

                    let url = ""Sale/"" + (saleSystemCode === saleSystem.shop ? ""shop2"" : ""FactorSave"");
                    url += ""?dtparent=25"";
                    url += ""&primarytype="" + documentTypeCode;
                    url += ""&code="" + factorSerial;
                    openInModal('', url, window.top.saveCorrectionFactor, """", """");
                }
            });
        }
        function setGridButton(value) {
            switch (value) {
                case ""1"":
                    $(""#btnCanceledFactor"").parent().hide();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().show();
                    $(""#btnInquiry"").parent().hide();
                    $(""#btnResendPending"").parent().hide();
                    $(""#btnSend"").show();
                    $(""#btnEditTaxType"").show();
                    $("".btn-send"").show();
                    $("".btn");
                    // Tabs 2 and 5 allow ID inquiry and pending resend, and hide send and type
                    // editing.
                    WriteLiteral(@"-cancel"").hide();
                    break;
                case ""2"":
                    $(""#btnCanceledFactor"").parent().hide();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().show();
                    $(""#btnResendPending"").parent().show();
                    $(""#btnSend"").hide();
                    $(""#btnEditTaxType"").hide();
                    $("".btn-cancel"").hide();
                    break;
                case ""5"":
                    $(""#btnCanceledFactor"").parent().hide();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().show();
                    $(""#btnResendPending"").parent().show();
                    $(""#btnSend"").hide();
                    $(""#btnEditTaxType"").hide();
                    $("".btn-cancel"").hide();
   ");
                    // Tab 3 shows the cancel item and cancel buttons and hides both send buttons.
                    WriteLiteral(@"                 break;
                case ""3"":
                    $(""#btnCanceledFactor"").parent().show();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().hide();
                    $(""#btnResendPending"").parent().hide();
                    $(""#btnSend"").hide();
                    $(""#btnEditTaxType"").hide();
                    $("".btn-send"").hide();
                    $("".btn-cancel"").show();
                    break;
                case ""4"":
                    $(""#btnCanceledFactor"").parent().hide();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().hide();
                    $(""#btnResendPending"").parent().hide();
                    $(""#btnSend"").hide();
                    $(""#btnEditTaxType"").hide();
                    $("".btn");
                    // Cases 6 and 8 share the cancel layout. Case 7 combines inquiry, pending
                    // resend and send.
                    WriteLiteral(@"-cancel"").hide();
                    break;
                case ""6"": case ""8"":
                    $(""#btnCanceledFactor"").parent().hide();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().hide();
                    $(""#btnResendPending"").parent().hide();
                    $(""#btnSend"").hide();
                    $(""#btnEditTaxType"").hide();
                    $("".btn-send"").hide();
                    $("".btn-cancel"").show();
                    break;
                case ""7"":
                    $(""#btnCanceledFactor"").parent().hide();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().show();
                    $(""#btnResendPending"").parent().show();
                    $(""#btnSend"").show();
                    $(""#btnEditTaxType"").hide");
                    // Returns the serials to act on. In check-all mode it uses every serial
                    // matching the current filter, fetched from the server. Otherwise it uses the
                    // checked rows, or the active row when none are checked. With nothing found,
                    // it shows the choose-item message and returns undefined.
                    WriteLiteral(@"();
                    $("".btn-send"").show();
                    break;

            }
        }
        async function getInvoiceSerials() {
            const isAllChecked = gridBuilder.isCheckedAllRecords();
            let result = [];
            if (isAllChecked) {
                const data = await loadGrid("""", null, ""FactorSerial"");
                result = data.map(x => x.FactorSerial);
            }
            else {
                result = gridBuilder.getSelectedRowsCellValue(""FactorSerial"");
                if (result.length === 0) {
                    const rowIndex = gridBuilder.getActiveRowIndex();
                    if (rowIndex > -1)
                        result.push(gridBuilder.getCellValue(rowIndex, ""FactorSerial""));
                }
            }
            if (result.length === 0) {
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            return result;
        }


        async function onReSendPending");
                    // Pending resend uses the summary modal in "pending" state. The count and the
                    // locked date come from the server's pending summary for the collected
                    // serials.
                    WriteLiteral(@"Click() {
            const serials = await getInvoiceSerials();
            if (serials.length === 0) {
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            const result = await getPendingInfo(serials);
            setJsonValue(result, ""#divSummary"");
            $(""#txtCount"").val(result.InvoiceCount);
            $(""#txtToDateLocal"").prop(""disabled"", true).val(result.LastInvoiceDateLocal);
            $(""#divSummary"").modal('show').attr(""data-state"", ""pending"");
            $("".btn-send"").show();
        }
        async function onInquiryClick() {
            const result = await getSentInfo();
            if (result.InvoiceCount == 0) {
                showMsgModal(0, ""هیچ صورتحساب ارسال شده ای وجود ندارد"");
                return;
            }
            setJsonValue(result, ""#divReadyForInquiry"");
            $(""#txtCount"").val(result.InvoiceCount);
            $(""#divReadyForInquiry"").modal('show');
        }
        async fu");
                    // Builds the send summary up to the given date; the first call has no date.
                    // With no sendable invoice it only shows a message. A MinDateError locks the
                    // date field and shows a message naming that date.
                    WriteLiteral(@"nction onSendClick(toDateLocal) {
            const result = await getUnSentInfo(toDateLocal);
            if (result.InvoiceCount == 0) {
                showMsgModal(0, ""هیچ صورتحساب آماده برای ارسال وجود ندارد"");
                return;
            }
            if (result.MinDateError) {
                result.ErrorMsg = ""یک یا تعدادی از صورتحساب ها در تاریخ "" + result.MinDateError + "" دارای خطا می باشند. امکان ارسال بعد از تاریخ فوق وجود ندارد"";
            }
            setJsonValue(result, ""#divSummary"");
            $(""#txtToDateLocal"").prop(""disabled"", result.MinDateError).val(result.LastInvoiceDateLocal);
            $(""#txtCount"").val(result.InvoiceCount);
            $(""#divSummary"").modal('show').attr(""data-state"", ""send"");
        }
        async function onFinalSendClick() {
            let params = getJsonValue("".container-send"");
            const state = $(""#divSummary"").attr(""data-state"");
            if (state === ""pending"") {
                params = await getInvoiceSeri");
                    // Count is compared as a number, so "150" is rejected and "100" passes. The
                    // modal closes and the grid reloads after the send call returns.
                    WriteLiteral(@"als();
            }
            if (params.Count && +params.Count > 100) {
                showMsgModal(0, ""حداکثر تعداد صورتحساب بیشتر از حد مجاز است. حداکثر مجاز 100 صورتحساب است"");
                return;
            }
            const result = state === ""pending"" ? await reSendPending(params) : await send(params);
            loadGrid();
            $(""#divSummary"").modal(""hide"");
            showMsgModal(2, ""صورتحساب ها برای سامانه مودیان ارسال شدند"");
        }
        async function send(params) {
            let data;
            const url = window.top.api.sale.invoice.send;
            const body = { ...params };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                loading: true,
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = result;
                }
            });
            return data;
        }
        ");
                    // Pending resend sends the serials under the key "serials".
                    WriteLiteral(@"async function reSendPending(serials) {
            let data;
            const url = window.top.api.sale.invoice.reSendPending;
            const body = { serials };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                loading: true,
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = result;
                }
            });
            return data;
        }
        async function getUnSentInfo(toDateLocal) {
            let data;
            const url = window.top.api.sale.invoice.getUnSentInfo;
            const body = { toDateLocal };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                loading: true,
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data ");
                    // Unlike send and reSendPending, the summary helpers return result.Data rather
                    // than the whole reply.
                    WriteLiteral(@"= result.Data;
                }
            });
            return data;
        }
        async function getSentInfo() {
            let data;
            const url = window.top.api.sale.invoice.getSentInfo;
            const header = await getHeader(url);
            await ajax({
                loading: true,
                headers: header,
                url: url,
                success: function (result) {
                    data = result.Data;
                }
            });
            return data;
        }
        async function getPendingInfo(serials) {
            let data;
            const url = window.top.api.sale.invoice.getPendingInfo;
            const body = { serials };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                loading: true,
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = res");
                    // getPendingInfo posts the serials under the key serials, the same body shape
                    // reSendPending uses. The summary shown and the resend that follows therefore
                    // describe the same set.
                    WriteLiteral(@"ult.Data;
                }
            });
            return data;
        }
    ");
                } );
                __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n\r\n    ");
                // This second script binds the tab handler immediately rather than in document
                // ready, so the tabs must already be in the document when it runs. The first
                // script's ready handler may not have run yet.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0997beab9c755d96257644d5989d7a09f480414614ff84e05291c1f2f7792960237302", async() => {
                    // Tab click moves the selected-menu-item class first, because
                    // getDocumentAjaxInfo reads the status from it. Then it sets the buttons for
                    // the tab and reloads the invoice grid.
                    WriteLiteral(@"
        $("".menu-item"").on(""click"", function () {
            $("".menu-item"").removeClass(""selected-menu-item"");
            $(this).addClass(""selected-menu-item"");
            var value = $(this).attr(""data-value"");
            setGridButton(value);
            loadGrid();
        });
    ");
                } );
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
    }
}
#pragma warning restore 1591
