/*
 * Renders the column headers of the cashing cheque grid. RenderCashingChequeColumnsAsync calls
 * RenderGridColumnAsync thirteen times in a fixed order, and each call writes one GridViewColumn
 * tag helper with its own unique id, name attribute field, caption key and width.
 * RenderGridColumnAsync translates the caption, adds a mask only when one is given, runs the tag
 * helpers and writes their output into the page's current writer. Both methods use the page's
 * shared tag helper context fields, so each column's scope is opened and closed before the next
 * one begins.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.FeatureManagement;
    using RENNOTIA;
    using RENNOTIA.Valtelix;
    using RENNOTIA.Valtelix.Library;
    using RENNOTIA.Valtelix.Domain.ErrorCode;
    using RENNOTIA.Valtelix.Dto;
    using RENNOTIA.Valtelix.UI;
    using RENNOTIA.Valtelix.Utils.PageDirection;
    using RENNOTIA.Valtelix.Library.Authorization;
    using RENNOTIA.Valtelix.Utils;
    using RENNOTIA.Valtelix.Utils.Caching;
    using RENNOTIA.Valtelix.Library.Caching;
    using RENNOTIA.Valtelix.Application.LetterNumber.DTO.Enums;
    using RENNOTIA.Shared.Common.Services.FeatureManagement;
    using RENNOTIA.Valtelix.Dto.Response;
    using RENNOTIA.Valtelix.Library.RsaUnity;
    using RENNOTIA.Valtelix.Library.Report;
    using RENNOTIA.Shared.Kernel.Extensions;
    using RENNOTIA.Valtelix.Library.RsaUnity.ActiveX;
    using RENNOTIA.Valtelix.Application.Countries.Registers.Dto;
    using RENNOTIA.Valtelix.Library.Event;
    using RENNOTIA.Valtelix.Application.RsaPublish.Commands.Create.DTO;
    using RENNOTIA.Valtelix.Application.AccountingRequest.Dto.Commands.Create;
    using RENNOTIA.Valtelix.Application.Reports.Services.UserReportRow.DTO;
    using RENNOTIA.Valtelix.WebUIExtensions.ActiveDirectory;
    using RENNOTIA.Valtelix.Application.AccountingRequest.Dto.Enums;
    using RENNOTIA.Valtelix.Domain.Treasury;
    using RENNOTIA.Shared.Common.Secure;
    using RENNOTIA.Valtelix.WebUIExtensions.WorkFlow;
    using RENNOTIA.Valtelix.Domain.Eshop.Enums;
    using RENNOTIA.Valtelix.Library.MessageMonitor;
    using RENNOTIA.Valtelix.Application.CodeSystem.Registers.Handler.Command.Create;
    using RENNOTIA.Valtelix.Library.Treasury;
    using RENNOTIA.Valtelix.Library.RightAccess;
    using RENNOTIA.Valtelix.Utils.DateCalendar;
    using RENNOTIA.Valtelix.Utils.Grid.Column;
    using RENNOTIA.Valtelix.Library.Grid;
    using RENNOTIA.Application.TicketingSystem.UserDto.Dto;
    using RENNOTIA.Valtelix.Domain.Accounting;
    using RENNOTIA.Valtelix.Utils.Enums;
    using RENNOTIA.Valtelix.Utils.Excel;
    using RENNOTIA.Valtelix.WebUIExtensions.ProxyAjax;
    using RENNOTIA.Valtelix.Domain.Treasury.Enums;
    using RENNOTIA.Valtelix.Utils.Extensions;
    using RENNOTIA.Valtelix.Utils.Translate;
    using RENNOTIA.Valtelix.Application.Eshop.Dto.Product.Response;
    using System.Data;
    using Microsoft.AspNetCore.Html;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6", @"/Views/Treasury/CashingCheque.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Treasury/CashingCheque.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed partial class Views_Treasury_CashingCheque : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        private async global::System.Threading.Tasks.Task RenderCashingChequeColumnsAsync()
        {
            // Call order is column order in the grid. Each unique id is distinct, so every column
            // gets its own tag helper scope.
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6122892", __tagHelperAttribute_22, "شماره سند", 80);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6125183", __tagHelperAttribute_23, "وضعیت چک", 120);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6127473", __tagHelperAttribute_24, "نوع عملیات", 300);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6129766", __tagHelperAttribute_25, "محل عملیات", 120);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6132059", __tagHelperAttribute_26, "تاریخ عملیات", 120);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6134354", __tagHelperAttribute_27, "شماره چک", 120);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6136644", __tagHelperAttribute_28, "تاریخ سررسید", 120);
            // This is the only column that passes a mask, ColumnMask.Amount, so it alone carries a
            // mask attribute.
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6138938", __tagHelperAttribute_29, "مبلغ سند", 120, global::Utils.ColumnMask.Amount);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6141697", __tagHelperAttribute_30, "نام بانک", 120);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6143987", __tagHelperAttribute_31, "توضیحات", 120);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6146276", __tagHelperAttribute_32, "کد چک", 120);
            // The name attribute here comes from __tagHelperAttribute_3, outside the 22 to 33 run
            // used by the other columns.
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6148563", __tagHelperAttribute_3, "شماره فاکتور", 120);
            await RenderGridColumnAsync("65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6150856", __tagHelperAttribute_33, "سال مالی فاکتور", 120);
            // After the last column, a newline and indentation are written so the following markup
            // keeps its layout.
            WriteLiteral("\r\n                        ");
        }

        /// <summary>
        /// Writes one column header. The caption argument is a key passed through
        /// translate.GetValue before it reaches Caption, so callers pass untranslated text. Name is
        /// a string cast of nameAttribute.Value and throws InvalidCastException for any other type.
        /// </summary>
        private async global::System.Threading.Tasks.Task RenderGridColumnAsync(string uniqueId, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute nameAttribute, string caption, int width, global::Utils.ColumnMask? mask = null)
        {
            WriteLiteral("\r\n                            ");
            // The "column" scope has an empty body, so its content comes from GridViewColumn or,
            // if left unmodified, from that empty body.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, uniqueId, async () => {
            }
            );
            // A new GridViewColumn instance is created on every call, so no property values carry
            // over from one column to the next.
            __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
            __Utils_GridViewColumn.Name = (string)nameAttribute.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(nameAttribute);
            BeginWriteTagHelperAttribute();
            // WriteLiteral writes the translated text into the buffer opened by
            // BeginWriteTagHelperAttribute. EndWriteTagHelperAttribute then returns it as the
            // string assigned to Caption.
            WriteLiteral(translate.GetValue(caption));
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Utils_GridViewColumn.Width = width;
            __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // When mask is null, neither the Mask property nor a mask attribute is set, so the tag
            // helper keeps its own default. Here only the amount column gets one.
            if (mask.HasValue)
            {
                __Utils_GridViewColumn.Mask = mask.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute("mask", __Utils_GridViewColumn.Mask, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            }
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // SetOutputContentAsync runs only when no tag helper changed the content, filling the
            // output from the empty body.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End restores the outer context, so it must follow Write; in the other order, the
            // outer scope's output would be written instead.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
