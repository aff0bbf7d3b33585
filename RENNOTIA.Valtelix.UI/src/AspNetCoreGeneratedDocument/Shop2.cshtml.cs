#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using RENNOTIA.Valtelix.UI;
    using RENNOTIA.Valtelix.UI.Models;
    
    internal sealed partial class Views_Sale_Shop2 : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Shop2ViewModel>
    {
        /// <summary>
        /// Makes one WriteLiteral call, which writes the string to the page's current output as it
        /// is, with no HTML encoding. It runs to completion without awaiting anything, so it adds
        /// no async gap before the rest of the page is written.
        /// </summary>
        private async System.Threading.Tasks.Task RenderStyleSection()
        {
            // Each product-box takes 25% of the width, so four tiles fit on a row. The box-text
            // caption sits 32px up over the bottom of its image and rises to -100px with full
            // height on hover, and the text-img line stops staying on one line. The
            // divCounter:before rule builds a 32px-wide triangle from two transparent 16px side
            // borders and a coloured bottom border, placed 16px above the panel so it points up;
            // bottom-triangle moves it to 270px and swaps to a top border so it points down.
            // divReturnDelete stays hidden until the show class is added, then fades in over 0.5s
            // and starts fading out at 2.5s, for about 3s in all. Its left 50% with margin-left
            // -125px centres its 250px minimum width. In the sale model label, min-width 0 on the
            // flex text column lets the value shrink and end in an ellipsis, while the change
            // button keeps its size.
            WriteLiteral("\r\n    <style type=\"text/css\">\r\n" +
"        ::-webkit-scrollbar {\r\n            width: 5px;\r\n            height: 5px;\r\n        }\r\n\r\n" +
"        .selected-menu-item {\r\n            display: inline-block;\r\n            color: #74a8cf;\r\n            font-weight: bold;\r\n            border-bottom: 2px solid #74a8cf;\r\n        }\r\n\r\n" +
"        .menu-item {\r\n            display: table-cell;\r\n            cursor: pointer;\r\n            font-size: 12px;\r\n            margin-right: 10px;\r\n            margin-left: 10px;\r\n            padding: 10px;\r\n            padding-bottom: 5px;\r\n            white-space: nowrap;\r\n        }\r\n\r\n" +
"        .imgsearch {\r\n            width: 34px;\r\n            position: absolute;\r\n            top: 5px;\r\n            padding: 0 5px;\r\n            left: 30px;\r\n        }\r\n\r\n" +
"        .product-box {\r\n            width: 25%;\r\n            padding-right: 5px;\r\n            padding-left: 5px;\r\n        }\r\n\r\n" +
"        .product-internal-box {\r\n            box-shadow: 0px 2px 1px 0px rgba(0, 0, 0, 0.35);\r\n            overflow: hidden;\r\n        }\r\n\r\n" +
"        .box-text {\r\n            padding: 5px;\r\n            background-color: #00000094;\r\n            position: relative;\r\n            top: -32px;\r\n            color: #fff;\r\n        }\r\n\r\n" +
"        .product-internal-box:hover .box-text {\r\n            top: -100px;\r\n            height: 100%;\r\n        }\r\n\r\n" +
"        .product-internal-box:hover .text-img {\r\n            white-space: unset;\r\n        }\r\n\r\n" +
"        .div-buttons button {\r\n            height: 38px;\r\n            width: 100%;\r\n        }\r\n\r\n" +
"        .focused-res {\r\n            background: #e1f5fe;\r\n        }\r\n\r\n" +
"        .default-padding > div {\r\n            padding: 0 5px;\r\n        }\r\n\r\n" +
"        #divCounter:before {\r\n            content: \" \";\r\n            position: absolute;\r\n            top: -16px;\r\n            left: 159px;\r\n            width: 0;\r\n            height: 0;\r\n            border-left: 16px solid transparent;\r\n            border-right: 16px solid transparent;\r\n            border-bottom: 16px solid #dde4e7;\r\n        }\r\n\r\n" +
"        .bottom-triangle:before {\r\n            content: \" \";\r\n            position: absolute;\r\n            top: 270px !important;\r\n            border-bottom: none !important;\r\n            border-top: 16px solid #dde4e7;\r\n        }\r\n\r\n" +
"        #divReturnDelete {\r\n            visibility: hidden;\r\n            min-width: 250px;\r\n            margin-left: -125px;\r\n            background-color: #333;\r\n            color: #fff;\r\n            text-align: center;\r\n            border-radius: 2px;\r\n            padding: 9px 16px;\r\n            position: fixed;\r\n            z-index: 1;\r\n            left: 50%;\r\n            bottom: 30px;\r\n            font-size: 17px;\r\n        }\r\n\r\n" +
"            #divReturnDelete.show {\r\n                visibility: visible;\r\n                -webkit-animation: fadein 0.5s, fadeout 0.5s 2.5s;\r\n                animation: fadein 0.5s, fadeout 0.5s 2.5s;\r\n            }\r\n\r\n" +
"        .sale-model-label-box {\r\n            display: flex;\r\n            align-items: center;\r\n            justify-content: space-between;\r\n            gap: 8px;\r\n            min-height: 38px;\r\n            padding: 2px 4px 0 10px;\r\n        }\r\n\r\n" +
"        .sale-model-label-text {\r\n            display: flex;\r\n            flex-direction: column;\r\n            justify-content: center;\r\n            min-width: 0;\r\n            flex: 1;\r\n        }\r\n\r\n" +
"        .sale-model-label-caption {\r\n            font-size: 11px;\r\n            color: #757575;\r\n            line-height: 1.2;\r\n            margin-bottom: 2px;\r\n        }\r\n\r\n" +
"        .sale-model-label-value {\r\n            font-size: 13px;\r\n            font-weight: 600;\r\n            color: #212121;\r\n            line-height: 1.4;\r\n            white-space: nowrap;\r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n        }\r\n\r\n" +
"        .sale-model-change-btn {\r\n            flex-shrink: 0;\r\n            border: 1px solid #c2c7cd;\r\n            background: #fff;\r\n            color: #424242;\r\n            border-radius: 6px;\r\n            padding: 4px 10px;\r\n            font-size: 12px;\r\n            cursor: pointer;\r\n            line-height: 1.4;\r\n        }\r\n\r\n" +
"            .sale-model-change-btn:hover {\r\n                border-color: #1976d2;\r\n                color: #1976d2;\r\n                background: #f3f9fc;\r\n            }\r\n" +
"    </style>\r\n");

        }
    }
}
#pragma warning restore 1591
