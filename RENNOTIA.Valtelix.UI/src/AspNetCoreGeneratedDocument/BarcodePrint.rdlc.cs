/*
 * Holds the BarcodePrint view's page class and a nested class of small async pieces, each of which
 * writes one chunk of markup into the page output through asmt. Some pieces write fixed HTML for
 * grid edit cells: plain text boxes, a numeric-masked box and two lookup selects. Others write
 * translated captions for print layout options. Two pieces render Utils grid tag helpers. Every
 * piece shares asmt's writer and its single tag-helper execution context field, so each tag-helper
 * block must finish its Begin, run, write and End steps before the next block begins.
 */
namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Razor.TagHelpers;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748", @"/Views/Sale/BarcodePrint.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Sale/BarcodePrint.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed partial class Views_Sale_BarcodePrint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private sealed partial class @__Razor_Views_Sale_BarcodePrint_Resources
        {
            /// <summary>
            /// Writes one plain text box as raw markup; the whitespace literals around it keep the
            /// surrounding indentation of the output.
            /// </summary>
            internal async Task TextInputTemplate1()
            {
                asmt.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task TextInputTemplate2()
            {
                asmt.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task TextInputTemplate3()
            {
                asmt.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            /// <summary>
            /// The select is written with no options; its id and data attributes are the only
            /// things that set it apart from the serial select below.
            /// </summary>
            internal async Task BarcodeSelectTemplate()
            {
                asmt.WriteLiteral("\r\n                            <select id=\"cboBarcodeId\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\">\r\n                            </select>\r\n                        ");
            }

            internal async Task SerialSelectTemplate()
            {
                asmt.WriteLiteral("\r\n                            <select id=\"cboSerial\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\">\r\n                            </select>\r\n                        ");
            }

            /// <summary>
            /// Differs from the plain text boxes only by the data-mask attribute with the value
            /// num.
            /// </summary>
            internal async Task NumberInputTemplate()
            {
                asmt.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" data-mask=\"num\" />\r\n                        ");
            }

            internal async Task TextInputTemplate4()
            {
                asmt.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task TextInputTemplate5()
            {
                asmt.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task TextInputTemplate6()
            {
                asmt.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task TextInputTemplate7()
            {
                asmt.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task A4PortraitOption()
            {
                // Passes the caption key to translate.GetValue and emits the result with Write,
                // which HTML-encodes strings, unlike the WriteLiteral calls used for fixed markup.
                asmt.Write(asmt.translate.GetValue("A4 عمودی"));
            }

            internal async Task A4LandscapeOption()
            {
                asmt.Write(asmt.translate.GetValue("A4 افقی"));
            }

            internal async Task A5PortraitOption()
            {
                asmt.Write(asmt.translate.GetValue("A5 عمودی"));
            }

            internal async Task A5LandscapeOption()
            {
                asmt.Write(asmt.translate.GetValue("A5 افقی"));
            }

            internal async Task LabelOption()
            {
                asmt.Write(asmt.translate.GetValue("لیبل"));
            }

            internal async Task TwoColumnLabelOption()
            {
                asmt.Write(asmt.translate.GetValue("لیبل دو ستونی"));
            }

            internal async Task ThreeColumnLabelOption()
            {
                asmt.Write(asmt.translate.GetValue("لیبل سه ستونی"));
            }

            internal async Task BarcodeOption()
            {
                asmt.Write(asmt.translate.GetValue("بارکد"));
            }

            internal async Task ShelfTagOption()
            {
                asmt.Write(asmt.translate.GetValue("اتیکت قفسه کالا"));
            }

            /// <summary>
            /// Works like the other caption pieces: the translated key text becomes the visible
            /// option label.
            /// </summary>
            internal async Task StandardE13Option()
            {
                asmt.Write(asmt.translate.GetValue("استاندارد E13"));
            }

            internal async Task ColumnsCell()
            {
                asmt.WriteLiteral("\r\n                            ");
                // Begin pushes a new execution context for a columns element and stores it in the
                // shared field; the id string only tells this tag occurrence apart, and asnp is
                // handed over as the delegate that renders the element's child content.
                asmt.__tagHelperExecutionContext = asmt.__tagHelperScopeManager.Begin("columns", TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074875887", asnp);
                asmt.__Utils_GridViewColumns = asmt.CreateTagHelper<global::Utils.GridViewColumns>();
                asmt.__tagHelperExecutionContext.Add(asmt.__Utils_GridViewColumns);
                // Runs the tag helpers added to the context, here the single GridViewColumns
                // instance.
                await asmt.__tagHelperRunner.RunAsync(asmt.__tagHelperExecutionContext);
                // When no helper has set the content itself, the asnp child content is run and
                // copied in, so the element's body still appears.
                if (!asmt.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await asmt.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                // Writes the finished element, including any attributes and content the helper
                // set; this has to happen before End replaces the context.
                asmt.Write(asmt.__tagHelperExecutionContext.Output);
                // End pops this scope and puts the enclosing context back into the shared field,
                // so each Begin must be matched by exactly one End.
                asmt.__tagHelperExecutionContext = asmt.__tagHelperScopeManager.End();
                asmt.WriteLiteral("\r\n                        ");
            }

            internal async Task ColumnWithEditTemplate()
            {
                asmt.WriteLiteral("\r\n                    ");
                // Follows the same sequence as ColumnsCell but uses asnr as the child content, and
                // this scope must close before the editTemplate scope opens because both scopes
                // use the one shared context field.
                asmt.__tagHelperExecutionContext = asmt.__tagHelperScopeManager.Begin("columns", TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074888276", asnr);
                asmt.__Utils_GridViewColumns = asmt.CreateTagHelper<global::Utils.GridViewColumns>();
                asmt.__tagHelperExecutionContext.Add(asmt.__Utils_GridViewColumns);
                await asmt.__tagHelperRunner.RunAsync(asmt.__tagHelperExecutionContext);
                if (!asmt.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await asmt.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                asmt.Write(asmt.__tagHelperExecutionContext.Output);
                asmt.__tagHelperExecutionContext = asmt.__tagHelperScopeManager.End();
                asmt.WriteLiteral("\r\n                    ");
                // Opens a second, separate scope for the editTemplate element, with asns supplying
                // its body, and this is only valid because the columns scope above has already
                // been ended.
                asmt.__tagHelperExecutionContext = asmt.__tagHelperScopeManager.Begin("editTemplate", TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748111988", asns);
                asmt.__Utils_GridViewEditTemplate = asmt.CreateTagHelper<global::Utils.GridViewEditTemplate>();
                asmt.__tagHelperExecutionContext.Add(asmt.__Utils_GridViewEditTemplate);
                await asmt.__tagHelperRunner.RunAsync(asmt.__tagHelperExecutionContext);
                if (!asmt.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    // As with columns, the asns body is used only when GridViewEditTemplate left
                    // the content untouched.
                    await asmt.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                asmt.Write(asmt.__tagHelperExecutionContext.Output);
                asmt.__tagHelperExecutionContext = asmt.__tagHelperScopeManager.End();
                // Trailing whitespace that restores the indentation level of the enclosing markup.
                asmt.WriteLiteral("\r\n                ");
            }
        }
    }
}
