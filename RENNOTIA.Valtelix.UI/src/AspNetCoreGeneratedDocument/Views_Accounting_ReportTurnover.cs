/*
 * Renders the column list of a grid on a turnover report page. RenderGridColumnsAsync emits a
 * fixed sequence of columns, some only when the "ismod" query value is "1" or when the login info
 * reports a currency system, and hands each one to WriteColumnAsync. WriteColumnAsync opens a
 * "column" tag-helper scope, sets up a Utils.GridViewColumn with a name, a translated caption, a
 * width and an optional mask, runs it and writes its output. The execution context, the current
 * GridViewColumn and the string buffer all live on aaik and are overwritten for every column, so
 * each column must be awaited before the next one starts.
 */
namespace AspNetCoreGeneratedDocument {
    internal sealed partial class Views_Accounting_ReportTurnover : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::RENNOTIA.Valtelix.UI.Models.AccountingReportTurnover>
    {
        private sealed partial class uf
        {
            /// <summary>
            /// Columns appear in the output in the order of the calls here, and the whitespace
            /// literals between calls only lay out the markup.
            /// </summary>
            internal async System.Threading.Tasks.Task RenderGridColumnsAsync()
            {
                bool isModerator = Utils.ContextManager.GetQuery("ismod") == "1";

                aaik.WriteLiteral("\r\n                ");
                // The arguments are a unique scope id, the name attribute, a caption key for
                // translation, whether the base currency name is added to the caption, a width,
                // and a mask where null means no mask attribute is written.
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f42427", __tagHelperAttribute_12, "شماره سند", false, 60, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f44704", __tagHelperAttribute_13, "تاریخ سند", false, 80, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f46983", __tagHelperAttribute_14, "کد معین", false, 70, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f49260", __tagHelperAttribute_15, "نام معین", false, 130, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f51539", __tagHelperAttribute_16, "تفصیل", false, 70, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f53812", __tagHelperAttribute_17, "شرح", false, 250, null);
                aaik.WriteLiteral("\r\n");

                // Each conditional block reads the query again, and the column is shown only when
                // "ismod" is exactly "1", so values such as "true" or "01" hide it.
                if (Utils.ContextManager.GetQuery("ismod") == "1")
                {
                    aaik.WriteLiteral("                    ");
                    await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f56361", __tagHelperAttribute_18, "وضعیت", false, 80, null);
                    aaik.WriteLiteral("\r\n");
                }

                aaik.WriteLiteral("                ");
                // With appendCurrency set to true, the caption is the translated text, then a
                // space, then baseCurrencyName, and the money mask is applied.
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f58862", __tagHelperAttribute_19, "بدهکار", true, 120, Utils.ColumnMask.Money);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f61902", __tagHelperAttribute_20, "بستانکار", true, 120, Utils.ColumnMask.Money);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f64944", __tagHelperAttribute_21, "مرکز هزینه", false, 90, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f67228", __tagHelperAttribute_22, "پروژه", false, 90, null);
                aaik.WriteLiteral("\r\n");

                if (Utils.ContextManager.GetQuery("ismod") == "1")
                {
                    aaik.WriteLiteral("                    ");
                    await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f69784", __tagHelperAttribute_23, "مانده", true, 120, Utils.ColumnMask.Money);
                    aaik.WriteLiteral("\r\n");
                }

                // LoginInfo is cast directly, so it throws InvalidCastException if the object is
                // not a LoginInfoModel.
                if (((RENNOTIA.Valtelix.Application.Models.LoginInfoModel)LoginInfo).HasCurrencySystem)
                {
                    aaik.WriteLiteral("                    ");
                    // These currency columns pass false for appendCurrency, so their captions
                    // carry no base currency name even though they use the money mask.
                    await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f73279", __tagHelperAttribute_24, "بدهکار ارز", false, 120, Utils.ColumnMask.Money);
                    aaik.WriteLiteral("\r\n                    ");
                    await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f76040", __tagHelperAttribute_25, "بستانکار ارز", false, 120, Utils.ColumnMask.Money);
                    aaik.WriteLiteral("\r\n");
                }

