#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.UI.Models;

    internal sealed partial class Views_Accounting_InvoiceSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<InvoiceSaveViewModel>
    {
        private async Task RenderInvoiceGridTemplatesAsync(LoginInfoModel LoginInfo)
        {
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757983091",
                "\r\n                                <input type=\"text\" class=\"text-control\">\r\n                            ", true);
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757984692",
                "\r\n                                <select id=\"cboSubsidiaryAccount\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\" data-grid-mask=\"num\"></select>\r\n                            ");
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757985933",
                "\r\n                                <select id=\"cboTafsil\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\" data-level=\"21\" data-grid-mask=\"num\">\r\n                                </select>\r\n                            ");
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757987217",
                "\r\n                                <select id=\"cboCostCenter\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\" data-level=\"20\" data-grid-mask=\"num\">\r\n                                </select>\r\n                            ");
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757988505",
                "\r\n                                <select id=\"cboProject\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\" data-level=\"22\" data-grid-mask=\"num\">\r\n                                </select>\r\n                            ");
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757989790",
                "\r\n                                <select id=\"cboSummary\" onkeydown=\"gridSummaryKeyDown(this,event);\" data-online=\"true\" class=\"system-combo-control\">\r\n                                </select>\r\n                            ");
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757991059",
                "\r\n                                <input type=\"text\" class=\"text-control\" data-mask=\"price\" value=\"0\" />\r\n                            ");
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757992237",
                "\r\n                                <input type=\"text\" class=\"text-control\" data-mask=\"price\" value=\"0\" />\r\n                            ");
            WriteLiteral("\r\n");
            if (LoginInfo.HasCurrencySystem)
            {
                WriteLiteral("                                ");
                await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757993691",
                    "\r\n                                    <select id=\"cboCurrency\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\">\r\n                                    </select>\r\n                                ");
                WriteLiteral("\r\n                                ");
                await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757994952",
                    "\r\n                                    <input type=\"text\" class=\"text-control\" />\r\n                                ");
                WriteLiteral("\r\n                                ");
                await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757996110",
                    "\r\n                                    <input type=\"text\" class=\"text-control\" data-currency=\"true\" data-mask=\"price\" />\r\n                                ");
                WriteLiteral("\r\n                                ");
                await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757997311",
                    "\r\n                                    <input type=\"text\" class=\"text-control\" data-currency=\"true\" data-mask=\"price\" />\r\n                                ");
                WriteLiteral("\r\n");
            }
            WriteLiteral("                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757998745",
                "\r\n                                <input type=\"text\" class=\"text-control\" />\r\n                            ");
            WriteLiteral("\r\n                            ");
            await WriteGridTemplateAsync("baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c91757999891",
                "\r\n                                <input type=\"text\" class=\"text-control\" data-mask=\"full-date\" />\r\n                            ");
            WriteLiteral("\r\n                        ");
        }

        private async Task WriteGridTemplateAsync(string uniqueId, string content, bool disabled = false)
        {
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("template", TagMode.StartTagAndEndTag, uniqueId, () =>
            {
                WriteLiteral(content);
                return Task.CompletedTask;
            });
            __Utils_GridViewTemplate = CreateTagHelper<global::Utils.GridViewTemplate>();
            __tagHelperExecutionContext.Add(__Utils_GridViewTemplate);
            if (disabled)
            {
                __Utils_GridViewTemplate.Disabled = true;
                __tagHelperExecutionContext.AddTagHelperAttribute("disabled", __Utils_GridViewTemplate.Disabled, HtmlAttributeValueStyle.DoubleQuotes);
            }
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
    }
}
#pragma warning restore 1591
