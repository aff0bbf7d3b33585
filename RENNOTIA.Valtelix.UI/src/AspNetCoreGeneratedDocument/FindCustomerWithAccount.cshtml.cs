/*
 * Renders a customer lookup page: a grid of eight columns over a named data-model type, an
 * add-person button shown only when the model allows it, and a script that loads rows from an API,
 * lets the user pick one and returns its code to the opening window. ExecuteAsync writes the
 * markup in order, and each tag helper follows the same cycle: Begin a scope, create and configure
 * the helper, run it, write its output, then End the scope. A nested element's body is a lambda
 * that runs when its parent produces content, so the parent's properties set after the lambda are
 * in place first. The execution context and the tag helper fields are shared across every element,
 * so each element sets its own values between its Begin and End. Captions and the button label
 * come from the injected translate service.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using RENNOTIA.Valtelix.UI;
    using RENNOTIA.Valtelix.UI.Models;
    using Utils;

    /// <summary>
    /// Pairs a SHA-256 checksum with the path of each source file this page depends on (the view
    /// itself and _ViewImports), for the Razor hosting layer to compare against.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b0758", @"/Views/Sale/FindCustomerWithAccount.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Sale/FindCustomerWithAccount.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Sale_FindCustomerWithAccount : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.UI.Models.FindCustomerViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Warning 1998 is turned off around this method because several async lambdas, such as the
        /// styles section, contain no await.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            ViewData["Title"] = "FindCustomerWithAccount";
            // The styles section writes only a line break, so the layout gets an effectively empty
            // styles slot.
            DefineSection("styles", async() => {
                WriteLiteral("\r\n");
            }
            );
            // The inner div's height is the viewport minus 30px, which matches the outer div's
            // 15px padding on top plus 15px on bottom, so the grid container fills the screen
            // without scrolling the page.
            WriteLiteral("<div style=\"padding:15px;\">\r\n    <div style=\"height: calc(100vh - 30px);position:relative\">\r\n        ");
            // Opens the gridView element; its body lambda, which holds the columns and buttons,
            // runs only when the GridView output asks for content, which happens after the
            // properties set after this lambda.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b07589907", async() => {
                WriteLiteral("\r\n            ");
                // Opens the columns element inside the grid; each column inside it is a separate
                // tag helper with an empty body.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075810205", async() => {
                    WriteLiteral("\r\n                ");
                    // Each column element has no body, so the empty lambda gives
                    // SetOutputContentAsync nothing to render beyond the column's own output.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075810515", async() => {
                    }
                    );
                    // A new GridViewColumn instance is made for every column; the field only holds
                    // the current one, so its values must be set before the runner call below.
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    // Name is the row field the column reads; "Code" is also the grid's KeyField
                    // and the cell that selectedCustomer reads in the script.
                    __Utils_GridViewColumn.Name = "Code";
                    __tagHelperExecutionContext.AddTagHelperAttribute("name", __Utils_GridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Redirects the following WriteLiteral into a buffer so the translated text
                    // becomes the Caption value instead of page output; EndWriteTagHelperAttribute
                    // returns the buffered string.
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("کد"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Widths of the eight columns are 80, 250, 300, 300, 140, 140, 140 and 500,
                    // which add up to 1850.
                    __Utils_GridViewColumn.Width = 80;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Runs every tag helper attached to the current context; if none of them
                    // changed the content, SetOutputContentAsync fills it from the element's body
                    // lambda.
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    // End pops back to the columns context; without it the next column would be
                    // opened as a child of this one.
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                    // Same Begin, configure, run, write, End cycle as the first column, for the
                    // Name field with width 250.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075812789", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = "Name";
                    __tagHelperExecutionContext.AddTagHelperAttribute("name", __Utils_GridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("نام"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 250;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                    // Column over SubsidiaryAccountName, width 300.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075815065", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = "SubsidiaryAccountName";
                    __tagHelperExecutionContext.AddTagHelperAttribute("name", __Utils_GridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("معین"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 300;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                    // Column over DetailAccountCode, width 300.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075817343", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = "DetailAccountCode";
                    __tagHelperExecutionContext.AddTagHelperAttribute("name", __Utils_GridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("تفصیل"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 300;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                    // Column over NationalCode, width 140.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075819621", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = "NationalCode";
                    __tagHelperExecutionContext.AddTagHelperAttribute("name", __Utils_GridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("کد ملی"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 140;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                    // Column over MobileNo, width 140.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075821900", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = "MobileNo";
                    __tagHelperExecutionContext.AddTagHelperAttribute("name", __Utils_GridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("شماره همراه"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 140;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                    // Column over GroupName, width 140.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075824184", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = "GroupName";
                    __tagHelperExecutionContext.AddTagHelperAttribute("name", __Utils_GridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("نام گروه"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 140;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                ");
                    // Last column, Address, is the widest at 500.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075826465", async() => {
                    }
                    );
                    __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                    __Utils_GridViewColumn.Name = "Address";
                    __tagHelperExecutionContext.AddTagHelperAttribute("name", __Utils_GridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(translate.GetValue("آدرس"));
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __Utils_GridViewColumn.Width = 500;
                    __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    // Closing whitespace of the columns body, written before the columns scope
                    // ends.
                    WriteLiteral("\r\n            ");
                }
                );
                // GridViewColumns is created only after its body lambda is registered; running it
                // is what triggers the eight column elements above.
                __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n");
                 // When AddCustomerAccess is false no buttons element is written at all, so the
                 // grid shows no add-person button and the script's openCustomerModal has no
                 // trigger in this markup.
                 if (Model.AddCustomerAccess)
                {
                    WriteLiteral("                ");
                    // Opens the buttons element; it holds one containerButton wrapping a plain
                    // HTML input.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("buttons", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075829660", async() => {
                        WriteLiteral("\r\n                    ");
                        __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075829974", async() => {
                            // The input is literal HTML, not a tag helper, so only its value
                            // attribute needs building through the attribute writer below.
                            WriteLiteral("\r\n                        <input type=\"button\" class=\"button-accept\"");
                            // Starts a value attribute that is built from one value part, the
                            // translated label.
                            BeginWriteAttribute("value", " value=\"", 1568, "\"", 1609, 1);
// The final false marks the value as not literal, so the translated label is HTML-encoded when
// written.
WriteAttributeValue("", 1576, translate.GetValue("افزودن شخص"), 1576, 33, false);
                            EndWriteAttribute();
                            // The click handler openCustomerModal is defined in the scripts
                            // section at the end of the page.
                            WriteLiteral(" onclick=\"openCustomerModal()\" />\r\n                    ");
                        }
                        );
                        // GridViewButton wraps the input written in its body; its output is
                        // written in place of the containerButton element.
                        __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                        __tagHelperExecutionContext.Add(__Utils_GridViewButton);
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
                    // GridViewButtons wraps the single container button; like the columns helper,
                    // it runs after its body lambda is registered.
                    __Utils_GridViewButtons = CreateTagHelper<global::Utils.GridViewButtons>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButtons);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n");
                }
                WriteLiteral("        ");
            }
            );
            // The grid helper is created and configured only after its whole body lambda has been
            // registered; that body runs when the runner processes this helper.
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
                  // The id becomes the grid element's id attribute; the script locates the grid by
                  // the .grid class, not by this id.
                  __Utils_GridView.Id = "grdAccount";
            __tagHelperExecutionContext.AddTagHelperAttribute("id", __Utils_GridView.Id, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                           // KeyField names the field that identifies a row; it matches the Code
                           // cell that the script returns to the parent window.
                           __Utils_GridView.KeyField = "Code";
            __tagHelperExecutionContext.AddTagHelperAttribute("key-field", __Utils_GridView.KeyField, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                                       // Rows are sorted by Code unless the user picks another
                                       // sort, which loadGrid sends as the sort field of its
                                       // request.
                                       __Utils_GridView.SortByFields = "Code";
            __tagHelperExecutionContext.AddTagHelperAttribute("sort-by-fields", __Utils_GridView.SortByFields, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The caption buffer collects the translated list title followed by one space, so
            // Caption ends with a trailing space.
            BeginWriteTagHelperAttribute();
                                                                                          WriteLiteral(translate.GetValue("لیست اشخاص"));
                                                                                                     WriteLiteral(" ");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridView.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                                                                                                               // Turns on the grid's export action, which the
                                                                                                               // script's onExportClick handler answers by calling
                                                                                                               // loadGrid with exportExcel set.
                                                                                                               __Utils_GridView.ExportExcel = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // data-model carries the assembly-qualified name of a DTO type; Html.Raw keeps the
            // string from being HTML-encoded when the attribute is written.
            __tagHelperExecutionContext.AddHtmlAttribute("data-model", Html.Raw(@"RENNOTIA.Valtelix.Application.DTOs.General.Correspondent.CorrespondentWithAccountDto, RENNOTIA.Valtelix.Application"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Running the grid helper is the point where the body lambda runs, so the columns and
            // buttons are produced here, after every grid property above is set.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the two wrapper divs opened before the grid.
            WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n");
            // The scripts section is handed to the layout, which decides where it is placed in the
            // page.
            DefineSection("scripts", async() => {
                WriteLiteral("\r\n    ");
                // The script element goes through the script tag helper registered below; its body
                // is the page script, written as three literals.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8576a043d9e31c3560a23d42b42cf3aab94dcd387ffb340e3d57a4d9ad2b075834877", async() => {
                    // Script start: comboId is read from the combo query value and later sent back
                    // to the parent so it knows which combo to fill. On document ready the grid is
                    // built, double click and Enter both call selectedCustomer, export reloads
                    // with exportExcel, the first page is loaded, the filter icon is clicked to
                    // show the filter row, and the third input of that row gets focus.
                    // selectedCustomer returns early with a message when no row is active (index
                    // below zero).
                    WriteLiteral(@"
        var gridBuilder;
        var comboId = getQuery(""combo"");
        var enableRowFocus = false;
        $(document).ready(function () {
            gridBuilder = $("".grid"").gridBuilder();
            gridBuilder.onDblClick(function () {
                selectedCustomer();
            });
            gridBuilder.onRowEnterPress(function () {
                selectedCustomer();
            });
            gridBuilder.onExportClick(function () {
                loadGrid("""", { exportExcel: true });
            });
            loadGrid();
            gridBuilder.container.find("".grid-header-buttons .ico-filter"").trigger(""click"");
            gridBuilder.container.find("".table-header .row-filter td"").find(""input"")[2].focus();
        });

        function selectedCustomer() {
            var rowIndex = gridBuilder.getActiveRowIndex();
            if (rowIndex < 0) {
                showMsgModal(0, window.top.chooseItem);
                return;
            }
            var customer");
                    // Continues the script; the previous literal ended mid-word, so the two pieces
                    // join into customerCode. Both values pass through JSON.stringify(String(...))
                    // so they reach the parent as quoted strings, e.g. comboId cmb1 and code 1001
                    // give selectedCustomerFromModal("cmb1","1001"). loadGrid sends the grid's
                    // filter and sort with pageNo -1 when exporting and the current page
                    // otherwise, and builds the request headers from the URL and the JSON body
                    // before calling ajax.
                    WriteLiteral(@"Code = gridBuilder.getCellValue(rowIndex, ""Code"");
            refreshParent(""selectedCustomerFromModal("" + JSON.stringify(String(comboId)) + "","" + JSON.stringify(String(customerCode)) + "")"");
            closeTopModal();
        }

        async function loadGrid(gridId, objectParameter) {
            const isExportExcel = objectParameter && objectParameter.exportExcel ? true : false;
            const url = ""api/v2/general/correspondent/getaccountlist"";
            const body = {
                filter: gridBuilder.getFilter(),
                sort: gridBuilder.getSortFields(),
                pageNo: isExportExcel ? -1 : gridBuilder.getCurrentPageNumber()
            };
            const header = await getHeader(url, JSON.stringify(body));
            ajax({
                headers: header,
                loading: true,
                url: url,
                data: body,
                success: function (result) {
                    const data = addRecordCount(result.Data);
                    if (isExportExcel) {
        ");
                    // On export, the loaded data goes to exportExcel with the grid's column names
                    // and captions and the grid itself is left unchanged. Otherwise the data is
                    // loaded into the grid; enableRowFocus is false on the first load, so focus
                    // stays on the filter input, and on later loads the first row is focused in a
                    // zero-delay timeout, after the rows are in the page. openCustomerModal passes
                    // the value of the fourth filter cell URL-encoded as the name and opens a
                    // modal 900 wide. refreshCustomer hands a new code to the parent the same way
                    // selectedCustomer does.
                    WriteLiteral(@"                exportExcel(data, gridBuilder.getColumns(), gridBuilder.getColumnsCaption());
                    }
                    else {
                        gridBuilder.loadData(data);
                        if (enableRowFocus)
                            setTimeout(function () { $("".grid tbody tr:first"").focus(); }, 0);
                        enableRowFocus = true;
                    }
                }
            });
        }
        function openCustomerModal() {
            const customerName = $("".row-filter td:nth-child(4) input"").val() || """";
            openInModal("""", `General/AccountSave?name=${encodeURIComponent(customerName)}&shop=1`, window.top.people, 900);
        }
        function refreshCustomer(customerCode) {
            closeTopModal();
            refreshParent(""selectedCustomerFromModal("" + JSON.stringify(String(comboId)) + "","" + JSON.stringify(String(customerCode)) + "")"");
            closeTopModal();
        }
    ");
                }
                );
                // The script element is processed by WebOptimizer's ScriptTagHelper before being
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
                WriteLiteral("\r\n\r\n");
            }
            );
        }
        #pragma warning restore 1998
        /// <summary>
        /// Current tag helper context; Begin replaces it and End restores the enclosing element's
        /// context, so nested elements share this one field.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Holds the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute until it is assigned to a Caption.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// One runner serves every tag helper on the page; it runs all helpers attached to the
        /// context it is given.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the scope manager, left null until the first Begin call.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Lazily created on first use and then reused; it takes the page's start and end writing
        /// scope methods so that a body lambda's output is captured for its element instead of
        /// going straight to the response.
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
        /// One field per tag helper type; each is overwritten when the next element of that type is
        /// created, so it only refers to the element currently being configured.
        /// </summary>
        private global::Utils.GridView __Utils_GridView;
        private global::Utils.GridViewColumns __Utils_GridViewColumns;
        private global::Utils.GridViewColumn __Utils_GridViewColumn;
        private global::Utils.GridViewButtons __Utils_GridViewButtons;
        private global::Utils.GridViewButton __Utils_GridViewButton;
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __WebOptimizer_Taghelpers_ScriptTagHelper;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; }
        /// <summary>
        /// Supplies every column caption, the list title and the add-person label from Persian
        /// keys.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed HTML helper for this page's model; here it is used only for Html.Raw on the
        /// data-model attribute.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<RENNOTIA.Valtelix.UI.Models.FindCustomerViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
