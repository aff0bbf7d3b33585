/*
 * Renders a store accounting list as one table: a header row of localized captions, an actions
 * cell loaded from a partial view chosen through ViewData, a run of grid column headers, then a
 * body row that may hold a button for creating an accounting document, followed by a script that
 * defines insertStoreAccDocument. ExecuteAsync drives the whole output in order.
 * WriteGridViewColumnAsync and WriteCreateStoreDocumentButtonAsync write into the same output and
 * share the page's tag helper context fields, each opening and closing its own scope. The button's
 * onclick calls the script function written at the end, and both depend on reportType.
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
    using global::Microsoft.Extensions.Localization;
    using global::System.Text.Encodings.Web;
    using global::Microsoft.AspNetCore.Html;
using Utils;
    using global::Microsoft.AspNetCore.Mvc.ModelBinding;
    using global::Microsoft.AspNetCore.Mvc.RazorPages;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a", @"/Views/Store/AccountingStoreList.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Store/AccountingStoreList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed partial class Views_Store_AccountingStoreList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(39, 7, true);
            WriteLiteral("\r\n<table");
            EndContext();
            // The dir attribute comes from direction: true gives "rtl" and false gives "ltr".
            BeginWriteAttribute("dir", " dir=\"", 46, "\"", 69, 1);
WriteAttributeValue("", 52, (direction)?"rtl":"ltr", 52, 17, false);
            EndWriteAttribute();
            BeginContext(70, 2154, true);
            WriteLiteral(@" class=""grid-header"" style=""width: 100%; height: 100%; background-color: #d1e0e0"">
    <thead style=""border-bottom: 3px solid #205281; font-weight: bold; font-size: 12px; height: 35px; color: #0008aa; background-color:white"">
        <tr>
            <th style=""width: 30px; min-width: 30px;"" align=""center"">#</th>
            <th style=""width: 50px;"" align=""center"">");
            EndContext();
            BeginContext(2225, 49, false);
                                                Write(translate.GetValue("شماره تراکنش انبار"));
            EndContext();
            BeginContext(2274, 42, true);
            WriteLiteral("</th>\r\n            <th style=\"width: 70px;\">");
            EndContext();
            BeginContext(2317, 45, false);
                                Write(translate.GetValue("شماره سند حسابداری"));
            EndContext();
            BeginContext(2363, 41, true);
            WriteLiteral("</th>\r\n            <th style=\"width: 30px;\">\r\n");
            EndContext();
            BeginContext(2487, 2502, false);
                 // The actions cell loads a partial from the folder named by
                 // ViewData["storeView"]. When ViewData["actions"] is set, every "|" in it becomes
                 // "_", so "Edit|Delete" gives Actions_Edit_Delete.cshtml; otherwise plain
                 // Actions.cshtml is used. ViewData["storeView"] is read with ToString() on both
                 // branches, so it must be set or a NullReferenceException ends the render.
                 if (ViewData["actions"] != null)
                {
                        await Html.RenderPartialSpAsync($"~/Views/Shared/{ViewData["storeView"].ToString()}/Actions_{ViewData["actions"].ToString().Replace("|","_")}.cshtml");
                }
                else
                {
                        await Html.RenderPartialSpAsync($"~/Views/Shared/{ViewData["storeView"].ToString()}/Actions.cshtml");
                }
            WriteLiteral("\r\n            </th>\r\n            ");
            WriteLiteral("\r\n                                ");
            // The first five data columns go through the GridViewColumn tag helper. Each call
            // passes its name attribute field, a distinct unique id for its tag helper scope, a
            // translated caption and a width, and the headers appear in the order written here.
            await WriteGridViewColumnAsync(__tagHelperAttribute_2, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a52700", translate.GetValue("شناسه کالا"), 80);
            WriteLiteral("\r\n                                ");
            await WriteGridViewColumnAsync(__tagHelperAttribute_3, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a54999", translate.GetValue("نام کالا"), 150);
            WriteLiteral("\r\n                                ");
            await WriteGridViewColumnAsync(__tagHelperAttribute_4, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a57297", translate.GetValue("واحد اصلی"), 100);
            WriteLiteral("\r\n                                ");
            await WriteGridViewColumnAsync(__tagHelperAttribute_5, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a59595", translate.GetValue("تاریخ سند"), 90);
            WriteLiteral("\r\n                                ");
            await WriteGridViewColumnAsync(__tagHelperAttribute_6, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a61893", translate.GetValue("نوع سند"), 100);
            WriteLiteral("\r\n                            ");
            WriteLiteral("\r\n                ");
            // From here on, the columns come from the GridViewColumn view component instead, given
            // an anonymous object of name, translated caption and width. Its rendered result is
            // written in place, so these headers follow the five tag helper columns.
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "Remark", caption = translate.GetValue("شرح"), width = 200 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "Qnty", caption = translate.GetValue("تعداد"), width = 100 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "Amount", caption = translate.GetValue("مبلغ"), width = 100 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "StoreCode", caption = translate.GetValue("کد انبار"), width = 50 }));
            WriteLiteral("\r\n                ");
           Write(await Component.InvokeAsync("GridViewColumn", new { name = "StoreName", caption = translate.GetValue("نام انبار"), width = 70 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "RefStoreCode", caption = translate.GetValue("کد انبار مرجع"), width = 90 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "RefStoreName", caption = translate.GetValue("نام انبار مرجع"), width = 70 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "AccDocNo", caption = translate.GetValue("شماره حسابداری"), width = 70 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "AccReferenceNo", caption = translate.GetValue("شماره مرجع "), width = 70 }));
            WriteLiteral("\r\n            ");
             Write(await Component.InvokeAsync("GridViewColumn", new { name = "AccDocDate", caption = translate.GetValue("تاریخ حسابداری"), width = 90 }));
            WriteLiteral("\r\n\r\n\r\n                ");
           Write(await Component.InvokeAsync("GridViewColumn", new { name = "UnTaxedBaseAmount", caption = translate.GetValue("مبلغ مشمول نشده"), width = 90 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseTax", caption = translate.GetValue("مالیات ارزشافزوده"), width = 80 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseCommerceTax", caption = translate.GetValue("مالیات بازرگانی"), width = 80 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseMunicipalTax", caption = translate.GetValue("مالیات شهرداری"), width = 80 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseCheckTax", caption = translate.GetValue("مالیات چک"), width = 80 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseState", caption = translate.GetValue("عوارض نسبتی"), width = 80 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseDumpTruckAmount", caption = translate.GetValue("عوارض نسبتی کامیون"), width = 80 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BasePursantage", caption = translate.GetValue("پورسانت"), width = 80 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseOtherTaxIncluded", caption = translate.GetValue("سایر مالیاتهای مشمول"), width = 90 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseOtherTaxExcluded", caption = translate.GetValue("سایر مالیاتهای غیر مشمول"), width = 90 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseAmount", caption = translate.GetValue("مبلغ مالیات"), width = 80 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseInclusionAmount", caption = translate.GetValue("مبلغ مشمول مالیات"), width = 90 }));
            WriteLiteral("\r\n                ");
            Write(await Component.InvokeAsync("GridViewColumn", new { name = "BaseTotalAmount", caption = translate.GetValue("مبلغ کل سند"), width = 100 }));
            WriteLiteral("\r\n            ");
            EndContext();
            BeginContext(4655, 108, true);
            // The header row and thead close here, and the body starts with a cell whose colspan
            // is chosen just below.
            WriteLiteral(" </tr>\r\n    </thead>\r\n    <tbody style=\"background-color: white;\">\r\n        <tr>\r\n            <td colspan=\"");
            EndContext();
            BeginContext(4764, 62, false);
                   // The single button cell spans 26 columns when mainStore.WithCode is true, and
                   // 8 otherwise.
                   Write((mainStore.WithCode) ? "26" : "8");
            EndContext();
            BeginContext(4826, 149, true);
            WriteLiteral("\" align=\"left\" style=\"white-space:nowrap\">\r\n                <div class=\"text-right\">\r\n                    <div style=\"float:left\">\r\n\r\n");
            EndContext();
                                        // The create button appears only when
                                        // hasStoreBusinessModule parses to a number above zero and
                                        // the user holds Accounting/CreateStoreDocument. int.Parse
                                        // throws on a null or non-numeric value, which fails the
                                        // whole render. Any reportType other than NAutRef or
                                        // RefAutRef shows no button.
                                        if (int.Parse(hasStoreBusinessModule) > 0)
                                        {
                                            if (role.CheckPermission("Accounting", "CreateStoreDocument"))
                                            {
                                                if (reportType == "NAutRef")
                                                {
                                                        // When ViewBag.DisableYearCounterPermission is below
                                                        // 1, the extra Accounting/CreateYearCounter
                                                        // permission is also required; a value of 1 or more
                                                        // shows the button without it. For example, 0
                                                        // without CreateYearCounter hides the button, while
                                                        // 1 shows it.
                                                        if (ViewBag.DisableYearCounterPermission < 1)
                                                        {
                                                            if (role.CheckPermission("Accounting", "CreateYearCounter"))
                                                            {
                                                                // Every allowed branch emits the same markup, so the
                                                                // branches only decide whether the button appears.
                                                                await WriteCreateStoreDocumentButtonAsync();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            await WriteCreateStoreDocumentButtonAsync();
                                                        }
                                                }
                                                else
                                                {
                                                        // RefAutRef uses exactly the same permission rule as
                                                        // NAutRef; only the script endpoint further down
                                                        // differs between the two.
                                                        if (reportType == "RefAutRef")
                                                        {
                                                                if (ViewBag.DisableYearCounterPermission < 1)
                                                                {
                                                                    if (role.CheckPermission("Accounting", "CreateYearCounter"))
                                                                    {
                                                                        await WriteCreateStoreDocumentButtonAsync();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    await WriteCreateStoreDocumentButtonAsync();
                                                                }

                                                        }
                                                }

                                            }

                                        }
            WriteLiteral("\r\n");
            BeginContext(8019, 241, true);
            // The second body cell is opened and closed with only whitespace inside it.
            WriteLiteral("                    </div>\r\n                </div>\r\n            </td>\r\n            <td style=\"width: 60px;\" align=\"left\" class=\"strongText2\">\r\n\r\n                ");
            EndContext();
            BeginContext(8261, 1490, false);
            WriteLiteral("\r\n            </td>\r\n        </tr>\r\n    </tbody>\r\n</table>\r\n\r\n<script type=\"text/javascript\">\r\n");
            EndContext();
     // The script defines insertStoreAccDocument for the button. RefAutRef posts to
     // AccountDocument/GetRefAutRefStoreAccDocNo, and every other reportType, NAutRef included,
     // posts to GetNAutRefStoreAccDocNo. The function is written even when no button was rendered.
     if (reportType == "RefAutRef")
    {
            WriteLiteral("        function insertStoreAccDocument() {\r\n            $.ajax({\r\n                type: \"POST\",\r\n                url: \"");
                 Write(Url.Action("GetRefAutRefStoreAccDocNo", "AccountDocument"));
            // The POST sends only the anti-forgery token, read from a hidden input named
            // __RequestVerificationToken on the page. The response body becomes the Serial query
            // value of the accounting document details page, opened in a new window, and a failure
            // shows the status text in an alert.
            WriteLiteral(@""",
                data: { __RequestVerificationToken: $('input[name=__RequestVerificationToken]').val() },
                success: function ( data) {
                    var _newWindow;
                    _newWindow=window.open(""/Accounting/AccountDocuments/Details?Serial=""+data,""_blank"");
                },
                error: function (data) { alert(data.statusText); }
            });
        }
");
            EndContext();
    }
    else
    {
            // This is the same AJAX body as the RefAutRef branch apart from the Url.Action target.
            WriteLiteral(@"        function insertStoreAccDocument() {
            $.ajax({
                type: ""POST"",
                url: """);
                 Write(Url.Action("GetNAutRefStoreAccDocNo", "AccountDocument"));
            WriteLiteral(@""",
                data: { __RequestVerificationToken: $('input[name=__RequestVerificationToken]').val() },
                success: function (data) {
                    var _newWindow;
                    _newWindow=window.open(""/Accounting/AccountDocuments/Details?Serial=""+data,""_blank"");
                },
                error: function (data) { alert(data.statusText); }
            });
        }
");
    }
            WriteLiteral("</script>\r\n");
        }

        /// <summary>
        /// Writes one column header through the GridViewColumn tag helper inside its own "column"
        /// scope with an empty body. Name is a string cast of nameAttribute.Value, so a non-string
        /// value throws InvalidCastException. The caption passes through the attribute buffer
        /// before being copied to Caption, the width is set directly, and each value is also
        /// recorded on the context as a double-quoted attribute. The scope must end with End so the
        /// next tag helper starts from the outer context.
        /// </summary>
        private async global::System.Threading.Tasks.Task WriteGridViewColumnAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute nameAttribute, string uniqueId, string caption, int width)
        {
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, uniqueId, async () =>
            {
            });
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)nameAttribute.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(nameAttribute);
            BeginWriteTagHelperAttribute();
            WriteLiteral(caption);
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = width;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no tag helper supplied content, the empty body is run to fill the output before
            // it is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The output is written before End, because End replaces __tagHelperExecutionContext
            // with the outer scope's context.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }

        /// <summary>
        /// Writes the create-document button: a containerButton scope rendered by GridViewButton,
        /// whose body is a plain input with the translated label, a fixed 114px width and an
        /// onclick that calls the function from the closing script. The body lambda runs only when
        /// a tag helper asks for child content or when SetOutputContentAsync fills unmodified
        /// output. It is called from several branches of ExecuteAsync and reuses the same unique id
        /// each time.
        /// </summary>
        private async global::System.Threading.Tasks.Task WriteCreateStoreDocumentButtonAsync()
        {
            WriteLiteral("\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a65194", async () =>
            {
                WriteLiteral("\r\n                                    <input type=\"button\" class=\"button-accept\"");
                BeginWriteAttribute("value", " value=\"", 8307, "\"", 8356, 1);
                WriteAttributeValue("", 8315, translate.GetValue("ایجاد سند حسابداری"), 8315, 41, false);
                EndWriteAttribute();
                WriteLiteral(" style=\"width: 114px;\" onclick=\"insertStoreAccDocument()\" />\r\n                                ");
            });
            // GridViewButton is the only tag helper added to this scope and gets no attributes, so
            // its rendering depends only on the wrapped input.
            __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
            __tagHelperExecutionContext.Add(__Utils_GridViewButton);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
