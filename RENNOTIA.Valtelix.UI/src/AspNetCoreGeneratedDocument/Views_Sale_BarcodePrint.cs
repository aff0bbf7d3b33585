/*
 * Renders a three-step page for printing product barcodes and labels as a single HTML response.
 * Step one picks a print template and chooses which product fields appear on each label. Step two
 * moves products between an unselected grid and a selected grid, and step three lists the products
 * to print. The .go-step click handler in the scripts section switches between the step panels on
 * the client. A modal form edits a template's paper and label sizes in millimetres, and two hidden
 * templates hold one data-child block per printable field. Every custom control is written with
 * the same begin, configure, run, write and end tag helper sequence.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Utils;
    using global::RENNOTIA.Valtelix.Application.Models;

    internal sealed partial class Views_Sale_BarcodePrint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        /// <summary>
        /// Writes the body markup into the page output in document order. The two DefineSection
        /// calls only register delegates; their bodies run when the layout renders those sections,
        /// so the stylesheet links and scripts end up wherever the layout places them, not at the
        /// point they appear here. Each tag helper is awaited and written before the next literal,
        /// which keeps the markup in order. Nothing here reads Model, so the page works with
        /// whatever model object it is given.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Stores a fixed title string in ViewData, which the layout shares for this request.
            // Unlike the visible text on the page, this value does not go through
            // translate.GetValue, so it reads the same in every language.
            ViewData["Title"] = "BarcodePrint";

            // Declared as object so it can stay null when the request carries no usable login
            // data. Its only reader is the hidden company-name input further down.
            object LoginInfo = null;
            // Reads the X-User-Token request header through ContextManager.HttpContext, and
            // ToStringEmpty turns the header values into the string tested below.
            var userToken = ContextManager.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
            // Only text that passes IsNotEmpty and begins with an opening brace reaches the
            // deserializer; a plain token or a missing header leaves LoginInfo null. The brace
            // test checks only the first character, so text like {"a": still reaches Deserialize,
            // which throws JsonException and stops rendering. System.Text.Json matches property
            // names case-sensitively by default, so JSON keys must match the TGn_LoginInfo
            // property names exactly.
            if (userToken.IsNotEmpty() && userToken.StartsWith("{"))
                LoginInfo = System.Text.Json.JsonSerializer.Deserialize<TGn_LoginInfo>(userToken);

            // Registers the styles section. Razor throws if the same section name is defined twice
            // on one page, and the layout decides whether and where the section is rendered.
            DefineSection("styles", async() => {
                WriteLiteral("\r\n    <link");
                // With a value count of one, Razor holds back the href attribute until it sees the
                // value. The numeric arguments are position bookkeeping and do not change the
                // HTML.
                BeginWriteAttribute("href", " href=\"", 86, "\"", 111, 1);
                // Url.Content resolves the leading ~/ against the application's base path and
                // leaves the query string as it is. With the app hosted at /app, the href becomes
                // /app/libs/cssclip/prettify.css?v= followed by _Version, so the URL changes
                // whenever _Version changes.
                WriteAttributeValue("", 92, Url.Content("~/libs/cssclip/prettify.css?v=" + _Version), 92, 19, false);
                EndWriteAttribute();
                WriteLiteral(" rel=\"stylesheet\" />\r\n    <link");
                // The second stylesheet follows the same pattern and is linked after prettify.css.
                // For rules of equal specificity, default.css therefore wins, so swapping the two
                // links would change which rules apply.
                BeginWriteAttribute("href", " href=\"", 128, "\"", 154, 1);
                WriteAttributeValue("", 134, Url.Content("~/libs/cssclip/default.css?v=" + _Version), 134, 20, false);
                EndWriteAttribute();
                WriteLiteral(" rel=\"stylesheet\" />\r\n");
            }
            );
            // Opens the page wrapper and a hidden input with id hfCompanyName, which carries the
            // logged-in company's name into the client-side markup.
            WriteLiteral("<div style=\"padding:0 15px\">\r\n    <input type=\"hidden\" id=\"hfCompanyName\"");
            BeginWriteAttribute("value", " value=\"", 2566, "\"", 2596, 1);
            // The null-conditional access turns a missing login into a null value. When an
            // attribute has a single null value, Razor leaves out the whole attribute, so the
            // input is written with no value attribute rather than value="". A real name is
            // HTML-encoded because the final false marks the value as non-literal.
            WriteAttributeValue("", 2574, ((LoginInfoModel)LoginInfo)?.CompanyName, 2574, 22, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n\r\n\r\n");
            // Step one is the only step panel visible at load, because step two and step three
            // carry display:none. In its progress strip only the first level has active-level,
            // while step two marks two levels and step three marks all three. The Continue
            // button's data-id of step2 is the element id that the .go-step handler shows.
            WriteLiteral("    <div id=\"step1\" class=\"steps\" style=\"background-color:#fff;float: right; position: relative; width:100%;\">\r\n        <div class=\"navbar-fixed-top header px-3\" style=\"padding:8px;z-index:unset !important\">\r\n            <div class=\"box-level\">\r\n                <div class=\"level float-right active-level\"></div>\r\n                <div class=\"level-line float-right\"></div>\r\n                <div class=\"level float-right\"></div>\r\n                <div class=\"level-line float-right\"></div>\r\n                <div class=\"level float-right\"></div>\r\n            </div>\r\n            <div class=\"float-left\" style=\"width:20%\">\r\n                <input type=\"button\" class=\"button-accept go-step\" data-id=\"step2\"");
            BeginWriteAttribute("value", " value=\"", 3329, "\"", 3365, 1);
            // Each translate.GetValue call takes a Persian phrase as its key. The result here is
            // written as an encoded attribute value, so markup characters in a translation appear
            // as text.
            WriteAttributeValue("", 3337, translate.GetValue("ادامه"), 3337, 28, false);
            EndWriteAttribute();
            // The Cancel button's onclick attribute is written literally, so closeCurrentTab must
            // exist as a global function in the browser when the button is clicked.
            WriteLiteral(" />\r\n                <input type=\"button\" class=\"button-default\"");
            BeginWriteAttribute("value", " value=\"", 3430, "\"", 3467, 1);
            WriteAttributeValue("", 3438, translate.GetValue("انصراف"), 3438, 29, false);
            EndWriteAttribute();
            WriteLiteral(" onclick=\"closeCurrentTab();\" />\r\n            </div>\r\n            <div class=\"float-right\">\r\n                <span>");
            // Write HTML-encodes the translated heading. WriteLiteral, used for the surrounding
            // markup, writes its text unchanged.
            Write(translate.GetValue("تعیین الگوی چاپ"));
            WriteLiteral("</span>\r\n            </div>\r\n        </div>\r\n        <div class=\"container-fluid \" style=\"height:auto;\">\r\n            <div class=\"p-5\" style=\"padding: 5px\">\r\n                <div>\r\n                    <div class=\"float-right has-float-label\" style=\"width: calc(100% - 488px); margin-left: 10px;\">\r\n                        ");
            // Begin opens a tag helper scope for the template comboBox. It takes a unique id
            // string and an empty child-content delegate, and the returned context stays current
            // until the matching End call. The same begin, create, configure, run, write and end
            // sequence repeats for every tag helper on the page.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("comboBox", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074825881", async() => {
            }
            );
            // CreateTagHelper builds a new ComboBox for this element. The shared __Utils_ComboBox
            // field is reassigned for every combo on the page, so after the next one is created it
            // no longer refers to this instance.
            __Utils_ComboBox = CreateTagHelper<global::Utils.ComboBox>();
            __tagHelperExecutionContext.Add(__Utils_ComboBox);
            // The cast to string needs __tagHelperAttribute_0.Value to be a string or null; any
            // other type throws InvalidCastException. The same attribute object is then registered
            // so it also appears in the element's attribute list.
            __Utils_ComboBox.Id = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Each flag is set both on the ComboBox property and in the context's attribute list.
            // The properties must be assigned before RunAsync, because that is when the helper
            // reads them.
            __Utils_ComboBox.Required = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("required", __Utils_ComboBox.Required, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.Online = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("online", __Utils_ComboBox.Online, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Starts a temporary buffer so the caption can be built as a string instead of going
            // to the page output. WriteLiteral puts the translated text into that buffer
            // unencoded, and EndWriteTagHelperAttribute returns it.
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("الگوی چاپ"));
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_ComboBox.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_ComboBox.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs every tag helper attached to the current context; here that is only the
            // ComboBox, which can rewrite the element's tag, attributes and content.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the ComboBox left the content unset, SetOutputContentAsync runs the child-content
            // delegate. That delegate is empty here, so the element ends up with no inner content
            // from this page.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished element into the page and then closes the scope. End restores
            // the outer execution context; leaving it out would unbalance the scope stack for
            // every helper after this one.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The New, Edit and Delete template buttons call onNewTemplateClick,
            // onEditTemplateClick and onDeleteTemplateClick by name. Renaming any of these
            // attributes needs a matching change in the client-side functions.
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"float-right\" style=\"margin: 0 10px;\">\r\n                        <button type=\"button\" id=\"btnAdd\" class=\"button-default no-margin\" style=\"width: 80px; margin-top: 3px!important;\" onclick=\"onNewTemplateClick()\">");
            Write(translate.GetValue("الگوی جدید"));
            WriteLiteral("</button>\r\n                        <button type=\"button\" id=\"btnEdit\" class=\"button-default\" style=\"width: 80px; margin: 3px 5px 0!important;\" onclick=\"onEditTemplateClick()\">");
            Write(translate.GetValue("ویرایش"));
            WriteLiteral("</button>\r\n                        <button type=\"button\" id=\"btnDelete\" class=\"button-default no-margin\" style=\"width: 80px; margin-top: 3px!important;\" onclick=\"onDeleteTemplateClick()\">");
            Write(translate.GetValue("حذف"));
            // The blue divPaperInfo panel starts empty. Its hidden inputs use the same data-id
            // names as fields in the settings modal (PaperTypeCode, StandardCode, Type, Name,
            // LabelMarginRight, LabelMarginTop, PaperWidth), so renaming a data-id on one side
            // breaks the pairing with the other.
            WriteLiteral(@"</button>
                    </div>
                    <div style=""clear:both""></div>
                </div>
                <div style=""background-color:#e3f2fd;border:1px solid #1976d2;border-radius:4px;padding:12px 15px;margin-bottom:14px;"" id=""divPaperInfo"">
                    <input type=""hidden"" data-id=""PaperTypeCode"" />
                    <input type=""hidden"" data-id=""StandardCode"" />
                    <input type=""hidden"" data-id=""Type"" />
                    <input type=""hidden"" data-id=""Name"" />
                    <input type=""hidden"" data-id=""LabelMarginRight"" />
                    <input type=""hidden"" data-id=""LabelMarginTop"" />
                    <input type=""hidden"" data-id=""PaperWidth"" />
                    <div class=""row no-margin"">
                        <div class=""col-sm-7 no-padding border-left"">
                            <div class=""title"">");
            Write(translate.GetValue("مشخصات کاغذ"));
            // The read-only labels are keyed by data-id. The four margin labels also carry ids
            // such as lblMarginTop, so both attributes have to be kept in step when either is
            // renamed.
            WriteLiteral(@"</div>
                            <div class=""row no-margin"">
                                <div class=""col-sm-2 no-margin has-float-label"">
                                    <label class=""label-value-readonly"" data-id=""PaperTypeName""></label>
                                    <span>");
            Write(translate.GetValue("ابعاد کاغذ"));
            WriteLiteral(@"</span>
                                </div>
                                <div class=""col-sm-2 no-margin has-float-label"">
                                    <label class=""label-value-readonly"" id=""lblMarginTop"" data-id=""MarginTop""></label>
                                    <span>");
            Write(translate.GetValue("حاشیه بالا"));
            WriteLiteral(@"</span>
                                </div>
                                <div class=""col-sm-2 no-margin has-float-label"">
                                    <label class=""label-value-readonly"" id=""lblMarginBottom"" data-id=""MarginBottom""></label>
                                    <span>");
            Write(translate.GetValue("حاشیه پایین"));
            WriteLiteral(@"</span>
                                </div>
                                <div class=""col-sm-2 no-margin has-float-label"">
                                    <label class=""label-value-readonly"" id=""lblMarginRight"" data-id=""MarginRight""></label>
                                    <span>");
            Write(translate.GetValue("حاشیه راست"));
            WriteLiteral(@"</span>
                                </div>
                                <div class=""col-sm-3 no-margin has-float-label"">
                                    <label class=""label-value-readonly"" id=""lblMarginLeft"" data-id=""MarginLeft""></label>
                                    <span>");
            Write(translate.GetValue("حاشیه چپ"));
            WriteLiteral(@"</span>
                                </div>
                            </div>
                        </div>
                        <div class=""col-sm-4 col-xs-offset-1 offset-sm-1 no-padding"">
                            <div class=""title"">");
            Write(translate.GetValue("مشخصات لیبل"));
            // The label details show width, then height, then barcode standard. The modal asks for
            // height before width, so the order on screen differs between the two.
            WriteLiteral(@"</div>
                            <div class=""row no-margin"">
                                <div class=""col-sm-3 no-margin has-float-label"">
                                    <label class=""label-value-readonly"" data-id=""LabelWidth""></label>
                                    <span>");
            Write(translate.GetValue("عرض لیبل"));
            WriteLiteral(@"</span>
                                </div>
                                <div class=""col-sm-3 no-margin has-float-label"">
                                    <label class=""label-value-readonly"" data-id=""LabelHeight""></label>
                                    <span>");
            Write(translate.GetValue("ارتفاع لیبل"));
            WriteLiteral(@"</span>
                                </div>
                                <div class=""col-sm-4 no-margin has-float-label"">
                                    <label class=""label-value-readonly"" data-id=""StandardName""></label>
                                    <span>");
            Write(translate.GetValue("استاندارد بارکد"));
            WriteLiteral(@"</span>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
                <div class=""title"">");
            Write(translate.GetValue("اطلاعات نمایش داده شده بر روی برچسب"));
            // Starts the options for what each label shows. Every checkbox's data-id is Print
            // followed by a data-child name used in the hidden templates, for example PrintBarcode
            // for Barcode and PrintPrice for Price. Keeping that prefix rule intact when adding a
            // field keeps checkbox and template block paired.
            WriteLiteral(@"</div>
                <div class=""row no-margin"" style=""padding-top:10px"">
                    <div class=""col-sm-6 no-padding-right "">
                        <div class=""row no-margin"">
                            <div class=""col-sm-4 no-padding"">
                                <input id=""chBarcode"" type=""checkbox"" class=""checkbox-control"" checked=""checked"" data-id=""PrintBarcode"" />
                                <label>");
            Write(translate.GetValue("نمایش بارکد"));
            // cboBarcodeType is a plain select with no asp-for binding. Its options still go
            // through OptionTagHelper because the option tags are matched by the framework helper,
            // not because the select is bound to a model.
            WriteLiteral("</label>\r\n                            </div>\r\n                            <div class=\"col-sm-8 no-padding has-float-label\">\r\n                                <select class=\"text-control\" id=\"cboBarcodeType\">\r\n                                    ");
            // The first option has empty content and takes its value from __tagHelperAttribute_1.
            // No other option on the page uses that attribute field.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074837479", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            // Value is read from the shared attribute field by cast and handed to the helper
            // before RunAsync, and the attribute is registered so it also lands on the rendered
            // element.
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074838658", async() => {
                // These option captions are fixed Persian strings written with WriteLiteral, not
                // through translate.GetValue, so they read the same in every language.
                WriteLiteral("رمزينگ QRCode 2D");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            // __tagHelperAttribute_2 also supplies the first option of cboPaperType and of
            // cboType, so changing this field's value changes the matching option in all three
            // selects.
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074840077", async() => {
                WriteLiteral("بارکد خطی 1D");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            // __tagHelperAttribute_3 is the most widely shared option value: it is used in
            // cboBarcodeType, cboPaperType, cboType and cboStandardCode.
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074841501", async() => {
                WriteLiteral("بدون بارکد");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            // __tagHelperAttribute_4, the value for the last barcode choice, is reused inside the
            // paper-size list of the modal.
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_4.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                </select>\r\n                                <span>");
            Write(translate.GetValue("چاپ بارکد بر اساس"));
            WriteLiteral(@"</span>
                            </div>
                        </div>
                    </div>
                    <div class=""col-sm-6 no-padding-left"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-6 no-padding-right has-float-label"">
                                ");
            // The currency comboBox is required and online like the template combo, and takes its
            // id from __tagHelperAttribute_5.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("comboBox", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074843579", async() => {
            }
            );
            __Utils_ComboBox = CreateTagHelper<global::Utils.ComboBox>();
            __tagHelperExecutionContext.Add(__Utils_ComboBox);
            __Utils_ComboBox.Id = (string)__tagHelperAttribute_5.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_5);
            __Utils_ComboBox.Required = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("required", __Utils_ComboBox.Required, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.Online = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("online", __Utils_ComboBox.Online, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("نوع ارز"));
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_ComboBox.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_ComboBox.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // txtCurrencyRate starts at 1 and carries data-required. Unlike the modal's numeric
            // fields it has no data-mask attribute.
            WriteLiteral("\r\n                            </div>\r\n                            <div class=\"col-sm-6 no-padding-left has-float-label\">\r\n                                <input type=\"text\" class=\"text-control\" data-required=\"true\" value=\"1\" id=\"txtCurrencyRate\"  />\r\n                                <span>");
            Write(translate.GetValue("نرخ ارز"));
            WriteLiteral(@"</span>
                            </div>
                        </div>
                    </div>
                </div>
                <div class=""row no-margin"" style=""padding-top:10px"">
                    <div class=""col-sm-6 no-padding-right"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-4 no-padding has-float-label"">
                                <input id=""chPrice"" type=""checkbox"" class=""checkbox-control"" checked=""checked"" data-id=""PrintPrice"" />
                                <label>");
            // All the print checkboxes are written with checked="checked", so every field is shown
            // on the labels until the user clears its box.
            Write(translate.GetValue("نمایش قیمت اصلی"));
            WriteLiteral("</label>\r\n                            </div>\r\n                            <div class=\"col-sm-4 no-padding has-float-label\">\r\n                                <input id=\"chDiscount\" type=\"checkbox\" class=\"checkbox-control\" checked=\"checked\" data-id=\"PrintDiscountAmount\" />\r\n                                <label>");
            Write(translate.GetValue("نمایش میزان تخفیف"));
            // The price-after-discount checkbox passes its own element to chkPrintDiscountChange
            // when it changes. The technical-code checkbox further down calls the same handler.
            WriteLiteral("</label>\r\n                            </div>\r\n                            <div class=\"col-sm-4 no-padding has-float-label\">\r\n                                <input id=\"chPriceAfterDiscount\" type=\"checkbox\" class=\"checkbox-control\" checked=\"checked\" data-id=\"PrintPriceAfterDiscount\" onchange=\"chkPrintDiscountChange(this)\" />\r\n                                <label>");
            Write(translate.GetValue("نمایش قیمت پس از تخفیف"));
            WriteLiteral(@"</label>
                            </div>
                        </div>
                    </div>
                    <div class=""col-sm-6 no-padding-left"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-6 no-padding-right"">
                                ");
            // The price-list combo and the discount-list combo are the only comboBoxes here given
            // a FieldName. Their values come from __tagHelperAttribute_7 and
            // __tagHelperAttribute_9.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("comboBox", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074848995", async() => {
            }
            );
            __Utils_ComboBox = CreateTagHelper<global::Utils.ComboBox>();
            __tagHelperExecutionContext.Add(__Utils_ComboBox);
            __Utils_ComboBox.Id = (string)__tagHelperAttribute_6.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_6);
            __Utils_ComboBox.Required = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("required", __Utils_ComboBox.Required, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.Online = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("online", __Utils_ComboBox.Online, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("لیست قیمت"));
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_ComboBox.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_ComboBox.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.FieldName = (string)__tagHelperAttribute_7.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_7);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            </div>\r\n                            <div class=\"col-sm-6 no-padding-left\">\r\n                                ");
            // The discount-list combo repeats the required, online and caption pattern with its
            // own id from __tagHelperAttribute_8.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("comboBox", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074851730", async() => {
            }
            );
            __Utils_ComboBox = CreateTagHelper<global::Utils.ComboBox>();
            __tagHelperExecutionContext.Add(__Utils_ComboBox);
            __Utils_ComboBox.Id = (string)__tagHelperAttribute_8.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_8);
            __Utils_ComboBox.Required = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("required", __Utils_ComboBox.Required, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.Online = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("online", __Utils_ComboBox.Online, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("لیست تخفیف"));
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_ComboBox.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_ComboBox.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_ComboBox.FieldName = (string)__tagHelperAttribute_9.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_9);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The third options row holds the company name, product id and product name
            // checkboxes, which map to the CompanyName, Id and Name blocks in both templates.
            WriteLiteral(@"
                            </div>
                        </div>
                    </div>
                </div>
                <div class=""row no-margin"" style=""padding-top:10px"">
                    <div class=""col-sm-6 no-padding-right"">
                        <div class=""row no-margin"">
                            <div class=""col-sm-4 no-padding"">
                                <input id=""chCompany"" type=""checkbox"" class=""checkbox-control"" checked=""checked"" data-id=""PrintCompanyName"" />
                                <label>");
            Write(translate.GetValue("نمایش نام شرکت"));
            WriteLiteral(@"</label>
                            </div>
                            <div class=""col-sm-4 no-padding"">
                                <input id=""chProductCode"" type=""checkbox"" class=""checkbox-control"" checked=""checked"" data-id=""PrintId"" />
                                <label>");
            Write(translate.GetValue("نمایش شناسه کالا"));
            WriteLiteral(@"</label>
                            </div>
                            <div class=""col-sm-4 no-padding"">
                                <input id=""chProductName"" type=""checkbox"" class=""checkbox-control"" checked=""checked"" data-id=""PrintName"" />
                                <label>");
            Write(translate.GetValue("نمایش نام کالا"));
            // The unit and technical-code checkboxes sit directly in the right-hand column,
            // without the inner row wrapper used by the other groups.
            WriteLiteral(@"</label>
                            </div>

                        </div>
                    </div>
                    <div class=""col-sm-6 no-padding-left"">
                        <div class=""col-sm-4 no-padding"">
                            <input id=""chProductUnit"" type=""checkbox"" class=""checkbox-control"" checked=""checked"" data-id=""PrintUnitName"" />
                            <label>");
            Write(translate.GetValue("واحد کالا"));
            WriteLiteral(@"</label>
                        </div>
                        <div class=""col-sm-4 no-padding has-float-label"">
                            <input id=""chTechnicalCode"" type=""checkbox"" class=""checkbox-control"" checked=""checked"" data-id=""PrintTechnicalCode"" onchange=""chkPrintDiscountChange(this)"" />
                            <label>");
            Write(translate.GetValue("نمایش کد فنی"));
            WriteLiteral("</label>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                \r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n");
            // Step two starts hidden. Its Back button targets step1 and its Continue button
            // targets step3 through the same .go-step data-id lookup, and its progress strip marks
            // two levels active.
            WriteLiteral("    <div id=\"step2\" class=\"steps\" style=\"display: none;float: right; position: relative; width:100%;\">\r\n        <div class=\"navbar-fixed-top header px-3\" style=\"padding-top:8px;z-index:unset !important\">\r\n            <div class=\"box-level\">\r\n                <div class=\"level float-right active-level\"></div>\r\n                <div class=\"level-line float-right active-level-line\"></div>\r\n                <div class=\"level float-right active-level\"></div>\r\n                <div class=\"level-line float-right\"></div>\r\n                <div class=\"level float-right\"></div>\r\n            </div>\r\n            <div class=\"float-left\" style=\"width:28%\">\r\n                <input type=\"button\" class=\"button-default go-step\" data-id=\"step1\"");
            BeginWriteAttribute("value", " value=\"", 15851, "\"", 15888, 1);
            WriteAttributeValue("", 15859, translate.GetValue("بازگشت"), 15859, 29, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <input type=\"button\" class=\"button-accept go-step\" data-id=\"step3\"");
            BeginWriteAttribute("value", " value=\"", 15976, "\"", 16012, 1);
            WriteAttributeValue("", 15984, translate.GetValue("ادامه"), 15984, 28, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <input type=\"button\" class=\"button-default\"");
            BeginWriteAttribute("value", " value=\"", 16077, "\"", 16114, 1);
            WriteAttributeValue("", 16085, translate.GetValue("انصراف"), 16085, 29, false);
            EndWriteAttribute();
            WriteLiteral(" onclick=\"closeCurrentTab();\" />\r\n            </div>\r\n            <div class=\"float-right\">\r\n                <span>");
            Write(translate.GetValue("تعیین کالاها"));
            WriteLiteral(@"</span>
            </div>
            <div style=""clear: both""></div>
        </div>
        <div class=""container-fluid"" style=""padding-top:16px"">
            <div class=""row no-margin"">
                <div class=""col-sm-5 no-padding"">
                    <div style=""height: calc(100vh - 93px);position:relative"">
                        ");
            // The unselected-products grid writes its caption both as child content and as the
            // Caption property. The child content appears only when GridView leaves the output
            // content unmodified.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074860737", async() => {
                WriteLiteral(" ");
                Write(translate.GetValue("لیست انتخاب نشده ها"));
                WriteLiteral(" ");
            }
            );
            // A new GridView is created and assigned to the shared __Utils_GridView field, which
            // is reused for the other two grids in the same way.
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
            __Utils_GridView.Id = (string)__tagHelperAttribute_12.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_12);
            // KeyField and SortByFields come from __tagHelperAttribute_13 and
            // __tagHelperAttribute_14, the same fields the selected-products grid uses. Both grids
            // therefore key and sort on identical values, and editing either field changes both
            // grids.
            __Utils_GridView.KeyField = (string)__tagHelperAttribute_13.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_13);
            __Utils_GridView.SortByFields = (string)__tagHelperAttribute_14.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_14);
            // Export, offline paging, sortable offline paging and multi-select are switched on
            // here and in the same way for the selected grid. The step-three grid sets none of
            // these flags.
            __Utils_GridView.ExportExcel = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.OfflinePaging = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("offline-paging", __Utils_GridView.OfflinePaging, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.OfflinePagingSortable = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("offline-paging-sortable", __Utils_GridView.OfflinePagingSortable, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.MultiSelect = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("multi-select", __Utils_GridView.MultiSelect, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("لیست انتخاب نشده ها"));
            WriteLiteral(" ");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridView.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // __tagHelperAttribute_15 is added as a plain HTML attribute not bound to a GridView
            // property. The selected-products grid receives the same object.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_15);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    </div>\r\n                </div>\r\n                <div class=\"col-sm-1 center-vertical\" style=\"height: calc(100vh - 93px);\">\r\n                    ");
            // The middle column holds four images between the two grids. UrlResolutionTagHelper
            // rewrites app-relative ~/ paths in their attributes to paths under the application's
            // base.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074870343", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_16);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_17);
            // __tagHelperAttribute_18 is attached to all four images, so a change to that field
            // affects every one of them.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_18);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074871587", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_19);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_20);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_18);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074872831", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_21);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_22);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_18);
            // The third image is the only one given a fourth attribute, __tagHelperAttribute_23.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_23);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074874159", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_24);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_25);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_18);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </div>\r\n                <div class=\"col-sm-6 no-padding\">\r\n                    <div style=\"height: calc(100vh - 93px);position:relative\">\r\n                        ");
            // The selected-products grid differs from the unselected one only in its id,
            // __tagHelperAttribute_26, and its caption text.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074875572", async() => {
                WriteLiteral(" ");
                Write(translate.GetValue("لیست انتخاب شده ها"));
                WriteLiteral(" ");
            }
            );
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
            __Utils_GridView.Id = (string)__tagHelperAttribute_26.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_26);
            __Utils_GridView.KeyField = (string)__tagHelperAttribute_13.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_13);
            __Utils_GridView.SortByFields = (string)__tagHelperAttribute_14.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_14);
            __Utils_GridView.ExportExcel = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("export-excel", __Utils_GridView.ExportExcel, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.OfflinePaging = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("offline-paging", __Utils_GridView.OfflinePaging, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.OfflinePagingSortable = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("offline-paging-sortable", __Utils_GridView.OfflinePagingSortable, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.MultiSelect = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("multi-select", __Utils_GridView.MultiSelect, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("لیست انتخاب شده ها"));
            WriteLiteral(" ");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridView.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_15);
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
        </div>

    </div>

");
            // Step three marks all three progress levels active. Its Print button calls
            // onPrintClick and does not have the go-step class, so clicking it never switches
            // panels; only Back returns to step2.
            WriteLiteral("    <div id=\"step3\" class=\"steps\" style=\"display: none;\">\r\n        <div class=\"navbar-fixed-top header px-3\" style=\"padding-top:8px;z-index:unset !important\">\r\n            <div class=\"box-level\">\r\n                <div class=\"level float-right active-level\"></div>\r\n                <div class=\"level-line float-right active-level-line\"></div>\r\n                <div class=\"level float-right active-level\"></div>\r\n                <div class=\"level-line float-right active-level-line\"></div>\r\n                <div class=\"level float-right active-level\"></div>\r\n            </div>\r\n            <div class=\"float-left\" style=\"width:28%\">\r\n                <input type=\"button\" class=\"button-default go-step\" data-id=\"step2\"");
            BeginWriteAttribute("value", " value=\"", 19511, "\"", 19548, 1);
            WriteAttributeValue("", 19519, translate.GetValue("بازگشت"), 19519, 29, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <input type=\"button\" class=\"button-accept\"");
            BeginWriteAttribute("value", " value=\"", 19612, "\"", 19646, 1);
            WriteAttributeValue("", 19620, translate.GetValue("چاپ"), 19620, 26, false);
            EndWriteAttribute();
            WriteLiteral(" onclick=\"onPrintClick();\" />\r\n                <input type=\"button\" class=\"button-default\"");
            BeginWriteAttribute("value", " value=\"", 19737, "\"", 19774, 1);
            WriteAttributeValue("", 19745, translate.GetValue("انصراف"), 19745, 29, false);
            EndWriteAttribute();
            WriteLiteral(" onclick=\"closeCurrentTab();\" />\r\n            </div>\r\n            <div class=\"float-right\">\r\n                <span>");
            Write(translate.GetValue("تعیین تعداد چاپ و انتخاب بارکد"));
            WriteLiteral(@"</span>
            </div>
        </div>

        <div class=""container-fluid"" style=""padding-top:16px"">
            <div style=""height: calc(100vh - 93px); position: relative; width: 100%;position:relative"">
                ");
            // The step-three product grid gets tab index 1 and CanModify set to false.
            // Multi-select and paging are not set, so they keep GridView's own defaults.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("gridView", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074887969", async() => {
                WriteLiteral(" ");
                Write(translate.GetValue("لیست کالاها"));
                WriteLiteral(" ");
            }
            );
            __Utils_GridView = CreateTagHelper<global::Utils.GridView>();
            __tagHelperExecutionContext.Add(__Utils_GridView);
            __Utils_GridView.Id = (string)__tagHelperAttribute_35.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_35);
            __Utils_GridView.TabIndex = 1;
            __tagHelperExecutionContext.AddTagHelperAttribute("tab-index", __Utils_GridView.TabIndex, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridView.CanModify = false;
            __tagHelperExecutionContext.AddTagHelperAttribute("can-modify", __Utils_GridView.CanModify, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral(translate.GetValue("لیست کالاها"));
            WriteLiteral(" ");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridView.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridView.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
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
</div>

");
            // settingBarcodeModal is a Bootstrap-style modal. The data-dismiss="modal" attributes
            // on the close button and the cancel button close it without any page script.
            WriteLiteral("<div class=\"modal fade\" id=\"settingBarcodeModal\" tabindex=\"-1\" role=\"dialog\">\r\n    <div class=\"modal-dialog \" role=\"document\" style=\"width:600px;margin:10px auto;\">\r\n        <div class=\"modal-content\">\r\n            <div class=\"modal-header\">\r\n                <label class=\"modal-title\" id=\"modalLabel\" style=\"font-weight: 700;\">");
            Write(translate.GetValue("تنظیمات چاپ بارکد"));
            WriteLiteral("</label>\r\n                <button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\">\r\n                    ");
            // The close button's image runs through UrlResolutionTagHelper with
            // __tagHelperAttribute_36 and __tagHelperAttribute_37 attached.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("img", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748130795", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_36);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_37);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The modal body has a fixed 600px height with vertical scrolling. The footer is
            // positioned absolutely at the bottom, so the form scrolls beneath it.
            WriteLiteral(@"
                </button>
            </div>
            <div class=""modal-body"" style=""height:600px;background:#f0f8f9;padding:12px 30px;overflow-y:auto"">
                <div class=""form-card"" style=""height:auto;margin:0 0 50px !important;padding:22px 40px!important;"">
                    <div class=""has-float-label"">
                        <input type=""text"" class=""text-control"" data-required=""true"" data-id=""Name"" />
                        <span>");
            Write(translate.GetValue("عنوان قالب"));
            WriteLiteral("</span>\r\n                    </div>\r\n                    <div class=\"title\" style=\"margin-top:7px;\">");
            Write(translate.GetValue("مشخصات کاغذ"));
            WriteLiteral(@"</div>
                    <div class=""row no-margin"">
                        <div class=""col-sm-5 no-padding has-float-label"">
                            <select class=""text-control"" data-required=""true"" data-id=""PaperTypeCode"" id=""cboPaperType"">
                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748133348", async() => {
            }
            );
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
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748134762", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748136175", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_38.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_38);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748137591", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_4.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748139004", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_39.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_39);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748140416", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_40.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_40);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748141837", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_41.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_41);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            </select>\r\n                            <span>");
            Write(translate.GetValue("ابعاد کاغذ"));
            // PaperWidth starts at 210, uses the number mask, and is labelled in millimetres like
            // every other size input in the modal.
            WriteLiteral(@"</span>
                        </div>
                        <div class=""col-sm-2""></div>
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""PaperWidth"" data-mask=""number"" value=""210"" />
                                <span>");
            Write(translate.GetValue("عرض کاغذ"));
            // The four margin inputs are required and have no default value, so they stay empty
            // until the user fills them or client-side code sets them.
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                    </div>
                    <div class=""row no-margin"">
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""MarginTop"" data-mask=""number"" />
                                <span>");
            Write(translate.GetValue("حاشیه بالا"));
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                        <div class=""col-sm-2""></div>
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""MarginBottom"" data-mask=""number"" />
                                <span>");
            Write(translate.GetValue("حاشیه پایین"));
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                    </div>
                    <div class=""row no-margin"">
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""MarginRight"" data-mask=""number"" />
                                <span>");
            Write(translate.GetValue("حاشیه راست"));
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                        <div class=""col-sm-2""></div>
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""MarginLeft"" data-mask=""number"" />
                                <span>");
            Write(translate.GetValue("حاشیه چپ"));
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                    </div>
                    <div class=""title"" style=""margin-top:7px;"">");
            Write(translate.GetValue("مشخصات لیبل"));
            WriteLiteral(@"</div>
                    <div class=""row no-margin"">
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""LabelHeight"" data-mask=""number"" />
                                <span>");
            Write(translate.GetValue("ارتفاع لیبل"));
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                        <div class=""col-sm-2""></div>
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""LabelWidth"" data-mask=""number"" />
                                <span>");
            Write(translate.GetValue("عرض لیبل"));
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                    </div>
                    <div class=""row no-margin"">
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""LabelMarginRight"" data-mask=""number"" />
                                <span>");
            Write(translate.GetValue("فاصله کناری لیبل ها"));
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                        <div class=""col-sm-2""></div>
                        <div class=""col-sm-5 no-padding"">
                            <div class=""float-right has-float-label no-padding width-calc"">
                                <input type=""text"" class=""text-control"" data-required=""true"" data-id=""LabelMarginTop"" data-mask=""number"" />
                                <span>");
            Write(translate.GetValue("فاصله بالایی لیبل ها"));
            // LabelMarginRight and LabelMarginTop set the gaps between neighbouring labels, and
            // the info panel's hidden inputs keep the same data-id names.
            WriteLiteral(@"</span>
                            </div>
                            <div class=""float-right"" style=""margin: 8px 8px 0;"">mm</div>
                        </div>
                    </div>
                    <div class=""has-float-label"">
                        <select class=""text-control"" data-required=""true"" data-id=""Type"" id=""cboType"">
                            ");
            // cboType offers two options whose values come from __tagHelperAttribute_2 and
            // __tagHelperAttribute_3, the same fields used for options of cboBarcodeType.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748151789", async() => {
            }
            );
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
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748153196", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                        </select>\r\n                        <span>");
            Write(translate.GetValue("نوع"));
            WriteLiteral("</span>\r\n                    </div>\r\n                    <div class=\"has-float-label\">\r\n                        <select class=\"text-control\" data-required=\"true\" data-id=\"StandardCode\" id=\"cboStandardCode\">\r\n                            ");
            // cboStandardCode reuses __tagHelperAttribute_3 and __tagHelperAttribute_38, both of
            // which also supply options in cboPaperType.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748155162", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("option", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748156577", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.OptionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_OptionTagHelper.Value = (string)__tagHelperAttribute_38.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_38);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                        </select>\r\n                        <span>");
            Write(translate.GetValue("استاندارد بارکد"));
            // The save button calls onSaveTemplateClick. Unlike the cancel button, it does not
            // close the modal by itself.
            WriteLiteral("</span>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"modal-footer header\" style=\"bottom: 0; right: 0; left: 0; border-radius: 0; position: absolute;\">\r\n                <button type=\"button\" class=\"button-accept\" onclick=\"onSaveTemplateClick();\">");
            Write(translate.GetValue("ثبت"));
            WriteLiteral("</button>\r\n                <button type=\"button\" class=\"button-default\" data-dismiss=\"modal\">");
            Write(translate.GetValue("انصراف"));
            // barcode-container is written empty; this page places nothing inside it at render
            // time.
            WriteLiteral("</button>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"barcode-container\">\r\n</div>\r\n\r\n");
            // Two hidden layout templates follow. barcode-template puts the barcode image under
            // the company name, while label-template is bordered, shows prices with captions and
            // puts the image last. Each printable field sits in a data-child wrapper with an inner
            // data-id element of the same name.
            WriteLiteral(@"<div class=""barcode-template float-left "" hidden=""hidden"" style=""text-align:center;background-color:#fff"">
    <div style=""font-size:8px;"" data-child=""CompanyName"">
        <span data-id=""CompanyName""></span>
    </div>
    <div data-child=""Barcode"">
        <img");
            // With zero attribute values, Razor writes the prefix and suffix straight away, so the
            // image gets an empty src.
            BeginWriteAttribute("src", " src=\"", 32914, "\"", 32920, 0);
            EndWriteAttribute();
            WriteLiteral(@" style=""width:100%;height:100%"" data-id=""Barcode"" />
    </div>
    <div class=""barcode-text"">
        <div style=""font-size:9px;font-weight:bold"" data-child=""Id"">
            <span data-id=""Id""></span>
        </div>
        <div style=""font-size:9px"" data-child=""Name"">
            <span data-id=""Name""></span>
        </div>
        <div style=""font-size:9px"" data-child=""UnitName"">
            <span data-id=""UnitName""></span>
        </div>
        <div style=""font-size:13px"" data-child=""Price"">
            <span data-id=""Price""></span>
        </div>
        <div style=""font-size:9px"" data-child=""PriceAfterDiscount"">
            <span data-id=""PriceAfterDiscount""></span>
        </div>
        <div style=""font-size:9px"" data-child=""DiscountAmount"">
            <span data-id=""DiscountAmount""></span>
        </div>
        <div style=""font-size:9px;font-weight:bold"" data-child=""TechnicalCode"">
            <span data-id=""TechnicalCode""></span>
        </div>
    </div>
</div>
<div class=""label-template float-left "" hidden=""hidden"" style=""text-align:center;background-color:#fff;border:1px solid #000"">
    <div style=""font-size:8px;"" data-child=""CompanyName"">
        <span data-id=""CompanyName""></span>
    </div>
    <div class=""barcode-text"">
        <div style=""font-size:9px;font-weight:bold"" data-child=""Id"">
            <span data-id=""Id""></span>
        </div>
        <div style=""font-size:16px;margin-bottom:5px"" data-child=""Name"">
            <span data-id=""Name""></span>
        </div>
        <div style=""font-size:9px"" data-child=""UnitName"">
            <span data-id=""UnitName""></span>
        </div>
        <div class=""row no-margin"" data-child=""Price"" style=""font-size:13px"">
            <div class=""col-xs-6""><span>");
            // The price, discount and after-discount rows of label-template carry translated
            // captions beside their values, while barcode-template shows only the values.
            Write(translate.GetValue("قیمت"));
            WriteLiteral("</span></div>\r\n            <div class=\"col-xs-6\"><span data-id=\"Price\"></span></div>\r\n        </div>\r\n        <div class=\"row no-margin\" data-child=\"DiscountAmount\" style=\"font-size:13px;color:green\">\r\n            <div class=\"col-xs-6\"><span>");
            Write(translate.GetValue("تخفیف"));
            WriteLiteral("</span></div>\r\n            <div class=\"col-xs-6\"><span data-id=\"DiscountAmount\"></span></div>\r\n        </div>\r\n        <div class=\"row no-margin\" data-child=\"PriceAfterDiscount\" style=\"font-size:16px;color:red\">\r\n            <div class=\"col-xs-6\"><span>");
            Write(translate.GetValue("مبلغ پس از تخفیف"));
            WriteLiteral("</span></div>\r\n            <div class=\"col-xs-6\"><span data-id=\"PriceAfterDiscount\"></span></div>\r\n        </div>\r\n        <div style=\"font-size:9px;font-weight:bold\" data-child=\"TechnicalCode\">\r\n            <span data-id=\"TechnicalCode\"></span>\r\n        </div>\r\n    </div>\r\n    <div data-child=\"Barcode\">\r\n        <img");
            // The label template's barcode image also starts with an empty src and fills its box
            // at 100% width and height.
            BeginWriteAttribute("src", " src=\"", 35619, "\"", 35625, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"width:100%;height:100%\" data-id=\"Barcode\" />\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n\r\n\r\n");
            // The dpi element is exactly one inch square and sits off-screen at -100%, so
            // measuring it gives pixels per inch. If it measures 96 pixels, one millimetre is 96 /
            // 25.4 ≈ 3.78 pixels, and a 210 mm paper width comes to about 794 pixels.
            WriteLiteral(@"<div id=""dpi"" style=""height:1in;left:-100%;position:absolute;top:-100%;width:1in""></div>
");
            // Registers the scripts section. Like the styles section, its body runs only when the
            // layout renders it.
            DefineSection("scripts",
            async() => {
                // The inline handler needs jQuery's $ to be defined when this block runs, and it
                // binds only to .go-step elements already in the document. For example, clicking a
                // button with data-id step3 hides all three .steps panels and then shows #step3.
                WriteLiteral("\r\n    <script>\r\n\r\n\r\n        $('.go-step').click(function () {\r\n            var index = $(this).attr('data-id');\r\n            $('.steps').hide();\r\n            $('#' + index).show();\r\n        });\r\n    </script>\r\n    <script");
                BeginWriteAttribute("src", " src=\"", 38032, "\"", 38133, 1);
                // The four library scripts load after the inline handler. Each URL is resolved by
                // Url.Content and versioned with _Version the same way as the stylesheets.
                WriteAttributeValue("", 38038, Url.Content("~/libs/cssclip/prettify.js?v=" +_Version), 38038, 95, false);
                EndWriteAttribute();
                WriteLiteral("></script>\r\n    <script");
                BeginWriteAttribute("src", " src=\"", 38141, "\"", 38240, 1);
                WriteAttributeValue("", 38147, Url.Content("~/libs/cssclip/clipboard.js?v=" +_Version), 38147, 93, false);
                EndWriteAttribute();
                WriteLiteral("></script>\r\n    <script");
                BeginWriteAttribute("src", " src=\"", 38248, "\"", 38322, 1);
                WriteAttributeValue("", 38254, Url.Content("~/js/pdfobject.js?v=" +_Version), 38254, 68, false);
                EndWriteAttribute();
                WriteLiteral("></script>\r\n    <script");
                BeginWriteAttribute("src", " src=\"", 38330, "\"", 38414, 1);
                // jsbarcode.all.min.js is loaded last, after the pdfobject and clipboard scripts.
                WriteAttributeValue("", 38336, Url.Content("~/js/jsbarcode.all.min.js?v=" +_Version), 38336, 78, false);
                EndWriteAttribute();
                WriteLiteral("></script>\r\n");
            }
            );
        }
    }
}
#pragma warning restore 1591
