/*
 * Renders the page that lists sale invoices and their state in the taxpayer system. It reads login
 * info from the X-User-Token header, writes a styles section and a row of tabs that filter by send
 * status, and draws a multi-select document grid with an action menu. It also writes a hidden
 * article grid, shown on double-click, then seven modal dialogs and a hidden input holding
 * Model.TaxSendType. The scripts section ties these together. The selected tab's data-value
 * becomes the status filter of the list request, and selected rows turn into invoice serials
 * through getInvoiceSerials. The send, resend, inquiry, tax-ID and type/template endpoints then
 * receive those serials or dates, and on success the grid reloads.
 */
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using Utils;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using System.Text.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.Application.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
using RENNOTIA.Valtelix.UI.Models

#line default
#line hidden
#nullable disable
    ;
#nullable restore
#line 3 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
using RENNOTIA.Valtelix.Application.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
using RENNOTIA.Valtelix.Domain.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
using RENNOTIA.Valtelix.Application.DTOs.SaleDTO;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
using RENNOTIA.Valtelix.Application.DTOs.GnDTO;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8", @"/Views/Sale/TaxList.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Sale/TaxList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed partial class Views_Sale_TaxList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::RENNOTIA.Valtelix.UI.Models.TaxListViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in document order: it parses the user header, registers the styles
        /// section, writes the tabs, both grids, the dialogs and the hidden input, and then
        /// registers the scripts section. Every tag-helper block follows one pattern. It begins a
        /// scope with the tag name and a child-content lambda, creates the helper, sets its
        /// properties and records them as attributes, runs it, fills its content if the helper left
        /// it unchanged, writes the output and ends the scope so the parent is current again.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 10 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
  
    // The title is handed to the layout through ViewData; this page does not write it.
    ViewData["Title"] = "اتصال به سامانه مودیان";
    // LoginInfo stays null unless the header below carries a JSON object. The price labels in the
    // summary and inquiry dialogs later read BaseCurrencyDecimalCount from it.
    TGn_LoginInfo LoginInfo = null;
    // The user's login info arrives as JSON in the X-User-Token request header, which is read from
    // ContextManager's current HttpContext.
    var userToken = ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
    // Only a value that starts with "{" is deserialized. An empty header or a plain token string
    // leaves LoginInfo null, and text that starts with "{" but is not valid JSON makes
    // JsonSerializer throw, so the page fails.
    if (userToken.IsNotEmpty() && userToken.StartsWith("{"))
        LoginInfo = JsonSerializer.Deserialize<TGn_LoginInfo>(userToken);

    // The styles section is only registered here. The layout writes it where it renders "styles",
    // and its body is the style block below.
    DefineSection("styles", async () => {

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// .selected-menu-item marks the active tab with a colour and an underline, and .menu-item lays the
// tabs out as table cells. .div-content fills the viewport below a 97px band. .btnTemporary and
// .btnTemporary-disabled make the dropdown's input buttons full-width text rows that highlight on
// hover. The script also finds these buttons by the btnTemporary class to disable them, so
// renaming the class affects both layout and behaviour.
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

        .btnTemporary-disabled {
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

#line default
#line hidden
#nullable disable
#nullable restore
#line 100 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
    });

#line default
#line hidden
#nullable disable
            // Each .menu-item's data-value is passed by the script both to setGridButton and,
            // through getDocumentAjaxInfo, as the send-status filter. The first tab, value 1,
            // starts with selected-menu-item, which matches the setGridButton("1") call on page
            // load.
            WriteLiteral("<div style=\"padding:15px;\">\r\n    <div style=\"margin-bottom: 22px; border-bottom: 1px solid #ccc;\">\r\n        <div class=\"menu-item selected-menu-item\" data-value=\"1\">");
#nullable restore
#line 103 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                             // Caption of tab 1, the invoices not yet sent.
                                                             // translate.GetValue looks the text up for the
                                                             // user's language, and Write HTML-encodes the
                                                             // result.
                                                             Write(translate.GetValue("ارسال نشده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n        <div class=\"menu-item\" data-value=\"2\">");
#nullable restore
#line 104 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                          // Tab 2 lists invoices that were sent but have no tax ID
                                          // yet; setGridButton("2") shows the inquiry and resend
                                          // entries for it.
                                          Write(translate.GetValue("ارسال شده بدون شناسه"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n        <div class=\"menu-item\" data-value=\"3\">");
#nullable restore
#line 105 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                          // Tab 3 lists sent invoices that have a tax ID, the only
                                          // tab for which setGridButton shows the cancel entry.
                                          Write(translate.GetValue("ارسال شده شناسه دار"));

#line default
#line hidden
#nullable disable
            // Tab value 5 comes before 6 and 4 on screen. The script only uses data-value, so the
            // order of the tabs does not matter to it.
            WriteLiteral("</div>\r\n        <div class=\"menu-item\" data-value=\"5\">");
#nullable restore
#line 106 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                          // Tab 5 is for cancellations without a tax ID; its
                                          // buttons match tab 2, with inquiry and resend visible.
                                          Write(translate.GetValue("ابطالی های بدون شناسه"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n        <div class=\"menu-item\" data-value=\"6\">");
#nullable restore
#line 107 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                          // Tab 6 is for cancellations with a tax ID;
                                          // setGridButton shares this case with "8".
                                          Write(translate.GetValue("ابطالی های شناسه دار"));

#line default
#line hidden
#nullable disable
            // The last tab has value 4, which getDocumentAjaxInfo sends as status 0 rather than 4.
            WriteLiteral("</div>\r\n        <div class=\"menu-item\" data-value=\"4\">");
#nullable restore
#line 108 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                          // Caption of the "all items" tab; setGridButton("4")
                                          // hides every action for it.
                                          Write(translate.GetValue("همه موارد"));

#line default
#line hidden
#nullable disable
            // Opens the two level containers. data-level 1 holds the document grid and is visible;
            // data-level 2, written further down, stays hidden until changeLevel(2) runs.
            WriteLiteral("</div>\r\n    </div>\r\n    <div class=\"position-relative no-padding div-content\">\r\n        <div class=\"no-padding level\" data-level=\"1\">\r\n            <div style=\"height: calc(100vh - 108px);position:relative\">\r\n                ");
            // Begins the document grid. Its lambda writes the columns and buttons, and runs only
            // when the GridView helper asks for its child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf828557", async() => {
                // Whitespace before the column list; it is part of the grid's child content.
                WriteLiteral("\r\n                    ");
                // The columns container; each column inside it is a separate nested scope.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf828864", async() => {
                    WriteLiteral("\r\n                        ");
                    // First column. Each column block creates a fresh GridViewColumn, takes its
                    // Name from a prepared attribute object, captures a translated caption, sets a
                    // width, and then runs and writes the column.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf829182", async() => {
                    }
                    );
                    // The field is reassigned for every column, so no setting carries over from
                    // the previous column.
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    // Adding the helper to the current context is what lets RunAsync below process
                    // it.
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 114 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     // Name comes from the prepared attribute object
                                                     // __tagHelperAttribute_0 and is the row field this
                                                     // column shows.
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
                    // Records the same attribute on the context, so the helper's output sees it
                    // among its attributes.
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                    // BeginWriteTagHelperAttribute redirects the writer into a buffer, so the
                    // caption text below is captured and not written into the page.
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 114 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the invoice serial; WriteLiteral puts
                                                                                          // the translated text into the buffer without
                                                                                          // encoding.
                                                                                          WriteLiteral(translate.GetValue("سریال فاکتور"));

#line default
#line hidden
#nullable disable
                    // EndWriteTagHelperAttribute restores the page writer and returns the buffered
                    // text.
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    // The buffered text becomes the column's Caption.
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    // Also records the caption as a double-quoted attribute named "caption".
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 114 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             // Width 70; the serial, number and date columns all
                                                                                                             // use this narrowest width.
                                                                                                             __Utils_GridViewColumn.Width = 70;

#line default
#line hidden
#nullable disable
                    // Records the width as an attribute, as for the caption.
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // RunAsync processes every helper added to this scope and produces its output.
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    // When the helper has not set content itself, SetOutputContentAsync runs the
                    // child lambda; for columns that lambda is empty.
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    // Writes the finished column into the columns container's content.
                    Write(__tagHelperExecutionContext.Output);
                    // End restores the parent scope. Without it, the next column would be nested
                    // inside this one.
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    // Whitespace between the column elements.
                    WriteLiteral("\r\n                        ");
                    // Invoice number column, width 70.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf831444", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 115 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     // Name from __tagHelperAttribute_1; each column has
                                                     // its own attribute object, numbered in order.
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_1.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 115 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the invoice number.
                                                                                          WriteLiteral(translate.GetValue("شماره فاکتور"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 115 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             // Width 70, the same as the serial column.
                                                                                                             __Utils_GridViewColumn.Width = 70;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    // Writes the number column before the date column, which fixes their
                    // left-to-right order in the grid.
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Invoice date column, width 70.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf833706", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 116 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_2.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 116 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the invoice date; the text is written
                                                                                          // into the buffer opened just above.
                                                                                          WriteLiteral(translate.GetValue("تاریخ فاکتور"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 116 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 70;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Document type column, width 100.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf835969", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 117 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_3.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 117 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the document type.
                                                                                          WriteLiteral(translate.GetValue("نوع سند"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 117 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             // Width 100 gives this column more room than the
                                                                                                             // three before it.
                                                                                                             __Utils_GridViewColumn.Width = 100;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Tax reference column, width 130. The inquiry dialog's list shows the same
                    // heading above each item's ReferenceNumber.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf838227", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 118 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_4.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 118 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the tax reference.
                                                                                          WriteLiteral(translate.GetValue("رفرنس مالیاتی"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 118 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             // Width 130 is shared by the three tax identifier
                                                                                                             // columns that follow.
                                                                                                             __Utils_GridViewColumn.Width = 130;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Tax ID column, width 130. The manual-registration dialog reads the row's
                    // TaxSerialNumber value, whichever column shows it.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf840492", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 119 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_5.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_5);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 119 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the tax ID.
                                                                                          WriteLiteral(translate.GetValue("شناسه مالیاتی"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 119 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 130;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Referenced tax ID column, width 130. The manual-registration dialog reads
                    // the row's ReferencedTaxSerialNumber value.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf842757", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 120 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_6.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_6);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 120 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the referenced tax ID.
                                                                                          WriteLiteral(translate.GetValue("شناسه مالیاتی مرجع"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 120 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 130;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Invoice template column, width 100. openTaxTypeModal reads
                    // TaxPayersInvoiceTemplate from the selected rows.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf845027", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 121 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_7.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_7);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 121 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the invoice template.
                                                                                          WriteLiteral(translate.GetValue("الگوی صورتحساب"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 121 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 100;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Invoice type column, width 80. openTaxTypeModal reads TaxPayersInvoiceType
                    // from the selected rows.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf847293", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 122 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_8.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_8);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 122 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the invoice type.
                                                                                          WriteLiteral(translate.GetValue("نوع صورتحساب"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 122 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 80;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Settlement type column, width 80.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf849556", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 123 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_9.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_9);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 123 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the settlement type.
                                                                                          WriteLiteral(translate.GetValue("نوع تسویه"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 123 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 80;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Column for the tax equivalent of the settlement type, width 120.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf851816", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 124 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      // Name from __tagHelperAttribute_10; the pattern is
                                                      // unchanged from here on.
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_10.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_10);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 124 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the tax equivalent of the settlement
                                                                                           // type.
                                                                                           WriteLiteral(translate.GetValue("معادل مالیاتی نوع تسویه"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 124 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 120;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Customer name column, width 150, the widest column of this grid.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf854093", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 125 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_11.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_11);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 125 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the customer name.
                                                                                           WriteLiteral(translate.GetValue("نام مشتری"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 125 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 150;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Column for the identifier or national code, width 100.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf856356", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 126 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_12.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_12);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 126 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the identifier or national code.
                                                                                           WriteLiteral(translate.GetValue("شناسه/کد ملی"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 126 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 100;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Error count column, width 130.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf858622", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 127 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_13.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_13);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 127 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the error count. The actions menu can
                                                                                           // show the errors themselves or send the invoices
                                                                                           // that have errors back.
                                                                                           WriteLiteral(translate.GetValue("تعداد خطا"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 127 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 130;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Last error column, width 130.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf860888", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 128 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_14.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_14);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 128 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the last error.
                                                                                           WriteLiteral(translate.GetValue("آخرین خطا"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 128 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 130;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // First of the five amount columns. Each has width 120 and the Price mask.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf863154", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 129 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_15.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_15);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 129 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the first of the two summed-amount
                                                                                           // columns.
                                                                                           WriteLiteral(translate.GetValue("جمع مبلغ ورود"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 129 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 120;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 129 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      // ColumnMask.Price is the one setting that amount
                                                                                                                                      // columns add to the usual name, caption and width.
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    // Records the mask as a "mask" attribute, after the width, before the column
                    // runs.
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Second summed-amount column, width 120, Price mask.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf865883", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 130 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_16.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_16);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 130 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the second summed amount.
                                                                                           WriteLiteral(translate.GetValue("جمع مبلغ خروج"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 130 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 120;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 130 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      // Price mask again, so this amount is shown the same
                                                                                                                                      // way as the one before it.
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Total discount column, width 120, Price mask.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf868612", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 131 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_17.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_17);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 131 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the total discount.
                                                                                           WriteLiteral(translate.GetValue("جمع تخفیف"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 131 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 120;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 131 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Total value-added tax column, width 120, Price mask.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf871337", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 132 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_18.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_18);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 132 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the total value-added tax.
                                                                                           WriteLiteral(translate.GetValue("جمع ارزش افزوده"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 132 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 120;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 132 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Net document amount column, width 120, Price mask.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf874069", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 133 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_19.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_19);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 133 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the net amount of the document.
                                                                                           WriteLiteral(translate.GetValue("خالص سند"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 133 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 120;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 133 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Document status column, width 90, the last column of this grid.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf876793", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 134 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                      __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_20.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_20);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 134 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                           // Caption is the document status.
                                                                                           WriteLiteral(translate.GetValue("وضعیت سند"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 134 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                              __Utils_GridViewColumn.Width = 90;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    // Whitespace after the last column, still inside the columns lambda.
                    WriteLiteral("\r\n                    ");
                }
                );
                // The GridViewColumns helper is created only after its lambda is defined, and it
                // receives the columns as its child content when it runs.
                __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                // Writes the finished column list into the grid's content, ahead of the buttons.
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                // Whitespace between the columns and buttons blocks.
                WriteLiteral("\r\n                    ");
                // The buttons container; each containerButton inside it becomes a GridViewButton.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("buttons", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf879728", async() => {
                    WriteLiteral("\r\n                        ");
                    // First button container, holding a single image.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf880046", async() => {
                        WriteLiteral("\r\n                            ");
                        // A self-closing img, so its lambda is empty.
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf880384", async() => {
                        }
                        );
                        // UrlResolutionTagHelper resolves app-relative ("~/") paths in the image's
                        // attributes.
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        // Attributes _21 to _23 are plain HTML attributes, copied to the img as
                        // they are.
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
                    // The GridViewButton wraps the image just written.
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
                    // Second button container. Its image takes attributes _24, _25 and _26; _25 is
                    // shared with the third button and with two buttons of the article grid.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf882547", async() => {
                        WriteLiteral("\r\n                            ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf882885", async() => {
                        }
                        );
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        // _24 is used by this image and by the first article-grid button.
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
                    // Third button container. Its image has four attributes, with _28 shared with
                    // the first article-grid button.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf885048", async() => {
                        WriteLiteral("\r\n                            ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf885386", async() => {
                        }
                        );
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_27);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_25);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_28);
                        // _29 appears only on this image.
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
                    // Fourth container: a dropdown of action buttons. Each item is an input of
                    // class btnTemporary whose onclick calls a script function and returns false.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf887645", async() => {
                        WriteLiteral("\r\n                            <div class=\"dropdown\">\r\n                                <button class=\"button-default dropdown-toggle\" type=\"button\" data-toggle=\"dropdown\">\r\n                                    ");
#nullable restore
#line 158 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                               // Caption of the dropdown toggle, the operations menu.
                               Write(translate.GetValue("عملیات"));

#line default
#line hidden
#nullable disable
                        // #btnClearErrors calls clearErrors, which sends the invoices that have
                        // errors back.
                        WriteLiteral("<span class=\"caret\"></span>\r\n                                </button>\r\n                                <ul class=\"dropdown-menu\">\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnClearErrors\" class=\"text-right btnTemporary\"");
                        // Starts the value attribute; the translated text below is written as its
                        // value.
                        BeginWriteAttribute("value", " value=\"", 6959, "\"", 7010, 1);
#nullable restore
#line 161 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: send the invoices with errors back.
WriteAttributeValue("", 6967, translate.GetValue("برگشت ارسال خطادارها"), 6967, 43, false);

#line default
#line hidden
#nullable disable
                        // Closes the value attribute before the onclick text is written.
                        EndWriteAttribute();
                        // #btnShowErrors calls showErrors for the active row.
                        WriteLiteral(" onclick=\"clearErrors(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnShowErrors\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 7251, "\"", 7293, 1);
#nullable restore
#line 164 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: show the errors.
WriteAttributeValue("", 7259, translate.GetValue("نمایش خطاها"), 7259, 34, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // #btnManualRegistration opens the dialog for entering a tax ID by hand.
                        WriteLiteral(" onclick=\"showErrors(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnManualRegistration\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 7541, "\"", 7586, 1);
#nullable restore
#line 167 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: manual entry of the ID.
WriteAttributeValue("", 7549, translate.GetValue("ثبت دستی شناسه"), 7549, 37, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // #btnFurtherInformation opens the dialog for additional tax-office data;
                        // only tab 1 shows it.
                        WriteLiteral(" onclick=\"openModalManualRegistration(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnFurtherInformation\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 7851, "\"", 7913, 1);
#nullable restore
#line 170 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: record additional tax-office information.
WriteAttributeValue("", 7859, translate.GetValue("ثبت اطلاعات تکمیلی اداره مالیات"), 7859, 54, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // #btnInquiry calls onInquiryClick, which asks for unique tax IDs of sent
                        // invoices; tabs 2, 5 and 7 show it.
                        WriteLiteral(" onclick=\"openModalFurtherInformation(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnInquiry\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 8167, "\"", 8231, 1);
#nullable restore
#line 173 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: get the unique tax ID.
WriteAttributeValue("", 8175, translate.GetValue("دریافت شناسه منحصر به فرد مالیاتی"), 8175, 56, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // #btnCanceledFactor calls createCanceledFactor, which only shows a
                        // message; tab 3 shows it.
                        WriteLiteral(" onclick=\"onInquiryClick(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnCanceledFactor\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 8479, "\"", 8519, 1);
#nullable restore
#line 176 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: cancellation document.
WriteAttributeValue("", 8487, translate.GetValue("سند ابطال"), 8487, 32, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // #btnCorrectedFactor calls openInvoiceModal. Every setGridButton case
                        // hides it.
                        WriteLiteral(" onclick=\"createCanceledFactor(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnCorrectedFactor\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 8774, "\"", 8815, 1);
#nullable restore
#line 179 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: correction document.
WriteAttributeValue("", 8782, translate.GetValue("سند اصلاحی"), 8782, 33, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // #btnEditTaxType opens the type and template dialog. It stays enabled on
                        // multi-select, because the selection handler re-enables it.
                        WriteLiteral(" onclick=\"openInvoiceModal(); return false;\" />\r\n                                    </li>\r\n                                    <li>\r\n                                        <input type=\"button\" id=\"btnEditTaxType\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 9062, "\"", 9110, 1);
#nullable restore
#line 182 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: edit type and template.
WriteAttributeValue("", 9070, translate.GetValue("ویرایش نوع و الگو"), 9070, 40, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // The menu list is written before the condition on TaxSendType.
                        WriteLiteral(" onclick=\"openTaxTypeModal(); return false;\" />\r\n                                    </li>\r\n");
#nullable restore
#line 184 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                     // The resend-pending item is written only when TaxSendType is
                                     // 1. For other values #btnResendPending is absent, and the
                                     // script's show, hide and enable calls on it match nothing.
                                     if (Model.TaxSendType == 1)
                                    {

#line default
#line hidden
#nullable disable
                        WriteLiteral("                                    <li>\r\n                                        <input type=\"button\" id=\"btnResendPending\" class=\"text-right btnTemporary\"");
                        BeginWriteAttribute("value", " value=\"", 9463, "\"", 9516, 1);
#nullable restore
#line 186 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: resend the pending invoices.
WriteAttributeValue("", 9471, translate.GetValue("ارسال مجدد در انتظارها"), 9471, 45, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // The onclick calls onReSendPendingClick, which fills the summary dialog
                        // in "pending" state.
                        WriteLiteral(" onclick=\"onReSendPendingClick(); return false;\" />\r\n                                    </li>\r\n");
#nullable restore
#line 188 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                    }

#line default
#line hidden
#nullable disable
                        // Closes the list and dropdown whatever the condition above decided.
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
                    // Fifth container: #btnSend, which opens the summary dialog in "send" state.
                    // It is disabled when more than one row is selected.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf896628", async() => {
                        WriteLiteral("\r\n                            <input type=\"button\" id=\"btnSend\" class=\"button-accept\"");
                        BeginWriteAttribute("value", " value=\"", 9899, "\"", 9945, 1);
#nullable restore
#line 192 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Value text: send to the system.
WriteAttributeValue("", 9907, translate.GetValue("ارسال به سامانه"), 9907, 38, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        // onSendClick is called with no argument, so no date is sent and the
                        // service uses its own default range.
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
                // GridViewButtons receives the five buttons as its child content.
                __Utils_GridViewButtons = CreateTagHelper<global::Utils.GridViewButtons>();
                __tagHelperExecutionContext.Add(__Utils_GridViewButtons);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                // Writes the buttons into the grid's content after the columns.
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                ");
            }
            );
            // The document grid helper, created after its whole content lambda is defined.
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
            // The script finds the grids as #gridDocument and #gridArticle, so the Id set here has
            // to match those selectors.
            __Utils_GridView.Id = (string)__tagHelperAttribute_30.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_30);
#nullable restore
#line 200 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// KeyField names the row key field and comes from a prepared attribute object.
__Utils_GridView.KeyField = (string)__tagHelperAttribute_31.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_31);
#nullable restore
#line 200 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// SortByFields gives the sort fields, also from a prepared attribute object.
__Utils_GridView.SortByFields = (string)__tagHelperAttribute_32.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_32);
#nullable restore
#line 200 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// ExportExcel shows an export control; the script's onExportClick reloads the list with
// exportExcel true.
__Utils_GridView.ExportExcel = true;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 200 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                              // Caption of the grid, the invoice list, captured
                                                                                                                              // through the attribute buffer.
                                                                                                                              WriteLiteral(translate.GetValue("لیست فاکتورها"));

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridView.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // _33 is a plain HTML attribute copied to the grid element.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_33);
#nullable restore
#line 201 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// MultiSelect allows several rows; getSelectedRowsCellValue in the script depends on it.
__Utils_GridView.MultiSelect = true;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("multi-select", __Utils_GridView.MultiSelect, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 201 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// CheckedRecordAll offers a check-all option; getInvoiceSerials asks isCheckedAllRecords and then
// loads every serial from the server.
__Utils_GridView.CheckedRecordAll = true;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("checked-record-all", __Utils_GridView.CheckedRecordAll, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the document grid into level 1.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes level 1 and opens level 2, hidden by display:none until changeLevel(2) shows
            // it.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div class=\"level\" data-level=\"2\" style=\"display:none;\">\r\n            <div style=\"height: calc(100vh - 108px);position:relative\">\r\n                ");
            // Begins the article grid, which lists the lines of the invoice whose row was
            // double-clicked.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8102217", async() => {
                WriteLiteral("\r\n                    ");
                // Columns of the article grid follow the same pattern as those of the document
                // grid.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8102525", async() => {
                    WriteLiteral("\r\n                        ");
                    // ID column, width 80.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8102844", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 207 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_34.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_34);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 207 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the ID.
                                                                                          WriteLiteral(translate.GetValue("شناسه"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 207 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 80;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Commodity tax ID column, width 100; the error dialog uses the same heading.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8105104", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 208 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_35.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_35);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 208 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the commodity tax ID.
                                                                                          WriteLiteral(translate.GetValue("شناسه مالیاتی کالا"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 208 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 100;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Name column, width 150.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8107381", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 209 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_36.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_36);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 209 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the name.
                                                                                          WriteLiteral(translate.GetValue("نام"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 209 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 150;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Unit name column, width 80.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8109640", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 210 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_37.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_37);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 210 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the unit name.
                                                                                          WriteLiteral(translate.GetValue("نام واحد"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 210 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 80;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Quantity column, width 100.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8111904", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 211 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_38.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_38);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 211 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the quantity.
                                                                                          WriteLiteral(translate.GetValue("مقدار"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 211 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 100;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Unit price column, width 250, Price mask. The three price columns of this
                    // grid are the widest on the page.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8114165", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 212 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_39.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_39);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 212 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the unit price.
                                                                                          WriteLiteral(translate.GetValue("قیمت واحد"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 212 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 250;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 212 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      // The Price mask applies to unit price, value-added
                                                                                                                                      // tax, line discount and total amount.
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Value-added tax column, width 250, Price mask.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8116889", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 213 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_40.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_40);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 213 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the value-added tax.
                                                                                          WriteLiteral(translate.GetValue("ارزش افزوده"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 213 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 250;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 213 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Line discount column, width 250, Price mask.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8119617", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 214 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_41.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_41);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 214 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the line discount.
                                                                                          WriteLiteral(translate.GetValue("تخفیف ریز"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 214 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 250;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 214 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Total amount column, width 120, Price mask.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8122342", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 215 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_42.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_42);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 215 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the total amount.
                                                                                          WriteLiteral(translate.GetValue("مبلغ کل"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 215 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 120;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 215 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                                      __Utils_GridViewColumn.Mask = ColumnMask.Price;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                    // Description column, width 120, with no mask; it is the last article column.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8125065", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
#nullable restore
#line 216 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                     __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_43.Value;

#line default
#line hidden
#nullable disable
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_43);
                    BeginWriteTagHelperAttribute();
#nullable restore
#line 216 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                          // Caption is the description.
                                                                                          WriteLiteral(translate.GetValue("شرح"));

#line default
#line hidden
#nullable disable
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 216 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                             __Utils_GridViewColumn.Width = 120;

#line default
#line hidden
#nullable disable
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
                // Column list of the article grid, written before its buttons.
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
                // Buttons of the article grid: two image buttons and no action menu.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("buttons", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8127994", async() => {
                    WriteLiteral("\r\n                        ");
                    // First article button; its image takes _24, _25, _28 and _44.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8128313", async() => {
                        WriteLiteral("\r\n                            ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8128652", async() => {
                        }
                        );
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_24);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_25);
                        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_28);
                        // _44 is used only here.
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
                    // Second article button; its image takes _27, _25 and _26.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8130912", async() => {
                        WriteLiteral("\r\n                            ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8131251", async() => {
                        }
                        );
                        __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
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
                // GridViewButtons for the article grid.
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
            // The article grid helper; its Id has to match #gridArticle in the script.
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
            __Utils_GridView.Id = (string)__tagHelperAttribute_45.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_45);
#nullable restore
#line 220 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// KeyField of the article rows, from a prepared attribute object.
__Utils_GridView.KeyField = (string)__tagHelperAttribute_46.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_46);
#nullable restore
#line 220 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Sort fields of the article rows.
__Utils_GridView.SortByFields = (string)__tagHelperAttribute_47.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_47);
#nullable restore
#line 220 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Export is enabled here too. The script's export handler is bound only to the document grid.
__Utils_GridView.ExportExcel = true;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 220 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                          // Caption of the article grid, the items.
                                                                                                                          WriteLiteral(translate.GetValue("آیتم ها"));

#line default
#line hidden
#nullable disable
            // This space is written inside the attribute buffer, so the caption ends with a
            // trailing space after the translated text.
            WriteLiteral(" ");
            // Ends the buffer; the caption includes the space written just above.
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridView.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 220 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// OfflinePagingSortable is set only on the article grid, which is loaded in one request from
// SaleApi/GetFactor.
__Utils_GridView.OfflinePagingSortable = true;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("offline-paging-sortable", __Utils_GridView.OfflinePagingSortable, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the article grid into level 2.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes both levels and writes #errorModal, a static-backdrop dialog with a hidden
            // row template and a scrolling list, the same layout that inquiryInvoices fills for
            // #divInquiry.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n\r\n<div class=\"modal fade\" id=\"errorModal\" tabindex=\"-1\" role=\"dialog\" data-backdrop=\"static\" aria-labelledby=\"exampleModalLabel\" aria-hidden=\"true\" data-confirm=\"false\">\r\n    <div class=\"modal-dialog \" role=\"document\" style=\"width: 846px;\">\r\n        <div class=\"modal-content\">\r\n            <div class=\"modal-header\">\r\n                <label class=\"modal-title\" style=\"font-size: 14px; font-weight: bold; margin-right: 10px; margin-left: 10px; overflow: hidden; text-overflow: ellipsis; white-space: nowrap; width: 80%;\"></label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            // The close-button image. Every dialog's close image uses attributes _48, _49 and _50.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8137419", async() => {
            }
            );
            // URL resolution runs on every close image in the same way.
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
            // The body of the error dialog begins with a fixed heading label, #lblTitle.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 355px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 750px; margin-bottom: 24px; padding: 10px 24px;height:316px\">\r\n                    <div class=\"col-sm-12\">\r\n                        <label id=\"lblTitle\">");
#nullable restore
#line 241 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                       // The heading text says that the following items had
                                       // errors.
                                       Write(translate.GetValue("موارد زیر با خطا مواجه شد"));

#line default
#line hidden
#nullable disable
            // The hidden list-template row has container-serial, container-msg and
            // container-comodity labels, and the grey header row above the list uses a 2-8-2
            // column split.
            WriteLiteral("</label>\r\n                    </div>\r\n                    <div class=\"col-sm-12 no-padding list-template data-row\" hidden=\"hidden\" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-2\">\r\n                                <label class=\"container-serial\"></label>\r\n                            </div>\r\n                            <div class=\"col-sm-8\">\r\n                                <label class=\"container-msg\"></label>\r\n                            </div>\r\n                            <div class=\"col-sm-2\">\r\n                                <label class=\"container-comodity\"></label>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"col-sm-12\" style=\"padding: 8px 0;background-color: #cfd8dc;margin-bottom:5px\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-2\">");
#nullable restore
#line 256 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                            // Header for the serial column.
                                            Write(translate.GetValue("سریال فاکتور"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                            <div class=\"col-sm-8\">");
#nullable restore
#line 257 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                             // Header for the message column.
                                             Write(translate.GetValue("پیغام"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                            <div class=\"col-sm-2\">");
#nullable restore
#line 258 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                             // Header for the commodity tax ID column.
                                             Write(translate.GetValue("شناسه مالیاتی کالا"));

#line default
#line hidden
#nullable disable
            // .container-list is the 225px scrolling area that receives cloned rows.
            WriteLiteral(@"</div>
                        </div>
                    </div>
                    <div class=""col-sm-12 no-padding container-list"" style=""height:225px;overflow:auto"">
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-default"" data-dismiss=""modal"">");
#nullable restore
#line 263 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                               // The confirm button only dismisses the dialog.
                                                                               Write(translate.GetValue("تایید"));

#line default
#line hidden
#nullable disable
            // #divInquiry has the same frame. Its template row has container-serial and
            // container-status, which inquiryInvoices fills with ReferenceNumber and Status.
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
            // Close image for #divInquiry.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8142737", async() => {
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
            // The hidden template is cloned per result item. The clone loses its hidden attribute
            // and list-template class, so later lookups for list-template:hidden still find only
            // the original.
            WriteLiteral(@"
                </button>
            </div>
            <div class=""modal-body"" style=""height: 355px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0"">
                <div class=""col-sm-12 form-card"" style=""width: 750px; margin-bottom: 24px; padding: 10px 24px;height:316px"">
                    <div class=""col-sm-12 no-padding list-template data-row"" hidden=""hidden"" style=""padding-top:5px !important;padding-bottom:5px !important"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-9"">
                                <label class=""container-serial""></label>
                            </div>
                            <div class=""col-sm-3"">
                                <label class=""container-status""></label>
                            </div>
                        </div>
                    </div>
         ");
            // Grey header row, split 9-3 to match the template row.
            WriteLiteral("           <div class=\"col-sm-12\" style=\"padding: 8px 0;background-color: #cfd8dc;margin-bottom:5px\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-9\">");
#nullable restore
#line 285 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                             // Header for the tax reference, above each
                                             // ReferenceNumber.
                                             Write(translate.GetValue("رفرنس مالیاتی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                            <div class=\"col-sm-3\">");
#nullable restore
#line 286 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                             // Header for the status.
                                             Write(translate.GetValue("وضعیت"));

#line default
#line hidden
#nullable disable
            // The list container that inquiryInvoices empties before it appends rows.
            WriteLiteral(@"</div>
                        </div>
                    </div>
                    <div class=""col-sm-12 no-padding container-list"" style=""height:225px;overflow:auto"">
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-default"" data-dismiss=""modal"">");
#nullable restore
#line 291 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                               // Confirm button that only dismisses the dialog.
                                                                               Write(translate.GetValue("تایید"));

#line default
#line hidden
#nullable disable
            // #divSummary serves both sending and resending. Its empty data-state is set to "send"
            // by onSendClick or to "pending" by onReSendPendingClick, and onFinalSendClick reads
            // it to choose the call.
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
#nullable restore
#line 301 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
               // Title: sending electronic invoices.
               Write(translate.GetValue("ارسال صورتحساب الکترونیکی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            // Close image for #divSummary.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8147595", async() => {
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
            // The body opens .container-send. The fields inside it are what onFinalSendClick
            // collects with getJsonValue in "send" state.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 255px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 100%; margin: 18px 0; padding: 24px;height:216px\">\r\n                    <div class=\"col-sm-12 no-padding \" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-12 no-padding container-send\">\r\n                                <div class=\"row no-margin\">\r\n");
#nullable restore
#line 314 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                     // Maps TaxSendType to a fixed label. 1 is direct sending to
                                     // the system, 2 and 3 are sending through other providers,
                                     // and any other value gives an empty label. This variable is
                                     // also used by the inquiry dialog further down.
                                     var taxSendType = Model.TaxSendType switch {
                                        1 => "ارسال مستقیم به سامانه",
                                        2 => "ارسال توسط شرکت کیسان",
                                        3 => "ارسال توسط شرکت تکسا",
                                        _ => ""
                                    };

#line default
#line hidden
#nullable disable
            // Read-only label for the send method.
            WriteLiteral("                                    <div class=\"col-sm-6\">\r\n                                        <div class=\"row no-margin\">\r\n                                            <div class=\"col-sm-7 has-float-label \">\r\n                                                <label class=\"label-value-readonly\">");
#nullable restore
#line 322 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                               // Writes the label chosen above, HTML-encoded.
                                                                               Write(taxSendType);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                                                <span>");
#nullable restore
#line 323 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: how invoices are sent.
                                                 Write(translate.GetValue("نحوه ارسال صورتحساب"));

#line default
#line hidden
#nullable disable
            // #txtCount has data-id Count. onFinalSendClick refuses values over 100, for example
            // 150, and shows the limit message.
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-5 has-float-label \">\r\n                                                <input type=\"text\" class=\"text-control\" id=\"txtCount\" data-id=\"Count\" />\r\n                                                <span>");
#nullable restore
#line 326 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the maximum number of invoices.
                                                 Write(translate.GetValue("حداکثر تعداد صورتحساب"));

#line default
#line hidden
#nullable disable
            // The LastSentInvoiceDateLocal label is filled by setJsonValue from the info result.
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>

                                    <div class=""col-sm-6"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-6 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""LastSentInvoiceDateLocal""></label>
                                                <span>");
#nullable restore
#line 332 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the date of the last invoice sent.
                                                 Write(translate.GetValue("تاریخ آخرین صورتحساب ارسالی"));

#line default
#line hidden
#nullable disable
            // #txtToDateLocal uses the full-date mask. Changing it calls onSendClick with the new
            // date, which refreshes the whole dialog; onSendClick disables it when MinDateError is
            // set and onReSendPendingClick always disables it.
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-6 has-float-label\">\r\n                                                <input type=\"text\" class=\"text-control\" id=\"txtToDateLocal\" data-mask=\"full-date\" data-id=\"ToDateLocal\" />\r\n                                                <span>");
#nullable restore
#line 335 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: send invoices up to this date.
                                                 Write(translate.GetValue("ارسال صورتحساب ها تا تاریخ"));

#line default
#line hidden
#nullable disable
            // The InvoiceCount label shows the count returned by the info call.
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
#nullable restore
#line 343 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the number of invoices.
                                                 Write(translate.GetValue("تعداد صورتحساب ها"));

#line default
#line hidden
#nullable disable
            // SumPrice label with a price mask. Its data-decimal-count comes from the login info
            // read at the top of the page.
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-4 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"SumPrice\" data-decimal-count=\"");
#nullable restore
#line 345 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                       // BaseCurrencyDecimalCount is read from LoginInfo
                                                                                                                       // viewed as LoginInfoModel; LoginInfo is set only
                                                                                                                       // when X-User-Token held a JSON object.
                                                                                                                       Write(((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount);

#line default
#line hidden
#nullable disable
            // The price mask formats the value with the decimal count written just before it.
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
#nullable restore
#line 346 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the total amount.
                                                 Write(translate.GetValue("جمع مبلغ"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-4 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"SumNetPrice\" data-decimal-count=\"");
#nullable restore
#line 348 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                          // SumNetPrice uses the same decimal count.
                                                                                                                          Write(((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
#nullable restore
#line 349 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the net amount paid.
                                                 Write(translate.GetValue("خالص پرداختی"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>
                                    <div class=""col-sm-6 no-padding-left"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-6 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumValueAdded"" data-decimal-count=""");
#nullable restore
#line 354 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                            // SumValueAdded uses the same decimal count.
                                                                                                                            Write(((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
#nullable restore
#line 355 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the total tax.
                                                 Write(translate.GetValue("مجموع مالیات"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-6 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"SumDiscount\" data-decimal-count=\"");
#nullable restore
#line 357 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                          // SumDiscount uses the same decimal count.
                                                                                                                          Write(((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
#nullable restore
#line 358 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the total discount.
                                                 Write(translate.GetValue("مجموع تخفیف"));

#line default
#line hidden
#nullable disable
            // The ErrorMsg label below a dashed line shows, in red, the text onSendClick builds
            // when MinDateError is set.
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
#nullable restore
#line 367 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                            // .btn-send calls onFinalSendClick; setGridButton
                                                                                            // and onReSendPendingClick show or hide it by that
                                                                                            // class.
                                                                                            Write(translate.GetValue("ارسال صورتحساب"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
#nullable restore
#line 368 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                               // Cancel only dismisses the dialog.
                                                                               Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            // #divReadyForInquiry is the summary shown before asking for tax IDs; onInquiryClick
            // opens it only when InvoiceCount is not 0.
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
#nullable restore
#line 373 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
               // Title: getting unique tax IDs for sent invoices.
               Write(translate.GetValue("دریافت شناسه منحصر به فرد مالیاتی برای صورتحساب های ارسال شده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            // Close image for #divReadyForInquiry.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8160513", async() => {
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
            // The body repeats the summary layout, with no editable fields.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 175px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 750px; margin-bottom: 24px; padding: 24px;height:136px\">\r\n                    <div class=\"col-sm-12 no-padding \" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-12 no-padding\">\r\n                                <div class=\"row no-margin\">\r\n                                    <div class=\"col-sm-6 has-float-label \">\r\n                                        <label class=\"label-value-readonly\">");
#nullable restore
#line 392 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                       // Reuses taxSendType, computed in the summary dialog
                                                                       // above; it is in scope because the whole page is
                                                                       // one method.
                                                                       Write(taxSendType);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                                        <span>");
#nullable restore
#line 393 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                         // Caption: how invoices are sent.
                                         Write(translate.GetValue("نحوه ارسال صورتحساب"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                    </div>\r\n                                    <div class=\"col-sm-6\">\r\n                                        <div class=\"row no-margin\">\r\n                                            <div class=\"col-sm-6 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"LastSentInvoiceDateLocal\"></label>\r\n                                                <span>");
#nullable restore
#line 398 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the date of the last invoice sent.
                                                 Write(translate.GetValue("تاریخ آخرین صورتحساب ارسالی"));

#line default
#line hidden
#nullable disable
            // #lblToDate shows LastInvoiceDateLocal, and inquiryInvoices sends its text as
            // ToDateLocal. An empty label sends an empty date.
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-6 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"LastInvoiceDateLocal\" id=\"lblToDate\"></label>\r\n                                                <span>");
#nullable restore
#line 401 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: get IDs up to this date.
                                                 Write(translate.GetValue("دریافت شناسه تا تاریخ"));

#line default
#line hidden
#nullable disable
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
#nullable restore
#line 408 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the number of invoices.
                                                 Write(translate.GetValue("تعداد صورتحساب ها"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-4 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"SumPrice\" data-decimal-count=\"");
#nullable restore
#line 410 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                       // The same decimal count from LoginInfo, for
                                                                                                                       // SumPrice in this dialog.
                                                                                                                       Write(((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
#nullable restore
#line 411 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the total amount.
                                                 Write(translate.GetValue("جمع مبلغ"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-4 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"SumNetPrice\" data-decimal-count=\"");
#nullable restore
#line 413 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                          // Decimal count for SumNetPrice.
                                                                                                                          Write(((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
#nullable restore
#line 414 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the net amount paid.
                                                 Write(translate.GetValue("خالص پرداختی"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                            </div>
                                        </div>
                                    </div>
                                    <div class=""col-sm-6 no-padding-left"">
                                        <div class=""row no-margin"">
                                            <div class=""col-sm-6 has-float-label"">
                                                <label class=""label-value-readonly"" data-id=""SumValueAdded"" data-decimal-count=""");
#nullable restore
#line 419 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                            // Decimal count for SumValueAdded.
                                                                                                                            Write(((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
#nullable restore
#line 420 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the total tax.
                                                 Write(translate.GetValue("مجموع مالیات"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                            </div>\r\n                                            <div class=\"col-sm-6 has-float-label\">\r\n                                                <label class=\"label-value-readonly\" data-id=\"SumDiscount\" data-decimal-count=\"");
#nullable restore
#line 422 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                          // Decimal count for SumDiscount.
                                                                                                                          Write(((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-mask=\"price\"></label>\r\n                                                <span>");
#nullable restore
#line 423 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                 // Caption: the total discount.
                                                 Write(translate.GetValue("مجموع تخفیف"));

#line default
#line hidden
#nullable disable
            // The confirm button calls inquiryInvoices; there is no count limit here, unlike
            // sending.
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
#nullable restore
#line 429 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                                                        // Caption: get the unique tax ID.
                                                                                                                        Write(translate.GetValue("دریافت شناسه منحصر به فرد مالیاتی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
#nullable restore
#line 430 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                               // Cancel only dismisses the dialog.
                                                                               Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            // #divTaxIdManualRegistration holds a read-only serial and two text inputs.
            // openModalManualRegistration fills it through setJsonValue with the keys
            // invoiceSerial, taxId and referencedTaxId.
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
#nullable restore
#line 435 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
               // Title: manual entry of the tax ID.
               Write(translate.GetValue("درج دستی شناسه مالیاتی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            // Close image for the manual-registration dialog.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8171556", async() => {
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
            // The invoiceSerial label has a lowercase data-id. deleteTaxId reads it by that exact
            // selector, so it has to differ from the InvoiceSerial label of the next dialog.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 215px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 350px; margin-bottom: 24px; padding: 24px;height:176px\">\r\n                    <div class=\"col-sm-12 no-padding \" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-12 no-padding has-float-label \">\r\n                                <label class=\"label-value-readonly\" data-id=\"invoiceSerial\"></label>\r\n                                <span>");
#nullable restore
#line 450 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Caption: invoice serial.
                                 Write(translate.GetValue("سریال فاکتور"));

#line default
#line hidden
#nullable disable
            // taxId input, filled from the row's TaxSerialNumber.
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"taxId\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 453 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Caption: tax ID.
                                 Write(translate.GetValue("شناسه مالیاتی"));

#line default
#line hidden
#nullable disable
            // referencedTaxId input, filled from the row's ReferencedTaxSerialNumber.
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \">\r\n                                <input type=\"text\" data-id=\"referencedTaxId\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 456 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Caption: referenced tax ID.
                                 Write(translate.GetValue("شناسه مالیاتی مرجع"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-accept"" onclick=""updateTaxId()"">");
#nullable restore
#line 461 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                            // Register calls updateTaxId, which posts everything
                                                                            // getJsonValue collects from the dialog.
                                                                            Write(translate.GetValue("ثبت"));

#line default
#line hidden
#nullable disable
            // Delete calls deleteTaxId, which sends only the serial and ignores the two inputs.
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" onclick=\"deleteTaxId()\">");
#nullable restore
#line 462 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                       Write(translate.GetValue("حذف شناسه مالیاتی"));

#line default
#line hidden
#nullable disable
            // Cancel only dismisses the dialog.
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
#nullable restore
#line 463 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                               Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            // #divFurtherInformation holds the extra tax-office fields, each an input or select
            // keyed by data-id. getJsonValue collects them by those keys for updatetaxinfo.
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
#nullable restore
#line 469 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
               // Title: entering additional tax-office information.
               Write(translate.GetValue("درج اطلاعات تکمیلی اداره مالیات"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            // Close image for this dialog.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8177284", async() => {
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
            // The InvoiceSerial label, capital I, is set by openModalFurtherInformation after it
            // fills the rest from the server.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 451px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 0\">\r\n                <div class=\"col-sm-12 form-card\" style=\"width: 350px; margin-bottom: 24px; padding: 24px;height:407px;overflow:auto\">\r\n                    <div class=\"col-sm-12 no-padding \" style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"row no-margin\">\r\n                            <div class=\"col-sm-12 no-padding has-float-label \">\r\n                                <label class=\"label-value-readonly\" data-id=\"InvoiceSerial\"></label>\r\n                                <span>");
#nullable restore
#line 488 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Caption: invoice serial.
                                 Write(translate.GetValue("سریال فاکتور"));

#line default
#line hidden
#nullable disable
            // Tins input.
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Tins\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 491 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Caption: the seller's economic number.
                                 Write(translate.GetValue("شماره اقتصادی فروشنده"));

#line default
#line hidden
#nullable disable
            // The Ft select has a blank first option. updateTaxInfo turns an empty Ft into null,
            // so choosing the blank option clears the value.
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <select class=\"text-control\" data-id=\"Ft\">\r\n                                    ");
            // Blank option: its lambda writes nothing and no Value is set.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8180337", async() => {
            }
            );
            // OptionTagHelper runs on every option, including the blank one.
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
            // Option text: domestic.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8181316", async() => {
#nullable restore
#line 494 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   Write(translate.GetValue("داخلی"));

#line default
#line hidden
#nullable disable
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            // Its value comes from attribute _51, the same object the first option of each select
            // in the edit dialog uses, so all three carry one shared value.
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
            // Option text: foreign.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8182728", async() => {
#nullable restore
#line 495 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   Write(translate.GetValue("خارجی"));

#line default
#line hidden
#nullable disable
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            // Value from _52, shared with the second option of both selects in the edit dialog.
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
#nullable restore
#line 497 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Caption: flight type.
                                 Write(translate.GetValue("نوع پرواز"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Bpn\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 500 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Bpn, the buyer's passport number.
                                 Write(translate.GetValue("شماره گذرنامه خریدار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Scln\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 503 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Scln, the seller's customs licence number.
                                 Write(translate.GetValue("شماره پروانه گمرکی فروشنده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Scc\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 506 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Scc, the customs office code.
                                 Write(translate.GetValue("کد گمرک محل اظهار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Crn\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 509 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Crn, the seller's contract registration ID.
                                 Write(translate.GetValue("شناسه یکتای ثبت قرارداد فروشنده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Billid\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 512 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Billid, the subscription or bill ID.
                                 Write(translate.GetValue("شماره اشتراک/ شناسه قبض بهره بردار"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Cdcn\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 515 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Cdcn, the customs declaration number.
                                 Write(translate.GetValue("شماره کوتاژ اظهارنامه گمرکی"));

#line default
#line hidden
#nullable disable
            // Cdcd uses the full-date mask, so it is typed and shown as a date.
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Cdcd\" class=\"text-control\" data-mask=\"full-date\" />\r\n                                <span>");
#nullable restore
#line 518 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Caption: the customs declaration date.
                                 Write(translate.GetValue("تاریخ کوتاژ اظهارنامه گمرکی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Sbc\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 521 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Sbc, the seller's branch code.
                                 Write(translate.GetValue("کد شعبه فروشنده"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"col-sm-12 no-padding has-float-label \" style=\"margin-bottom:15px\">\r\n                                <input type=\"text\" data-id=\"Bbc\" class=\"text-control\" />\r\n                                <span>");
#nullable restore
#line 524 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                 // Bbc, the buyer's branch code.
                                 Write(translate.GetValue("کد شعبه خریدار"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-accept"" onclick=""updateTaxInfo()"">");
#nullable restore
#line 529 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                           // Register calls updateTaxInfo; on success the
                                                                           // dialog closes and the grid is not reloaded.
                                                                           Write(translate.GetValue("ثبت"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
#nullable restore
#line 530 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                               // Cancel only dismisses the dialog.
                                                                               Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            // #divEditTaxTemplate holds two selects. editTaxType reads InvoiceType and
            // InvoiceTemplate by data-id and sends them with all chosen serials.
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
#nullable restore
#line 537 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
               // Title: editing the tax type and template.
               Write(translate.GetValue("ویرایش نوع و الگوی مالیاتی"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            // Close image for the edit dialog.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8191600", async() => {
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
            // The InvoiceType select has three options; openTaxTypeModal preselects one only when
            // every chosen row has the same type.
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n            <div class=\"modal-body\" style=\"height: 155px; width: 100%; background-color: #eff2f5; padding-bottom: 0; padding-top: 1px\">\r\n                <div class=\"form-card\" style=\"width: 350px; margin-bottom: 24px; padding: 10px 24px;height:116px\">\r\n                    <div style=\"padding-top:5px !important;padding-bottom:5px !important\">\r\n                        <div class=\"has-float-label\">\r\n                            <select class=\"text-control\" style=\"margin-bottom:5px\" data-id=\"InvoiceType\">\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8193428", async() => {
#nullable restore
#line 553 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Option text: type 1, with value _51.
                                   Write(translate.GetValue("نوع 1"));

#line default
#line hidden
#nullable disable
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8194836", async() => {
#nullable restore
#line 554 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Option text: type 2, with value _52.
                                   Write(translate.GetValue("نوع 2"));

#line default
#line hidden
#nullable disable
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8196244", async() => {
#nullable restore
#line 555 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Option text: type 3, with value _53.
                                   Write(translate.GetValue("نوع 3"));

#line default
#line hidden
#nullable disable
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
            WriteLiteral("\r\n                            </select>\r\n                            <span>");
#nullable restore
#line 558 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                             Write(translate.GetValue("نوع"));

#line default
#line hidden
#nullable disable
            // The InvoiceTemplate select has seven options, with values _51 to _57 in order.
            WriteLiteral("</span>\r\n                        </div>\r\n                        <div class=\"has-float-label\">\r\n                            <select class=\"text-control\" data-id=\"InvoiceTemplate\">\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8198173", async() => {
#nullable restore
#line 561 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Template option: sale.
                                   Write(translate.GetValue("فروش"));

#line default
#line hidden
#nullable disable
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8199580", async() => {
#nullable restore
#line 562 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Template option: currency sale.
                                   Write(translate.GetValue("فروش ارزی"));

#line default
#line hidden
#nullable disable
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8200992", async() => {
#nullable restore
#line 563 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Template option: gold and jewellery invoice.
                                   Write(translate.GetValue("صورتحساب طلا جواهر"));

#line default
#line hidden
#nullable disable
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8202413", async() => {
#nullable restore
#line 564 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Template option: contracting agreement.
                                   Write(translate.GetValue("قرارداد پیمانکاری"));

#line default
#line hidden
#nullable disable
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8203833", async() => {
#nullable restore
#line 565 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Template option: utility bills.
                                   Write(translate.GetValue("قبوض خدماتی"));

#line default
#line hidden
#nullable disable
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8205247", async() => {
#nullable restore
#line 566 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Template option: airline ticket.
                                   Write(translate.GetValue("بلیت هواپیما"));

#line default
#line hidden
#nullable disable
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8206662", async() => {
#nullable restore
#line 567 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                   // Template option: export.
                                   Write(translate.GetValue("صادرات"));

#line default
#line hidden
#nullable disable
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_57.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_57);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            </select>\r\n                            <span>");
#nullable restore
#line 569 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                             // Caption: template.
                             Write(translate.GetValue("الگو"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""modal-footer header"" style=""bottom: 0; margin-bottom: 0; border-width: 1px 0 0; margin-top: 0;"">
                <button type=""button"" class=""button-default"" onclick=""editTaxType()"">");
#nullable restore
#line 572 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
                                                                                  // Confirm calls editTaxType; the dialog has no
                                                                                  // cancel button, only the close image.
                                                                                  Write(translate.GetValue("تایید"));

#line default
#line hidden
#nullable disable
            // The hidden input #hfTaxSendtype carries TaxSendType into the page's DOM.
            WriteLiteral(@"</button>
            </div>
        </div>
    </div>
</div>




<input type=""hidden"" id=""hfTaxSendtype""");
            BeginWriteAttribute("value", " value=\"", 43708, "\"", 43734, 1);
#nullable restore
#line 580 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
// Writes Model.TaxSendType as the hidden input's value.
WriteAttributeValue("", 43716, Model.TaxSendType, 43716, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The page body ends after the hidden input; the scripts section follows.
            WriteLiteral(" />\r\n\r\n");
#nullable restore
#line 582 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
  
    // The scripts section is registered here and written where the layout renders "scripts". Its
    // two script blocks run in order.
    DefineSection("scripts", async () => {

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    ");
            // The first script element goes through WebOptimizer's ScriptTagHelper; its body is
            // the page logic.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8209595", async() => {
                // Makes one builder each for #gridDocument and #gridArticle; all functions share
                // these two objects. On ready, a double-click with no active row (index below 0)
                // does nothing, otherwise level 2 opens. When selection changes and more than one
                // row is selected, every .btnTemporary and #btnSend are disabled, and then
                // #btnEditTaxType and #btnResendPending are enabled again. Both of these carry
                // btnTemporary, so this order keeps them usable for multi-row work. Export reloads
                // with exportExcel true.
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
                // A change to #txtToDateLocal calls onSendClick with the new date and refreshes
                // the summary. setGridButton("1") matches the tab preselected in the markup before
                // the first load. changeLevel hides every .level, shows the one with that
                // data-level, and disables .filter unless the level is 1; only level 2 loads the
                // article grid. getDocumentAjaxInfo reads data-value from the active tab, where
                // tab "4" becomes status 0 and any other value is sent as it is; for example tab
                // "3" sends "3".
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
                // For export the url is the export endpoint and pageNo is -1, which means all
                // pages. getArticleAjaxInfo takes FactorSerial from the active row and asks
                // SaleApi/GetFactor with loadArtikles true. loadGrid chooses its builder and
                // request by gridId: "gridArticle" means the article grid, and any other value,
                // including "" or none, means the document grid. In selection view mode,
                // selectionCriteria joins the selected keys as quoted text, for example 'a','b'.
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
                // loadGrid then overwrites filter, sort and pageNo from the chosen builder. pageNo
                // is -1 for export, when fields are asked for, or in selection view; otherwise it
                // is the current page. For example getInvoiceSerials calls loadGrid("", null,
                // "FactorSerial"), which gives pageNo -1 and fields "FactorSerial". getHeader is
                // given the url and the final body as JSON, so it runs after the last change to
                // the body. The article grid takes data.Artikles and the document grid data.Data.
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
                        builder.loadData(data);");
                // Data is either exported, returned to the caller when fields was given, or loaded
                // into the grid. returnValue stays {} unless fields was given. inquiryInvoices
                // posts the #lblToDate text as ToDateLocal to SaleApi/InquiryTaxFactor. On success
                // it hides the ready dialog, reloads the document grid and shows a success
                // message. When Data is not null it empties #divInquiry's list and clones the
                // hidden template once per item.
                WriteLiteral(@"
                    }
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
                // Each clone gets Status and ReferenceNumber before it is appended, and the
                // inquiry dialog then opens. clearErrors builds its header from the url alone
                // because it sends no body; on success it reloads the grid and reports success.
                // showErrors needs an active row and shows the chooseItem message otherwise.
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
                // showErrors sends the row's FactorSerial as Code to SaleApi/GetTaxPayersError. A
                // non-empty result shows each ErrorMessage on its own line, joined with <br>, and
                // an empty result shows a message that the invoice has no errors. printFactor also
                // needs an active row, and reads FactorSerial and Year from it.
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
                // printFactor's report URL has the form
                // Report/Default?GrpName=An_SanadN&Inst=1234&SalMali= followed by the row's Year,
                // for serial 1234. openModalManualRegistration copies FactorSerial,
                // TaxSerialNumber and ReferencedTaxSerialNumber into the dialog's invoiceSerial,
                // taxId and referencedTaxId fields. updateTaxId posts the dialog values to
                // updatetaxid.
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
                // On success updateTaxId closes the dialog, shows the service's Message and
                // reloads. deleteTaxId sends only invoiceSerial, read from the label's text, so
                // anything typed in the two inputs has no effect on deletion.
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
                // deleteTaxId closes, reports and reloads like updateTaxId.
                // openModalFurtherInformation loads gettaxinfo for the active row's serial, fills
                // the dialog from result.Data, and then sets the InvoiceSerial label from the
                // grid, because that value does not come from the result. updateTaxInfo turns an
                // empty Ft into null before it builds the header and does not reload the grid.
                // createCanceledFactor only tells the user that cancellations are entered on
                // another page. openTaxTypeModal begins by reading the selected rows' types.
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
                    setJsonValue(result.Data, ""#divFurtherInformation"");
                    $(""[data-id='InvoiceSerial']"").text(invoiceSerial);
                    $(""#divFurtherInformation"").modal('show');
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
        function createCanceledFactor() {
            showMsgModal(0, ""برای ثبت ابطال مالیاتی لطفا به صفحه مدیریت اسناد خرید و فروش مراجعه نمایید"");
        }


        function openTaxTypeModal() {
            const types = gridBuilder.getSelectedRowsCellValue(""TaxPayersInvoice");
                // openTaxTypeModal falls back to the active row when nothing is selected. Both
                // selects are preselected only when exactly one type was read; for example three
                // selected rows leave both null. The template is taken from templates[0] under the
                // same check on types.length. editTaxType collects the serials first and then
                // sends them with the two select values.
                WriteLiteral(@"Type"");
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
            const serials = await getInvoiceSerials();

            const url = ""api/v2/sale/invoice/updatetaxtypeandtemplate"";
            const body = {
                InvoiceSerials: serials,
                taxType: $(""[data-id='InvoiceType']"").val(),
                taxTemplate: $(""");
                // On success the edit dialog closes and the grid reloads. openInvoiceModal needs
                // an active row; unary + turns its FactorSerial into a number, for example "1234"
                // into 1234, before it asks SaleApi/IsCorrectionInvoiceExists.
                WriteLiteral(@"[data-id='InvoiceTemplate']"").val()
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
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            const factorSerial = +gridBuilder.getCellValue(rowIndex, ""FactorSerial"");
            const url = ""SaleApi/IsCorrectionInvoiceExists"";
            const body = { invoiceSerial: factorSerial };
            const header = await getHeader(url, JSON.stringify(body));");
                // If a correction already exists, a message is shown and the form does not open.
                // State, sale system and parent type are read as numbers. POS invoices return
                // silently. For a shop invoice the page is Sale/shop2, otherwise Sale/FactorSave,
                // always with dtparent=25.
                WriteLiteral(@"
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
                    if (saleSystemCode === saleSystem.pos)
                        return;

                    let url = ""Sale/"" + (saleSystemCode === saleSystem.shop ? ""shop2"" : ""FactorSave"");
                    url += ""?dtparent=25"";
                    url += ""&primarytype="" + documentTypeCode;
                    url += ""&code="" + factorSerial;
          ");
                // Example: serial 1234 in state 3 from a shop opens
                // Sale/shop2?dtparent=25&primarytype=3&code=1234 in a modal with
                // saveCorrectionFactor as its callback. setGridButton shows and hides the menu
                // items by their parent li and the buttons themselves. Case "1" shows further
                // information, send and edit type, and hides inquiry and resend.
                WriteLiteral(@"          openInModal('', url, window.top.saveCorrectionFactor, """", """");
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
                    $("".btn-cancel"").hide();
                    break;
                case ""2"":
                    $(""#btnCanceledFactor"").parent().hide();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().show();
              ");
                // Cases "2" and "5" are identical: inquiry and resend are shown, send and edit
                // type hidden. Case "3" shows only the cancel entry and the .btn-cancel elements.
                WriteLiteral(@"      $(""#btnResendPending"").parent().show();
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
                    break;
                case ""3"":
                    $(""#btnCanceledFactor"").parent().show();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().hide();
                    $(""#btnResendPen");
                // Case "4", all items, hides every entry and the send button. Cases "6" and "8"
                // hide every entry and show .btn-cancel.
                WriteLiteral(@"ding"").parent().hide();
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
                    $("".btn-cancel"").hide();
                    break;
                case ""6"": case ""8"":
                    $(""#btnCanceledFactor"").parent().hide();
                    $(""#btnCorrectedFactor"").parent().hide();
                    $(""#btnFurtherInformation"").parent().hide();
                    $(""#btnInquiry"").parent().hide();
    ");
                // Case "7" shows inquiry, resend and send. A value outside these cases leaves
                // visibility as it was. getInvoiceSerials: when check-all is on, it loads
                // FactorSerial for every record from the server, across all pages, instead of
                // reading the grid.
                WriteLiteral(@"                $(""#btnResendPending"").parent().hide();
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
                    $(""#btnEditTaxType"").hide();
                    $("".btn-send"").show();
                    break;

            }
        }
        async function getInvoiceSerials() {
            const isAllChecked = gridBuilder.isCheckedAllRecords();
            let result = [];
            if (isAllChecked) {
                const data = await loadGrid("""", nul");
                // Otherwise it uses the selected rows, or the active row when none is selected.
                // With no rows at all it shows chooseItem and returns without a value.
                // onReSendPendingClick asks getPendingInfo for these serials and fills the summary
                // dialog with the result.
                WriteLiteral(@"l, ""FactorSerial"");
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


        async function onReSendPendingClick() {
            const serials = await getInvoiceSerials();
            if (serials.length === 0) {
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            const result = await getPendingInfo(serials);
            setJsonValue(result, ""#divSummary"");
            $(""#txtC");
                // For resending, the date box is disabled and set to LastInvoiceDateLocal,
                // data-state becomes "pending" and .btn-send is shown. onInquiryClick stops with a
                // message when InvoiceCount is 0 and otherwise opens the ready dialog. onSendClick
                // receives the date only from the change handler; from the button it gets none,
                // and JSON.stringify leaves the undefined toDateLocal out of the body.
                WriteLiteral(@"ount"").val(result.InvoiceCount);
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
        async function onSendClick(toDateLocal) {
            const result = await getUnSentInfo(toDateLocal);
            if (result.InvoiceCount == 0) {
                showMsgModal(0, ""هیچ صورتحساب آماده برای ارسال وجود ندارد"");
                return;
            }
            if (result.MinDateError) {
                result.ErrorMsg = ");
                // When MinDateError is set, ErrorMsg names that date and the date box is disabled.
                // The dialog opens in "send" state. onFinalSendClick collects .container-send, and
                // in "pending" state replaces it with the serial array, whose missing Count skips
                // the limit check.
                WriteLiteral(@"""یک یا تعدادی از صورتحساب ها در تاریخ "" + result.MinDateError + "" دارای خطا می باشند. امکان ارسال بعد از تاریخ فوق وجود ندارد"";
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
                params = await getInvoiceSerials();
            }
            if (params.Count && +params.Count > 100) {
                showMsgModal(0, ""حداکثر تعداد صورتحساب بیشتر از حد مجاز است. حداکثر مجاز 100 صورتحساب است"");
                return;
            }
            const result = state === ""pending"" ? await reSendPending(params) : await send(params);
           ");
                // After either call, onFinalSendClick reloads the grid, hides the dialog and
                // reports success without looking at the result. send posts a shallow copy of
                // params to the url held at window.top.api.sale.invoice.send.
                WriteLiteral(@" loadGrid();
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
        async function reSendPending(serials) {
            let data;
            const url = window.top.api.sale.invoice.reSendPending;
            const body = { serials };
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                loading: true,
                headers: header,");
                // reSendPending wraps the serials as { serials }. getUnSentInfo sends {
                // toDateLocal } and returns result.Data. These helpers set data only in success,
                // so a failed request returns undefined.
                WriteLiteral(@"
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
                    data = result.Data;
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
        ");
                // getSentInfo sends no body, so its header covers the url alone. getPendingInfo
                // sends { serials } and returns result.Data.
                WriteLiteral(@"        headers: header,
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
                    data = result.Data;
                }
            });
            return data;
        }
    ");
            }
            );
            // The first script's content goes through WebOptimizer's ScriptTagHelper before it is
            // written.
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
            // The second script element, handled by the same helper.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "185a9df2757929f07ec37fdc72219ddd58d58ffe3bb3e847e8e90ff9a48cddf8236278", async() => {
                // The tab click handler is bound when this script runs, not on ready, so the
                // .menu-item elements must already be in the page. A click moves
                // selected-menu-item to the clicked tab, applies setGridButton for its data-value
                // and reloads the document grid with that status.
                WriteLiteral(@"
        $("".menu-item"").on(""click"", function () {
            $("".menu-item"").removeClass(""selected-menu-item"");
            $(this).addClass(""selected-menu-item"");
            var value = $(this).attr(""data-value"");
            setGridButton(value);
            loadGrid();
        });
    ");
            }
            );
            // Creates the ScriptTagHelper for the tab handler script.
            __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Ends the scripts section's content.
            WriteLiteral("\r\n");
#nullable restore
#line 1360 "F:\Sg.Valtelix2026Backup\RENNOTIA.Valtelix.UI\Views\Sale\TaxList.cshtml"
    });

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
    }
}
