/*
 * Renders pieces of a barcode print page. Each method of the nested class dah writes one fixed
 * piece of markup or one translated caption through aszz. Markup goes through WriteLiteral, while
 * captions are Persian text keys passed through translate.GetValue and then to Write. The methods
 * take no input and share no state apart from aszz, so each call emits the same output, and the
 * order in which the caller invokes them decides where each fragment lands. The missing XML
 * comment warning, CS1591, is off from here to the restore at the end.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using global::RENNOTIA.Valtelix.Domain.Entities;
    using global::System.Net.Http;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Hosting;
    using global::Microsoft.AspNetCore.Localization;
    using global::RENNOTIA.Shared.Common;
    using global::RENNOTIA.Valtelix.Domain.Entities;
    using global::RENNOTIA.Shared.Kernel;
    using global::RENNOTIA.Valtelix.Application;
    using global::Microsoft.AspNetCore.Http;
    using global::System.Data;
    using global::Microsoft.Extensions.Configuration;
    using global::System.Linq;
    using global::RENNOTIA.Valtelix.Domain.Entities;
    using global::System;
    using global::Microsoft.Extensions.DependencyInjection;
    using global::Microsoft.AspNetCore.Mvc;
    using global::System.Net.Mail;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::System.Linq.Expressions;
    using global::System.Collections.Generic;
    using global::Mapster;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::System.Dynamic;
    using global::RENNOTIA.Valtelix.Domain.Entities;
    using global::RENNOTIA.Shared.Kernel;
    using global::System.Text.Json;
    using global::MediatR;
    using global::Microsoft.AspNetCore.Http.Extensions;
    using global::Microsoft.AspNetCore.Razor.Language;
    using global::Quartz;
    using global::RENNOTIA.Valtelix.UI;
    using global::Utils;
    using global::System.Management;
    #line default
    #line hidden
    #nullable restore
    internal sealed partial class Views_Sale_BarcodePrint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        private sealed partial class dah
        {
            /// <summary>
            /// Writes a plain text input with class text-control and no id or name, so nothing can
            /// find it by id. The string carries its own line breaks and indentation. With no await
            /// in the body, the write is done before the Task is returned.
            /// </summary>
            internal async Task ataz()
            {
                aszz.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            /// <summary>
            /// Same markup as ataz. atbb and atbf through atbi repeat it as well.
            /// </summary>
            internal async Task atba()
            {
                aszz.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task atbb()
            {
                aszz.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            /// <summary>
            /// Writes an empty select with id cboBarcodeId. The string holds no option elements, so
            /// any choices must be added after rendering. The data-lookup and data-online
            /// attributes are left for client code to read.
            /// </summary>
            internal async Task atbc()
            {
                aszz.WriteLiteral("\r\n                            <select id=\"cboBarcodeId\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\">\r\n                            </select>\r\n                        ");
            }

            /// <summary>
            /// Same select pattern as atbc but with id cboSerial. The two ids must stay distinct
            /// and match whatever looks them up.
            /// </summary>
            internal async Task atbd()
            {
                aszz.WriteLiteral("\r\n                            <select id=\"cboSerial\" data-lookup=\"true\" data-online=\"true\" class=\"system-combo-control\">\r\n                            </select>\r\n                        ");
            }

            /// <summary>
            /// The only input here carrying data-mask set to num, which makes it the one masked
            /// field among these fragments.
            /// </summary>
            internal async Task atbe()
            {
                aszz.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" data-mask=\"num\" />\r\n                        ");
            }

            internal async Task atbf()
            {
                aszz.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task atbg()
            {
                aszz.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task atbh()
            {
                aszz.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            internal async Task atbi()
            {
                aszz.WriteLiteral("\r\n                            <input type=\"text\" class=\"text-control\" />\r\n                        ");
            }

            /// <summary>
            /// Writes the A4 portrait caption. Captions go to Write rather than WriteLiteral,
            /// unlike the markup methods. Each key must match a translation entry exactly,
            /// including its spacing.
            /// </summary>
            internal async Task atbj()
            {
                aszz.Write(aszz.translate.GetValue("A4 عمودی"));
            }

            /// <summary>
            /// A4 landscape. atbj through atbm cover A4 then A5, each in portrait then landscape
            /// order.
            /// </summary>
            internal async Task atbk()
            {
                aszz.Write(aszz.translate.GetValue("A4 افقی"));
            }

            internal async Task atbl()
            {
                aszz.Write(aszz.translate.GetValue("A5 عمودی"));
            }

            internal async Task atbm()
            {
                aszz.Write(aszz.translate.GetValue("A5 افقی"));
            }

            /// <summary>
            /// Single label caption. It is followed by the two-column caption in atbo and the
            /// three-column caption in atbp.
            /// </summary>
            internal async Task atbn()
            {
                aszz.Write(aszz.translate.GetValue("لیبل"));
            }

            internal async Task atbo()
            {
                aszz.Write(aszz.translate.GetValue("لیبل دو ستونی"));
            }

            internal async Task atbp()
            {
                aszz.Write(aszz.translate.GetValue("لیبل سه ستونی"));
            }

            /// <summary>
            /// Barcode caption. It is followed in atbr by the product shelf tag caption.
            /// </summary>
            internal async Task atbq()
            {
                aszz.Write(aszz.translate.GetValue("بارکد"));
            }

            internal async Task atbr()
            {
                aszz.Write(aszz.translate.GetValue("اتیکت قفسه کالا"));
            }

            /// <summary>
            /// E13 standard caption. The key mixes Persian text with a Latin code, and the whole
            /// string, not just the code, is what gets looked up.
            /// </summary>
            internal async Task atbs()
            {
                aszz.Write(aszz.translate.GetValue("استاندارد E13"));
            }

            /// <summary>
            /// Last fragment, the E128 standard caption, which is the counterpart to atbs.
            /// </summary>
            internal async Task atbt()
            {
                aszz.Write(aszz.translate.GetValue("استاندارد E128"));
            }
        }
    }
}
#pragma warning restore 1591
