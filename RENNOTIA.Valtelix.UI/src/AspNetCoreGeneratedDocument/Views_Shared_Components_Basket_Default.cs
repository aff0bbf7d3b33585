/*
 * Writes the basket view component's client script. It embeds the order's lines and header fields
 * from OrderViewModel as JavaScript literals. On load the script either fills the basket through
 * addProductsToBasket or resets basketStore to an empty basket. Table, pager, guest and customer
 * stores are set from the same values before any products are added. The rest of the script shows
 * the description's more/less button only when the text overflows, and exposes toggles for the
 * description and the action menu.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using RENNOTIA.Shared.Common.Extensions;
    using RENNOTIA.Shared.Common.Extensions;
    using RENNOTIA.Shared.Common.Models.Validations;
    using RENNOTIA.Shared.Common.Models.Validations;
    using RENNOTIA.Shared.Kernel.MasterData;
    using RENNOTIA.Valtelix.Application.Config;
    using RENNOTIA.Valtelix.Application.Config;
    using System;
    using System.Linq;
    using System.Text.Json;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using System.Security.Claims;
    using MediatR;
    using Microsoft.AspNetCore.Mvc.RazorPages;
    using Microsoft.Extensions.Configuration;
    using Newtonsoft.Json;
    using Newtonsoft.Json;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Application.Features.General.Companies.Queries;
    using RENNOTIA.Valtelix.Application.Features.KDS.Products.Queries;
    using RENNOTIA.Valtelix.Application.Features.KDS.TableZones.Queries;
    using RENNOTIA.Valtelix.Application.Features.KDS.Orders.Queries;
    using RENNOTIA.Valtelix.Application.DTOs.General.Company;
    using RENNOTIA.Valtelix.Application.DTOs.KDS.TableZone;
    using RENNOTIA.Valtelix.Application.Responses;
    using RENNOTIA.Valtelix.Application.DTOs.General.Role;
    internal sealed partial class Views_Shared_Components_Basket_Default : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::RENNOTIA.Valtelix.Application.Models.OrderViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the script as a fixed sequence of literal fragments and model values, so each
        /// value lands in the JavaScript statement opened by the fragment before it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The script uses import, so its top-level declarations stay in module scope. That is
            // why the handlers further down are assigned to window explicitly.
            WriteLiteral(" \r\nimport {basketStore,addProductsToBasket,customerStore,tableStore,pagerStore,guestStore} from \'/js/restaurant/store/basketmanger/basketstore.js\' \r\nimport MessageRouter from \'/js/MessageRouter.js\'\r\nconst initialBasket = ");
#nullable restore
#line 11 "/Views/Shared/Components/Basket/Default.cshtml"
                     Write(Html.Raw(JsonConvert.SerializeObject(orderDetails.Select(item => new
                {
                    Code = item.Code,
                    ParentCode = item.IsPrimary,
                    Unit = new { Code = 0, Fraction = 0, Name = "", Title = "", DecimalDigits = 0 },
                    ProductCode = item.ProductCode,
                    ProductName = item.ProductName,
                    Qty = item.Qty,
                    Price = item.Qty > 0 ? item.NetPrice : 0,
                    Discount = item.Discount,
                    UnitPrice = item.Qty != 0 ? item.SumPrice / item.Qty : 0,
                    TaxInLine = item.TotalTaxInLine,
                    TollInLine = item.TotalTollInLine,
                    ShowMenuFree = false,
                    RowNo = item.RowNo,
                    Summary = item.Summary,
                    Modifiers = item.Modifiers?.Select(mod => new { Code = mod.Code, Name = mod.Name, Price = mod.Price }).ToArray() ?? new object[] { },
                    HasAutoModifiers = item.HasAutoOpenModifier,
                    RouteCenterCode = 99
                }), new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml })));

#line default
#line hidden
#nullable disable
            WriteLiteral("; \r\n    (() => {\r\n    try {        \r\n        if (Array.isArray(initialBasket)) {\r\n             var editMode = \"");
#nullable restore
#line 46 "/Views/Shared/Components/Basket/Default.cshtml"
                        // ToString().ToLower() yields "true" or "false" inside the quotes. The
                        // string comparison that follows turns it into a JavaScript boolean.
                        Write(Model.Order.Editable.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\" === \"true\";\r\n             var desc = ");
#nullable restore
#line 47 "/Views/Shared/Components/Basket/Default.cshtml"
                   // Serializing the string emits a quoted, escaped JavaScript string literal. A
                   // null description becomes "" rather than null.
                   Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.Description ?? "")));

#line default
#line hidden
#nullable disable
            WriteLiteral(";  \r\n             let saleType = ");
#nullable restore
#line 48 "/Views/Shared/Components/Basket/Default.cshtml"
                       // A missing SaleType is written as -1, so saleType is always a number.
                       Write(Model.Order.SaleType != null ? (int)Model.Order.SaleType : -1);

#line default
#line hidden
#nullable disable
            WriteLiteral(";             \r\n             let buttons = ");
#nullable restore
#line 49 "/Views/Shared/Components/Basket/Default.cshtml"
                      // Enum values are cast to int, giving a JSON number array. A null
                      // ActionButtons becomes [].
                      Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.ActionButtons?.Select(x => (int)x) ?? new int[0])));

#line default
#line hidden
#nullable disable
            WriteLiteral(";              \r\n             let tableCode=");
#nullable restore
#line 50 "/Views/Shared/Components/Basket/Default.cshtml"
                      // Serializing rather than writing the value directly means a null becomes
                      // the literal null and strings arrive quoted.
                      Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.TableCode)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n             let pagerNo=");
#nullable restore
#line 51 "/Views/Shared/Components/Basket/Default.cshtml"
                      Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.PagerNo)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n             let guestCount=");
#nullable restore
#line 52 "/Views/Shared/Components/Basket/Default.cshtml"
                       Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.GuestCount)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n             let zoneCode=");
#nullable restore
#line 53 "/Views/Shared/Components/Basket/Default.cshtml"
                      Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.ZoneCode)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n             let zoneName=");
#nullable restore
#line 54 "/Views/Shared/Components/Basket/Default.cshtml"
                      Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.ZoneName)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n             let shippingCost=");
#nullable restore
#line 55 "/Views/Shared/Components/Basket/Default.cshtml"
                         Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.ShippingCost)));

#line default
#line hidden
#nullable disable
            // These three stores are set from the order whether or not it has any products.
            WriteLiteral(";\r\n             tableStore.set({tableCode:tableCode});\r\n             pagerStore.set({pagerNo:pagerNo});\r\n             guestStore.set({guestCount:guestCount});                \r\n             let customerCode=");
#nullable restore
#line 59 "/Views/Shared/Components/Basket/Default.cshtml"
                          // Serialized as-is. The script applies parseInt to it before use.
                          Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.CustomerCode)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n             let name=");
#nullable restore
#line 60 "/Views/Shared/Components/Basket/Default.cshtml"
                  Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order.CustomerName)));

#line default
#line hidden
#nullable disable
            // The customer store is overwritten only when the code parses to a nonzero number. The
            // spread of current keeps fields not listed here. Marking the final item isLast
            // happens before addProductsToBasket receives the array.
            WriteLiteral(";\r\n             const current = customerStore.get();\r\n             const parsedCustomerCode = parseInt(customerCode);\r\n             if (!Number.isNaN(parsedCustomerCode) && parsedCustomerCode!=0) {\r\n                 customerStore.set({\r\n                     ...current,\r\n                     name: name,\r\n                     code: parsedCustomerCode,\r\n                     zoneCode:zoneCode,\r\n                     zoneName:zoneName,\r\n                     shippingCost:shippingCost\r\n                 });\r\n             }              \r\n            if(initialBasket.length>0)\r\n            {  \r\n              initialBasket[initialBasket.length-1].isLast=true;  \r\n              addProductsToBasket(initialBasket,");
#nullable restore
#line 76 "/Views/Shared/Components/Basket/Default.cshtml"
                                            // Written unquoted, so the call receives FactorCode as
                                            // a numeric argument.
                                            Write(Model.Order.FactorCode);

#line default
#line hidden
#nullable disable
            WriteLiteral(",");
#nullable restore
#line 76 "/Views/Shared/Components/Basket/Default.cshtml"
                                                              Write(Model.Order.ReserveCode);

#line default
#line hidden
#nullable disable
            // addProductsToBasket takes positional arguments. Any reordering here or in that
            // function's parameters shifts every later value, including the three boolean literals
            // and the fee arguments.
            WriteLiteral(",editMode,true,true,false,desc,saleType,buttons,");
#nullable restore
#line 76 "/Views/Shared/Components/Basket/Default.cshtml"
                                                                                              // The null-conditional chain yields null when Order
                                                                                              // or Summaries is missing, and serializing it emits
                                                                                              // the literal null.
                                                                                              Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order?.Summaries?.ServiceFee)));

#line default
#line hidden
#nullable disable
            WriteLiteral(",");
#nullable restore
#line 76 "/Views/Shared/Components/Basket/Default.cshtml"
                                                                                                                                 // Same null handling as ServiceFee: a missing
                                                                                                                                 // Summaries passes null for the delivery fee.
                                                                                                                                 Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order?.Summaries?.DeliveryFee)));

#line default
#line hidden
#nullable disable
            WriteLiteral(",");
#nullable restore
#line 76 "/Views/Shared/Components/Basket/Default.cshtml"
                                                                                                                                                             // The tip follows the same rule and is the last
                                                                                                                                                             // argument of the call.
                                                                                                                                                             Write(Html.Raw(System.Text.Json.JsonSerializer.Serialize(Model.Order?.Summaries?.Tip)));

#line default
#line hidden
#nullable disable
            // With no lines, the else branch resets basketStore to an empty, initialised basket.
            // It keeps other state through the spread, zeroes the factor code and all costs, and
            // still applies editMode, desc, saleType and buttons. requestAnimationFrame defers the
            // overflow check until the basket has rendered. checkDescriptionTruncation copies the
            // text into a hidden, nowrap, absolutely positioned span appended to body. If that
            // span is wider than #desc-text, it shows #toggle-description. The MutationObserver
            // reruns the check whenever the text changes, and the load listener runs it once more.
            // onToggleDescClick switches webkitLineClamp between '1' and 'unset' and swaps the
            // button text. toggleActionMenu swaps the show and hidden classes. On DOM ready, only
            // the first element whose id starts with auto-open- is clicked.
            WriteLiteral(");\r\n            }\r\n            else{                \r\n                const state = basketStore.get();                \r\n                basketStore.set({\r\n                ...state,\r\n                isInit:true,\r\n                resort:false,\r\n                factorCode: 0,\r\n                editable: editMode,\r\n                basketMode: true,\r\n                description: desc,\r\n                saleType: saleType,\r\n                actionBtn: buttons ,\r\n                serviceCost:0,\r\n                shippingCost:0,\r\n                tipCost:0,\r\n                products:[]\r\n                });\r\n            }\r\n            //setEventMaskEdit();\r\n        } else {\r\n            console.warn(\"initialBasket یک آرایه نیست.\");\r\n        }\r\n          requestAnimationFrame(() => {          \r\n          checkDescriptionTruncation();\r\n         });              \r\n } catch (e) {\r\n     console.error(\"خطا در پر کردن سبد خرید:\", e);\r\n } \r\n})();\r\nfunction checkDescriptionTruncation() {\r\n  const el = document.getElementById(\'desc-text\');\r\n  if (!el) return;\r\n\r\n  // ذخیره متن اصلی\r\n  const originalText = el.textContent;\r\n  \r\n  // یک span موقت برای اندازه\u200Cگیری ایجاد می\u200Cکنیم\r\n  const tempSpan = document.createElement(\'span\');\r\n  tempSpan.textContent = originalText;\r\n  tempSpan.style.visibility = \'hidden\';\r\n  tempSpan.style.whiteSpace = \'nowrap\';\r\n  tempSpan.style.position = \'absolute\';\r\n  document.body.appendChild(tempSpan);\r\n\r\n  // مقایسه عرض متن کامل با عرض المان اصلی\r\n  const isTruncated = tempSpan.offsetWidth > el.offsetWidth;\r\n\r\n  // تمیزکاری\r\n  document.body.removeChild(tempSpan);\r\n\r\n  // نمایش/مخفی کردن دکمه\r\n  const button = document.getElementById(\'toggle-description\');\r\n  if (button) {\r\n    button.style.display = isTruncated ? \'block\' : \'none\';\r\n  }\r\n  \r\n\r\n}\r\n\r\n// رصد تغییرات\r\nconst observer = new MutationObserver(() => {\r\n  checkDescriptionTruncation();\r\n});\r\n\r\nconst target = document.getElementById(\'desc-text\');\r\n\r\nif (target) {\r\n  observer.observe(target, {\r\n    characterData: true,\r\n    childList: true,\r\n    subtree: true\r\n  });\r\n}\r\n// فراخوانی اولیه\r\nwindow.addEventListener(\'load\', checkDescriptionTruncation);\r\n\r\nwindow.onToggleDescClick=function(){       \r\n        const descriptionText = document.querySelector(\'.description-text\');\r\n        const button = document.querySelector(\'#toggle-description\');       \r\n        if (descriptionText.style.webkitLineClamp === \'1\') {            \r\n            descriptionText.style.webkitLineClamp = \'unset\';\r\n            button.textContent = \'کمتر...\';\r\n        } else {            \r\n            descriptionText.style.webkitLineClamp = \'1\';\r\n            button.textContent = \'بیشتر...\';\r\n        }\r\n    }\r\n    \r\n     window.toggleActionMenu=function() {\r\n       const $menuPanel = $(\"#actionMenuPanel\");\r\n       const $menuBtn = $(\"#actionMenuBtn\");\r\n       \r\n       if ($menuPanel.hasClass(\"show\")) {\r\n           $menuPanel.removeClass(\"show\").addClass(\"hidden\");\r\n       } else {\r\n           $menuPanel.removeClass(\"hidden\").addClass(\"show\");\r\n       }\r\n   } \r\n   $(function(){       \r\n       const autoBtn = document.querySelector(\"[id^=\'auto-open-\']\");\r\n       if (autoBtn) {\r\n           autoBtn.click();\r\n       }\r\n   })\r\n\r\n");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