                // This column needs both the currency system and the "ismod" flag, unlike the
                // blocks on either side, which need only the currency system.
                if (((RENNOTIA.Valtelix.Application.Models.LoginInfoModel)LoginInfo).HasCurrencySystem && Utils.ContextManager.GetQuery("ismod") == "1")
                {
                    aaik.WriteLiteral("                    ");
                    await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f79298", __tagHelperAttribute_26, "مانده ارز", false, 120, Utils.ColumnMask.Money);
                    aaik.WriteLiteral("\r\n");
                }

                if (((RENNOTIA.Valtelix.Application.Models.LoginInfoModel)LoginInfo).HasCurrencySystem)
                {
                    aaik.WriteLiteral("                    ");
                    await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f82510", __tagHelperAttribute_27, "نوع ارز", false, 80, null);
                    aaik.WriteLiteral("\r\n");
                }

                aaik.WriteLiteral("                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f85019", __tagHelperAttribute_28, "کد پیگیری", false, 100, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f87301", __tagHelperAttribute_29, "تاریخ پیگیری", false, 100, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f89587", __tagHelperAttribute_30, "شماره عطف", false, 80, null);
                aaik.WriteLiteral("\r\n                ");
                await WriteColumnAsync("dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f91870", __tagHelperAttribute_31, "کد سند مرجع", false, 80, null);
                aaik.WriteLiteral("\r\n            ");
            }

            private async System.Threading.Tasks.Task WriteColumnAsync(string uniqueId, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute nameAttribute, string captionKey, bool appendCurrency, int width, Utils.ColumnMask? mask)
            {
                // Begin pushes a new scope with an empty child-content delegate, because the
                // column tag has no inner content. It must be paired with the End call at the
                // close of this method.
                aaik.__tagHelperExecutionContext = aaik.__tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, uniqueId, async () => { });
                aaik.__Utils_GridViewColumn = aaik.CreateTagHelper<Utils.GridViewColumn>();
                aaik.__tagHelperExecutionContext.Add(aaik.__Utils_GridViewColumn);
                // nameAttribute.Value is cast to string, so a value that is not a string throws
                // here.
                aaik.__Utils_GridViewColumn.Name = (string)nameAttribute.Value;
                aaik.__tagHelperExecutionContext.AddTagHelperAttribute(nameAttribute);

                // Begin and End capture the written text into a buffer instead of the page output,
                // so the caption can be built from pieces. For example, a key translating to "X"
                // with appendCurrency true and baseCurrencyName "Y" yields "X Y".
                aaik.BeginWriteTagHelperAttribute();
                aaik.WriteLiteral(aaik.translate.GetValue(captionKey));
                if (appendCurrency)
                {
                    aaik.WriteLiteral(" ");
                    aaik.WriteLiteral(baseCurrencyName);
                }
                aaik.__tagHelperStringValueBuffer = aaik.EndWriteTagHelperAttribute();
                aaik.__Utils_GridViewColumn.Caption = aaik.__tagHelperStringValueBuffer;
                // The caption is set on the helper property and also recorded as an attribute on
                // the context, so it appears in the tag's attribute list.
                aaik.__tagHelperExecutionContext.AddTagHelperAttribute("caption", aaik.__Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

                aaik.__Utils_GridViewColumn.Width = width;
                aaik.__tagHelperExecutionContext.AddTagHelperAttribute("width", aaik.__Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

                // When mask is null, Mask is never assigned and the helper keeps whatever default
                // it has.
                if (mask.HasValue)
                {
                    aaik.__Utils_GridViewColumn.Mask = mask.Value;
                    aaik.__tagHelperExecutionContext.AddTagHelperAttribute("mask", aaik.__Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                }

                // Running the helper fills Output. If the helper did not set content itself,
                // SetOutputContentAsync fills it from the scope's child content, which is empty
                // here.
                await aaik.__tagHelperRunner.RunAsync(aaik.__tagHelperExecutionContext);
                if (!aaik.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await aaik.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                aaik.Write(aaik.__tagHelperExecutionContext.Output);
                // End pops this scope and restores the previous execution context, which keeps the
                // Begin and End calls balanced across the sequence of columns.
                aaik.__tagHelperExecutionContext = aaik.__tagHelperScopeManager.End();
            }
        }
    }
}
#pragma warning restore 1591
