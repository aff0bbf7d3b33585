/*
 * Renders an `attachment` tag as a positioned div that holds an attach icon, a count badge and a
 * container. The container has an upload panel (drop area, file input, folder and scanner buttons)
 * followed by one download row per item in `For`. Every image URL is built from the request's
 * `PathBase`, normalized to end in a slash. The item rows are collected in a `StringBuilder` first
 * and appended at the end of the container, after the upload panel.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Utils
{
    /// <summary>
    /// Matches `attachment` elements in Razor views; the element itself is replaced by a div in
    /// `Process`.
    /// </summary>
    [HtmlTargetElement("attachment")]
    public class Attachment : TagHelper
    {
        /// <summary>
        /// Filled in by Razor through `[ViewContext]`; only its request `PathBase` is read here.
        /// </summary>
        [ViewContext]
        public ViewContext ViewContext { get; set; }

        /// <summary>
        /// Written as the id attribute of the outer div, so client code can find the control by it.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Copied unchanged into the `data-download-url` attribute of the outer div.
        /// </summary>
        public string DownloadUrl { get; set; }

        /// <summary>
        /// Attachments to list; null and an empty list both give no rows and a count of 0.
        /// </summary>
        public List<AttachmentSharedModel> For { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            StringBuilder attaches = new StringBuilder();

            // Normalizes the base path so image URLs can be joined with no leading slash, e.g.
            // "/app" becomes "/app/".
            var pathBase = ViewContext.HttpContext?.Request.PathBase.Value.ToStringEmpty();
            pathBase = pathBase.EndsWith("/") ? pathBase : pathBase + "/";

            // The null-conditional makes a null `For` count as zero, so the loop below is skipped.
            var attachCount = For?.Count ?? 0;

            if (attachCount > 0)
            {
                foreach (var item in For)
                {
                    // Code and file name are HTML-encoded before going into markup. The icon name
                    // is the extension without its dot, e.g. "report.pdf" gives
                    // img/fileFormat/pdf.svg. Sizes of 1024 or more are divided by 1024 and shown
                    // as KB, e.g. 2048 shows "2KB", while 500 shows "500Byte".
                    attaches.Append("<div class='attach-download' data-value='" + WebUtility.HtmlEncode(item.Code.ToStringEmpty()) + "'>" +
                                "   <div class= 'col-lg-12 col-md-12 col-sm-12 col-xs-12 attach-download-file text-ellipsis' >" +
                                "       <span>" + WebUtility.HtmlEncode(item.FileName) + "</span>" +
                                "   </div>" +
                                "   <div class='attach-download-size'>" +
                                "       <img src='" + pathBase + "img/fileFormat/" + (item.FileName.IsNotEmpty() ? WebUtility.HtmlEncode(Path.GetExtension(item.FileName).TrimStart('.')) : "") + ".svg'>" +
                                "       <span>" + (item.FileSize >= 1024 ? (item.FileSize / 1024) + "KB" : item.FileSize + "Byte") + "</span>" +
                                "   </div>" +
                                "   <div class='attach-download-delete'>" +
                                "       <img src='" + pathBase + "img/shared/delete-trash.png' />" +
                                "   </div>" +
                                "   <div class='attach-download-icon'>" +
                                "       <img src='" + pathBase + "img/shared/download.png' />" +
                                "   </div>" +
                            "</div>");
                }
            }


            // Replaces the original tag with a div; the next line drops any class the caller set,
            // so the fixed class below is the only one.
            output.TagName = "div";
            output.Attributes.RemoveAll("class");
            output.Attributes.SetAttribute("id", Id);
            output.Attributes.SetAttribute("class", "system-attach-control");
            output.Attributes.SetAttribute("data-download-url", DownloadUrl);
            // Absolute positioning with all four offsets at zero stretches the control over its
            // nearest positioned ancestor.
            output.Attributes.SetAttribute("style", "position:absolute;top:0;bottom:0;left:0;right:0;");

            output.Content.AppendHtml("<img src='" + pathBase + "img/shared/attach.png' />");
            // The badge shows `attachCount` and gets a hidden attribute when that count is above
            // zero; the container below uses the same test.
            output.Content.AppendHtml("<div class='attach-notify' " + (attachCount > 0 ? " hidden='hidden'" : "") + ">" + attachCount + "</div>");
            output.Content.AppendHtml("<div class='attach-container' " + (attachCount > 0 ? " hidden='hidden'" : "") + ">" +
                "   <div class='attach-upload'>" +
                "       <div class='col-xs-12 attach-border'>" +
                "           <div class='col-xs-12 no-padding text-center attach-drag'>" +
                "               <span>فایل خود را اینجا رها کنید</span>" +
                "           </div>" +
                "           <div class='col-xs-12 no-padding text-center' style='margin: -1px 0;'>" +
                "               <span>یا</span>" +
                "           </div>" +
                "           <input type = 'file' />" +
                "           <div class='row'>" +
                "           <div class='col-6 text-center' style='padding-left: 3px;'>" +
                "               <div class='attach-file'>" +
                "                   <img src = '" + pathBase + "img/shared/from-folder.png' >" +
                "                   <span style='font-size: 11px;'>دریافت فایل</span>" +
                "               </div>" +
                "           </div>" +
                "           <div class='col-6 text-center' onclick='openScanner();' style='padding-right: 3px;'>" +
                "               <div class='attach-scanner'>" +
                "                   <img src = '" + pathBase + "img/shared/from-scanner.png' >" +
                "                   <span style='font-size: 11px;'>اسکنر</span>" +
                "               </div>" +
                "           </div>" +
                "           </div>" +
                "       </div>" +
                "   </div>" +
                attaches +
                "</div>");
        }
    }
}
