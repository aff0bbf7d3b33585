/*
 * Renders a two-step page for renumbering documents, plus a hidden confirmation overlay and a
 * script section that loads sort.document.numbers.js. Step one, marked data-level 1, collects an
 * equivalent document type, a multi-select document type, a start date and a start number. Step
 * two, marked data-level 2 and initially hidden, shows a grid of documents with their old and new
 * numbers. Every tag helper goes through the same sequence: Begin a scope, create and add the
 * helpers, set their properties, then call RunTagHelperAsync. That call writes the output and Ends
 * the scope, restoring the previous shared execution context. Warning 1591 (missing XML comments
 * on public members) is suppressed until the matching restore at the end of the file.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
#nullable restore
#line 1 "D:\ValtelixUI\Areas\Sale\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\ValtelixUI\Areas\Sale\Views\_ViewImports.cshtml"
using Utils;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Each checksum attribute pairs a source path with the SHA-256 hash of that source, so the
    /// framework can tell whether this compiled page still matches the view and imports it was
    /// built from.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f", @"/Views/Sale/SortDocumentNumbers.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Sale/SortDocumentNumbers.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Sale_SortDocumentNumbers : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Holds the context of the innermost open tag, so it is shared mutable state. Each Begin
        /// replaces it and each End inside RunTagHelperAsync puts back the enclosing one, so at
        /// most one context is current at a time.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// A single runner is reused for every tag helper invocation on the page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the lazily built scope manager below; null until the first tag helper
        /// is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backedTagHelperScopeManager = null;
        /// <summary>
        /// Reused for both combo boxes. Reassigning it is harmless because the first combo has
        /// already been run and written before the second is created.
        /// </summary>
        private global::Utils.ComboBox __comboBox;
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __urlResolutionTagHelper;
        private global::Utils.GridView __gridView;
        private global::Utils.GridViewColumns __gridViewColumns;
        private global::Utils.GridViewColumn __gridViewColumn;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __scriptTagHelper;
        /// <summary>
        /// Both WebOptimizer script helpers are attached to the same script tag as the framework
        /// ScriptTagHelper in the Scripts section.
        /// </summary>
        private global::WebOptimizer.TagHelpersDynamic.ScriptTagHelper __dynamicScriptTagHelper;
        private global::WebOptimizer.Taghelpers.ScriptTagHelper __optimizerScriptTagHelper;

        /// <summary>
        /// The scope manager needs the page's StartTagHelperWritingScope and
        /// EndTagHelperWritingScope methods, so it is built on first use during rendering rather
        /// than in a field initializer.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The check means one manager, and one stack of nested tag scopes, serves the
                // whole render.
                if (__backedTagHelperScopeManager == null)
                {
                    __backedTagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backedTagHelperScopeManager;
            }
        }

        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly top to bottom. Literal markup, encoded translated text and tag
        /// helper output are appended to the same writer in call order, so reordering calls
        /// reorders the HTML.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            DefineSection("styles", async() => {
                WriteLiteral(@"
    <style>
        .level-box {
            width: 184px;
            height: 16px;
            margin: 0 auto;
        }

        .level {
            width: 12px;
            height: 12px;
            background-color: #666666;
            border-radius: 100%;
            float: right;
        }

            .level.active {
                background-color: #1976d2;
            }

        .level-line {
            width: 160px;
            border-bottom: 2px solid #666666;
            margin-top: 5px;
            float: right;
        }

            .level-line.active {
                border-bottom: 2px solid #1976d2;
            }
    </style>
");
            }
            );
            // The outer column wraps both steps and ends only after step two.
            WriteLiteral("\r\n\r\n<div class=\"col-sm-12\" style=\"padding:15px;\">\r\n\r\n");
            // Step one's progress indicator inlines the active colour on its first dot only, while
            // step two's indicator colours both dots and the connecting line.
            WriteLiteral("    <div class=\"container-level\" data-level=\"1\">\r\n        <div class=\"level-box\">\r\n            <div class=\"level float-right\" style=\"background-color: #1976d2;\"></div>\r\n            <div class=\"level-line float-right\"></div>\r\n            <div class=\"level float-right\"></div>\r\n        </div>\r\n\r\n        <div class=\"form-card\" style=\"padding: 20px 30px;margin: 20px 30px!important;margin-bottom: 80px !important;\">\r\n            <div class=\"col-sm-12 no-padding has-float-label\" style=\"margin-top: 24px;\">\r\n                <div class=\"col-sm-12 no-padding has-float-label\">\r\n                    ");
            // The third argument is the unique id of this tag instance. The child-content callback
            // returns a completed task because the combo box has no body.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("comboBox", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f13067", () => global::System.Threading.Tasks.Task.CompletedTask);
            __comboBox = CreateTagHelper<global::Utils.ComboBox>();
            // The helper must be added to the context returned by the Begin above, so Begin has to
            // come first.
            __tagHelperExecutionContext.Add(__comboBox);
            __comboBox.Id = "cboDocumentTypeParent";
            // Setting the property is what the helper reads. AddTagHelperAttribute also records
            // the attribute on the tag so it appears in the context's attribute list.
            __tagHelperExecutionContext.AddTagHelperAttribute("id", __comboBox.Id, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The caption is passed through the injected translate service with a Persian key, and
            // whatever it returns becomes the visible caption.
            __comboBox.Caption = translate.GetValue("سند معادل");
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __comboBox.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __comboBox.Required = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("required", __comboBox.Required, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __comboBox.FieldName = "DocumentTypeParentCode";
            __tagHelperExecutionContext.AddTagHelperAttribute("field-name", __comboBox.FieldName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Must run before the next Begin. It writes this combo and ends its scope, restoring
            // the top-level context.
            await RunTagHelperAsync();
            WriteLiteral("\r\n                </div>\r\n                <div class=\"col-sm-12 no-padding has-float-label\" style=\"margin-top: 10px;\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("comboBox", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f15411", () => global::System.Threading.Tasks.Task.CompletedTask);
            __comboBox = CreateTagHelper<global::Utils.ComboBox>();
            __tagHelperExecutionContext.Add(__comboBox);
            __comboBox.Id = "cboDocumentType";
            __tagHelperExecutionContext.AddTagHelperAttribute("id", __comboBox.Id, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __comboBox.Caption = translate.GetValue("نوع سند");
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __comboBox.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __comboBox.Required = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("required", __comboBox.Required, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Only the second combo sets Online and HasCheckBox, and its field name is the plural
            // DocumentTypeCodes, unlike the single DocumentTypeParentCode above.
            __comboBox.Online = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("online", __comboBox.Online, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __comboBox.HasCheckBox = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("has-check-box", __comboBox.HasCheckBox, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __comboBox.FieldName = "DocumentTypeCodes";
            __tagHelperExecutionContext.AddTagHelperAttribute("field-name", __comboBox.FieldName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await RunTagHelperAsync();
            WriteLiteral("\r\n                </div>\r\n                <div class=\"col-sm-12 no-padding\">\r\n                    <div class=\"row\" style=\"margin: 10px 0\">\r\n                        <div class=\"col-xs-12 col-sm-12 no-padding\" style=\" color: #666; \">\r\n                            ");
#nullable restore
#line 109 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                       // Write with a string HTML-encodes the translated text, so markup returned
                       // by translate is shown as text, not parsed.
                       Write(translate.GetValue("محدوده تاریخ مرتب سازی"));

#line default
#line hidden
#nullable disable
            // The from-date input has no tag helper; its data-mask, data-id FromDateLocal and
            // data-required attributes are plain markup for client code to read.
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"row no-margin\">\r\n                        <div class=\"col-xs-6 col-sm-6 no-padding-right has-float-label\">\r\n                            <input type=\"text\" id=\"txtFromDate\" class=\"text-control\" data-mask=\"full-date\" data-id=\"FromDateLocal\" data-required=\"true\" tabindex=\"3\" />\r\n                            <span>");
#nullable restore
#line 113 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                             Write(translate.GetValue("از تاریخ"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                        </div>\r\n                        <div class=\"col-xs-6 col-sm-6\" style=\" margin-top: 5px; \">\r\n                            <div class=\"row\">\r\n                                <div class=\"col-xs-5 col-sm-5 no-padding\">\r\n                                    ");
#nullable restore
#line 117 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                               Write(translate.GetValue("تاریخ آخرین سند قطعی"));

#line default
#line hidden
#nullable disable
            // lblLastCertainedDate starts as "...". The link calls the global onViewClick
            // function, which is resolved in the browser only when clicked, so renaming either
            // side breaks the link silently.
            WriteLiteral("\r\n                                </div>\r\n                                <div class=\"col-xs-3 col-sm-3 no-padding\">\r\n                                    <span id=\"lblLastCertainedDate\">...</span>\r\n                                </div>\r\n                                <div class=\"col-xs-4 col-sm-4 no-padding\">\r\n                                    <a style=\" color: #01a0bb; display: flex; align-items: center; justify-content: center; gap: 10px; \" onclick=\"onViewClick()\">\r\n                                        ");
            // Draws the icon through the img helper so the leading "~" in the path is resolved to
            // the app root.
            await WriteImageAsync("116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f20786", "~/img/visibility.svg");
            WriteLiteral("\r\n                                        مشاهده\r\n                                    </a>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n\r\n                <div class=\"col-sm-12 col-md-12 no-padding\">\r\n                    <div class=\"alert alert-danger\">\r\n                        ");
#nullable restore
#line 132 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                   // This translated warning sits inside an alert-danger box above the numbering
                   // fields.
                   Write(translate.GetValue("توجه درصورت حذف اطلاعات امکان بازیابی آنها وجود ندارد. پیشنهاد می شود قبل از مرتب سازی اسناد نسخه پشتیبان تهیه نمایید"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </div>\r\n                </div>\r\n\r\n                <div class=\"col-sm-12\">\r\n                    <div class=\"row\" style=\"margin: 10px 0\">\r\n                        <div class=\"col-xs-12 col-sm-12 no-padding\" style=\" color: #666; \">\r\n                            ");
#nullable restore
#line 138 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                       Write(translate.GetValue("روش شماره گذاری"));

#line default
#line hidden
#nullable disable
            // The start-number input has a data-id but no id attribute, unlike the date input.
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"row\">\r\n                        <div class=\"col-xs-6 col-sm-6 has-float-label\">\r\n                            <input type=\"text\" class=\"text-control\" data-id=\"StartNumber\" data-required=\"true\" />\r\n                            <span>");
#nullable restore
#line 142 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                             Write(translate.GetValue("از شماره"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                        </div>\r\n                        <div class=\"col-xs-6 col-sm-6\" style=\" margin-top: 5px; \">\r\n                            <div class=\"row\">\r\n                                <div class=\"col-xs-5 col-sm-5 no-padding\">\r\n                                    ");
#nullable restore
#line 146 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                               Write(translate.GetValue("شماره آخرین سند پیش از این محدوده"));

#line default
#line hidden
#nullable disable
            // lblLastCertainedNumber also starts as "..." and shares the same onViewClick handler
            // as the date row.
            WriteLiteral("\r\n                                </div>\r\n                                <div class=\"col-xs-3 col-sm-3 no-padding\">\r\n                                    <span id=\"lblLastCertainedNumber\">...</span>\r\n                                </div>\r\n                                <div class=\"col-xs-4 col-sm-4 no-padding\">\r\n                                    <a style=\" color: #01a0bb; display: flex; align-items: center; justify-content: center; gap: 10px; \" onclick=\"onViewClick()\">\r\n                                        ");
            // A second icon with its own unique id; the ids must differ because each identifies a
            // separate tag instance.
            await WriteImageAsync("116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f24898", "~/img/visibility.svg");
            WriteLiteral("\r\n                                        مشاهده\r\n                                    </a>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-sm-12 navbar-fixed-bottom header\">\r\n            <input type=\"button\" class=\"button-accept\"");
            // Opens the value attribute with one value part. The numbers are source positions and
            // lengths the framework passes along with the attribute.
            BeginWriteAttribute("value", "  value=\"", 6429, "\"", 6466, 1);
            // The final false marks the value as non-literal, so the translated text is
            // HTML-encoded inside the attribute.
            WriteAttributeValue("", 6438, translate.GetValue("ادامه"), 6438, 28, false);
            EndWriteAttribute();
            // The continue button passes itself to onContinueClick, and cancel calls
            // closeTopModal; both are global client functions.
            WriteLiteral(" onclick=\"onContinueClick(this)\" />\r\n            <label class=\"label-cancel\" onclick=\"closeTopModal();\">");
#nullable restore
#line 162 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                                                               Write(translate.GetValue("انصراف"));

#line default
#line hidden
#nullable disable
            // Step two is hidden with display:none and is only shown by client code. Its header
            // spans with data-id DocumentTypeParentName, DocumentTypeName and FromDate hold
            // placeholder text.
            WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"container-level\" style=\"display: none;\" data-level=\"2\">\r\n        <div class=\"level-box\">\r\n            <div class=\"level float-right\" style=\"background-color: #1976d2;\"></div>\r\n            <div class=\"level-line float-right\" style=\"border-bottom: 2px solid #1976d2;\"></div>\r\n            <div class=\"level float-right\" style=\"background-color: #1976d2;\"></div>\r\n        </div>\r\n        <div class=\"form-card\" style=\"padding: 20px 30px;margin: 20px 30px!important;margin-bottom: 80px !important;\">\r\n            <div style=\"padding:8px 0; background-color: #d4e7f8; border-radius: 4px;line-height: 24px;\">\r\n                <div class=\"row no-margin\">\r\n                    <div class=\"col-sm-4\">نوع سند</div>\r\n                    <div class=\"col-sm-4\">نوع عنوان سند</div>\r\n                    <div class=\"col-sm-4\">از تاریخ</div>\r\n                </div>\r\n                <div class=\"row no-margin container-header\">\r\n                    <div class=\"col-sm-4\"><div class=\"te");
            WriteLiteral("xt-ellipsis\"><span data-id=\"DocumentTypeParentName\">مقدار</span></div></div>\r\n                    <div class=\"col-sm-4\"><div class=\"text-ellipsis\"><span data-id=\"DocumentTypeName\">مقدار</span></div></div>\r\n                    <div class=\"col-sm-4\"><div class=\"text-ellipsis\"><span data-id=\"FromDate\">مقدار</span></div></div>\r\n                </div>\r\n            </div>\r\n            <div style=\"height: calc(100vh - 300px);position:relative; margin-top: 20px;\">\r\n                ");
            // The body callback is not run here. It runs later, inside RunTagHelperAsync for the
            // grid, once the grid helper asks for its child content or its output is left
            // unmodified.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f28745", async () => {
                WriteLiteral("\r\n                    ");
                // When the grid body runs, this Begin nests a columns scope and replaces the
                // shared context. The columns RunTagHelperAsync then ends that scope and restores
                // the grid's context.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f29052", async () => {
                    WriteLiteral("\r\n                        ");
                    // The four columns bind Serial, DateLocal, Number and NewNumber with widths
                    // 90, 90, 100 and 170, 450 in all. Their order here is the order they are
                    // written into the grid markup.
                    await WriteGridColumnAsync("116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f29370", "Serial", "سریال سند", 90);
                    WriteLiteral("\r\n                        ");
                    await WriteGridColumnAsync("116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f31164", "DateLocal", "تاریخ سند", 90);
                    WriteLiteral("\r\n                        ");
                    await WriteGridColumnAsync("116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f32958", "Number", "شماره سند قبلی", 100);
                    WriteLiteral("\r\n                        ");
                    await WriteGridColumnAsync("116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f34755", "NewNumber", "شماره سند جدید", 170);
                    WriteLiteral("\r\n                    ");
                });
                // The columns helper is created after its Begin, so Add attaches it to the columns
                // context, not to the grid's.
                __gridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
                __tagHelperExecutionContext.Add(__gridViewColumns);
                await RunTagHelperAsync();
                WriteLiteral("\r\n                ");
            });
            // At this point the grid body has not run yet, so the shared context is still the
            // grid's from the Begin above.
            __gridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__gridView);
            __gridView.Id = "grdDocument";
            __tagHelperExecutionContext.AddTagHelperAttribute("id", __gridView.Id, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Unlike the combo captions, the grid caption is a literal and does not go through
            // translate.
            __gridView.Caption = "لیست اسناد";
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __gridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // data-model is added as a plain HTML attribute, not as a helper property. It carries
            // an assembly-qualified type name as text, unencoded because it is wrapped in
            // HtmlString.
            __tagHelperExecutionContext.AddHtmlAttribute("data-model", new global::Microsoft.AspNetCore.Html.HtmlString("RENNOTIA.Valtelix.Application.DTOs.WareHouse.Document.SortedWareHouseDocument, RENNOTIA.Valtelix.Application"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs the grid, which in turn runs the nested columns and the four column tags, then
            // writes the whole grid and ends its scope.
            await RunTagHelperAsync();
            WriteLiteral("\r\n            </div>\r\n\r\n        </div>\r\n        <div class=\"col-sm-12 navbar-fixed-bottom header\">\r\n            <input type=\"button\" style=\" width: 195px; \" class=\"button-accept\"");
            // Same prefix, one-part value and encoded translated text pattern as the continue
            // button's value.
            BeginWriteAttribute("value", " value=\"", 8896, "\"", 8949, 1);
            WriteAttributeValue("", 8904, translate.GetValue("تایید و شروع مرتب سازی"), 8904, 45, false);
            EndWriteAttribute();
            // onOkClick takes no argument, while onBackClick receives the label element itself.
            WriteLiteral(" onclick=\"onOkClick()\" />\r\n            <label class=\"label-cancel\" onclick=\"onBackClick(this);\">");
#nullable restore
#line 204 "D:\ValtelixUI\Areas\Sale\Views\SortDocumentNumbers.cshtml"
                                                          Write(translate.GetValue("برگشت"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
            // The confirmation overlay is hidden with display:none and sits above the page with a
            // large z-index.
            WriteLiteral("\r\n<div class=\"alertConfirm\" style=\"display: none;\">\r\n\r\n    <div style=\"background-color: #8c8c8cd6; position: absolute; width: 100%; height: 100%; z-index: 55555; display: flex; align-items: center; justify-content: center; \">\r\n        <div style=\" background-color: #fff; padding: 15px; \">\r\n            <p style=\" font-size: 14px; font-weight: 400; max-width: 497px;padding: 15px; \">\r\n                ");
            await WriteImageAsync("116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f39675", "~/img/error.svg");
            // The overlay's message and both button labels are literal Persian text, not passed
            // through translate. The buttons call onSortClick and onCancelClick.
            WriteLiteral("\r\n                اینکار باعث تغییر شماره اسناد شما خواهد شد و شماره فعلی فاکتور جایگزین شماره عطف آن خواهد شد. پس از انجام، قابل بازگشت نیست.\r\n                آیا از انجام اینکار اطمینان دارید؟\r\n            </p>\r\n            <div class=\"alertAction\" style=\" display: flex; align-items: center; justify-content: end; gap: 11px; margin-top: 35px;\">\r\n                <input type=\"button\" style=\"background-color:#EBEBEB; color:#363636;\" class=\"button-accept\" value=\"بله ادامه می دهم\" onclick=\"onSortClick()\">\r\n                <input type=\"button\" style=\"background-color:#EBEBEB; color:#363636;\" class=\"cancelConfirm button-accept\" value=\"انصراف\" onclick=\"onCancelClick()\">\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n</div>\r\n\r\n");
            // The Scripts section name must match the layout's section name exactly for this block
            // to be rendered.
            DefineSection("Scripts", async() => {
                WriteLiteral("\r\n    ");
                // One script tag carries four helpers: URL resolution, the framework
                // ScriptTagHelper and two WebOptimizer script helpers. The runner runs them all
                // over the same output.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "116d9e7f5648f7bb685e0b411c1cacacdc5948dc5b174905786fa051ef60844f41583", () => global::System.Threading.Tasks.Task.CompletedTask);
                __urlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                __tagHelperExecutionContext.Add(__urlResolutionTagHelper);
                __scriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__scriptTagHelper);
                __dynamicScriptTagHelper = CreateTagHelper<global::WebOptimizer.TagHelpersDynamic.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__dynamicScriptTagHelper);
                __optimizerScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__optimizerScriptTagHelper);
                // Assigning the dynamic helper to a framework ScriptTagHelper variable works
                // because it derives from it. Its Src and AppendVersion are therefore set through
                // the base type.
                global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper dynamicScriptBase = __dynamicScriptTagHelper;
                __scriptTagHelper.Src = "~/js/sale/sort.document.numbers.js";
                __tagHelperExecutionContext.AddTagHelperAttribute("src", __scriptTagHelper.Src, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                // Both helpers get the same src, and the src attribute is recorded on the tag
                // twice, once per helper.
                dynamicScriptBase.Src = "~/js/sale/sort.document.numbers.js";
                __tagHelperExecutionContext.AddTagHelperAttribute("src", dynamicScriptBase.Src, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                // asp-append-version makes the framework add a content hash query string to the
                // script URL, so browsers refetch it after the file changes.
                __scriptTagHelper.AppendVersion = true;
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __scriptTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                // The dynamic helper copies the flag from the framework helper rather than being
                // set independently, so the two always agree. The optimizer helper gets no
                // properties set here.
                dynamicScriptBase.AppendVersion = __scriptTagHelper.AppendVersion;
                await RunTagHelperAsync();
                WriteLiteral("\r\n");
            }
            );
        }
        #pragma warning restore 1998

        /// <summary>
        /// Finishes whichever tag the shared context currently points at. With the grid, the nested
        /// columns call ends and restores the grid's context first, so the Write below writes the
        /// grid, not the columns.
        /// </summary>
        private async global::System.Threading.Tasks.Task RunTagHelperAsync()
        {
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper set the content, the tag's own body callback is run and used as
            // content. For the combos and images that callback is a completed task, so the content
            // is empty.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The output is written where the tag appeared, so tags render in the order their
            // RunTagHelperAsync calls finish.
            Write(__tagHelperExecutionContext.Output);
            // End pops the scope and returns the enclosing context, or none at the top level.
            // Skipping it would leave later tags attached to the wrong parent.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }

        /// <summary>
        /// Renders a self-closing img tag. The source is wrapped in HtmlString so it is written
        /// unencoded, and the URL resolution helper rewrites a leading "~"; under an app base of
        /// /app, "~/img/error.svg" becomes "/app/img/error.svg".
        /// </summary>
        private async global::System.Threading.Tasks.Task WriteImageAsync(string uniqueId, string source)
        {
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, uniqueId, () => global::System.Threading.Tasks.Task.CompletedTask);
            __urlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__urlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString(source), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await RunTagHelperAsync();
        }

        /// <summary>
        /// Renders one grid column tag with name, caption and width. It must be called while a
        /// columns scope is current, so the new context nests under it and End returns to it.
        /// </summary>
        private async global::System.Threading.Tasks.Task WriteGridColumnAsync(string uniqueId, string name, string caption, int width)
        {
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, uniqueId, () => global::System.Threading.Tasks.Task.CompletedTask);
            __gridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__gridViewColumn);
            __gridViewColumn.Name = name;
            __tagHelperExecutionContext.AddTagHelperAttribute("name", __gridViewColumn.Name, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __gridViewColumn.Caption = caption;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __gridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The width is an int, passed through to the tag's attributes as that value, e.g. 170
            // for NewNumber.
            __gridViewColumn.Width = width;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __gridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await RunTagHelperAsync();
        }

        /// <summary>
        /// RazorInject properties are filled in by the page activator before ExecuteAsync runs.
        /// Their private setters keep view code from replacing them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; }
        /// <summary>
        /// translate supplies every translated caption, label and button value on this page through
        /// GetValue with a Persian key.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// The Html helper is typed for dynamic to match the page's RazorPage&lt;dynamic&gt; model
        /// type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
