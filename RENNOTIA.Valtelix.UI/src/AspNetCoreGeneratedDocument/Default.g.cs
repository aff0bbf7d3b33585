#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.Json;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using RENNOTIA.Valtelix.Application.Models;

    internal sealed partial class Views_Shared_Components_Basket_Default : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.Application.Models.OrderViewModel>
    {
        #pragma warning disable 1998
        private async Task DefaultAsync(List<OrderDetail> orderDetails)
        {
            var editable = Model.Order.Editable.ToString().ToLower();
            var desc = JsonSerializer.Serialize(Model.Order.Description ?? "");
            var saleType = Model.Order.SaleType.HasValue ? (int)Model.Order.SaleType : -1;
            var buttons = JsonSerializer.Serialize(Model.Order.ActionButtons?.Select(x => (int)x) ?? new int[0]);
            var tableCode = JsonSerializer.Serialize(Model.Order.TableCode);
            var pagerNo = JsonSerializer.Serialize(Model.Order.PagerNo);
            var guestCount = JsonSerializer.Serialize(Model.Order.GuestCount);
            var zoneCode = JsonSerializer.Serialize(Model.Order.ZoneCode);
            var zoneName = JsonSerializer.Serialize(Model.Order.ZoneName);
            var shippingCost = JsonSerializer.Serialize(Model.Order.ShippingCost);
            var customerCode = JsonSerializer.Serialize(Model.Order.CustomerCode);
            var name = JsonSerializer.Serialize(Model.Order.CustomerName);

            WriteLiteral(@"
import { basketStore, addProductsToBasket, customerStore, tableStore, pagerStore, guestStore, applyTotalDiscountToBasket, setOrRemoveServiceCostToBasket } from '/js/restaurant/store/basketmanger/basketstore.js'
import MessageRouter from '/js/MessageRouter.js'
const initialBasket = ");
            Write(Html.Raw(Newtonsoft.Json.JsonConvert.SerializeObject(orderDetails.Select(item => {
                long i = item.Code;
                bool j = item.IsPrimary;
                var k = new {
                    GuestTitle = 0,
                    GuestNo = 0,
                    GuestTitleText = "شخص اصلی",
                    GuestName = "مهمان",
                    AutoOpenModifier = 0
                };
                long q = item.ProductCode;
                string s = item.ProductName;
                decimal t = item.Qty;
                decimal v = item.Qty > 0 ? item.NetPrice : 0;
                decimal y = item.Discount;
                decimal aa = item.Qty != 0 ? item.SumPrice / item.Qty : 0;
                decimal @do = item.TotalTaxInLine;
                decimal dt = item.TotalTollInLine;
                bool x = false;
                long ex = item.RowNo;
                string fi = item.Summary;
                long? gr = item.StoreCode;
                string hg = item.StoreName;
                var id = item.Modifiers?.Select(mod => new
                {
                    mod.Code,
                    mod.Name,
                    mod.Price
                }).ToArray();
                object[] g = id;
                return new
                {
                    i,
                    j,
                    k,
                    q,
                    s,
                    t,
                    v,
                    y,
                    aa,
                    @do,
                    dt,
                    x,
                    ex,
                    fi,
                    gr,
                    hg,
                    g = g ?? new object[0],
                    oc_autoOpen = item.HasAutoOpenModifier,
                    pr = 99
                };
            }), new Newtonsoft.Json.JsonSerializerSettings { StringEscapeHandling = Newtonsoft.Json.StringEscapeHandling.EscapeHtml }
            )));
            WriteLiteral(@";

(() => {
    try {
        if (Array.isArray(initialBasket)) {
            var editMode = """);
            Write(editable);
            WriteLiteral(@""" === ""true"";
            var desc = ");
            Write(Html.Raw(desc));
            WriteLiteral(@";
            let saleType = ");
            Write(saleType);
            WriteLiteral(";\r\n            let buttons = ");
            Write(Html.Raw(buttons));
            WriteLiteral(";\r\n            let tableCode = ");
            Write(Html.Raw(tableCode));
            WriteLiteral(";\r\n            let pagerNo = ");
            Write(Html.Raw(pagerNo));
            WriteLiteral(";\r\n            let guestCount = ");
            Write(Html.Raw(guestCount));
            WriteLiteral(";\r\n            let zoneCode = ");
            Write(Html.Raw(zoneCode));
            WriteLiteral(";\r\n            let zoneName = ");
            Write(Html.Raw(zoneName));
            WriteLiteral(";\r\n            let shippingCost = ");
            Write(Html.Raw(shippingCost));
            WriteLiteral(@";
            tableStore.set({ tableCode: tableCode });
            pagerStore.set({ pagerNo: pagerNo });
            guestStore.set({ guestCount: guestCount });
            let customerCode = ");
            Write(Html.Raw(customerCode));
            WriteLiteral(";\r\n            let name = ");
            Write(Html.Raw(name));
            WriteLiteral(@";
            const current = customerStore.get();
            const parsedCustomerCode = parseInt(customerCode);
            if (!Number.isNaN(parsedCustomerCode) && parsedCustomerCode != 0) {
                customerStore.set({
                    ...current,
                    name: name,
                    code: parsedCustomerCode,
                    zoneCode: zoneCode,
                    zoneName: zoneName,
                    shippingCost: shippingCost
                });
            }
            var isServiceCostApplied = $('#chkRemoveTransportCost').is(':checked');
            if (initialBasket.length > 0) {
                initialBasket[initialBasket.length - 1].isLast = true;
                // addProductsToBasket(initialBasket, ");
            Write(Model.Order.FactorCode);
            WriteLiteral(", ");
            Write(Model.Order.ReserveCode);
            WriteLiteral(", editMode, true, true, false, desc, saleType, buttons, ");
            Write(Model.Order?.Summaries?.ServiceFee);
            WriteLiteral(", ");
            Write(Model.Order?.Summaries?.DeliveryFee);
            WriteLiteral(", ");
            Write(Model.Order?.Summaries?.Tip);
            WriteLiteral(@");
                addProductsToBasket(
                    initialBasket,
                    ");
            Write(Model.Order.FactorCode);
            WriteLiteral(",\r\n                    ");
            Write(Model.Order.ReserveCode);
            WriteLiteral(@",
                    editMode,
                    true,
                    true,
                    false,
                    desc,
                    saleType,
                    buttons,
                    ");
            Write(Model.Order?.Summaries?.ServiceFee ?? 0);
            WriteLiteral(",\r\n                    ");
            Write(Model.Order?.Summaries?.DeliveryFee ?? 0);
            WriteLiteral(",\r\n                    ");
            Write(Model.Order?.Summaries?.Tip ?? 0);
            WriteLiteral(@",
                    null,
                    !isServiceCostApplied
                );
                // setOrRemoveServiceCostToBasket(!isServiceCostApplied);
            } else {
                const state = basketStore.get();
                basketStore.set({
                    ...state,
                    isInit: true,
                    resort: false,
                    factorCode: 0,
                    editable: editMode,
                    basketMode: true,
                    description: desc,
                    saleType: saleType,
                    actionBtn: buttons,
                    serviceCost: 0,
                    shippingCost: 0,
                    tipCost: 0,
                    products: [],
                    removeServiceCost: !isServiceCostApplied
                });
            }
        } else {
            console.warn(""initialBasket یک آرایه نیست."");
        }
        requestAnimationFrame(() => {
            checkDescriptionTruncation();");
            WriteLiteral(@"
        });
    } catch (e) {
        console.error(""خطا در پر کردن سبد خرید:"", e);
    }
})();

function checkDescriptionTruncation() {
    const el = document.getElementById('desc-text');
    if (!el) return;

    const originalText = el.textContent;
    const tempSpan = document.createElement('span');
    tempSpan.textContent = originalText;
    tempSpan.style.visibility = 'hidden';
    tempSpan.style.whiteSpace = 'nowrap';
    tempSpan.style.position = 'absolute';
    document.body.appendChild(tempSpan);

    const isTruncated = tempSpan.offsetWidth > el.offsetWidth;
    document.body.removeChild(tempSpan);

    const button = document.getElementById('toggle-description');
    if (button) {
        button.style.display = isTruncated ? 'block' : 'none';
    }
}

const observer = new MutationObserver(() => {
    checkDescriptionTruncation();
});
const target = document.getElementById('desc-text');
if (target) {
    observer.observe(target, {
        characterData: true,
        childList: true,
        subtree: true
    });
}
window.addEventListener('load', checkDescriptionTruncation);

window.onToggleDescClick = function () {
    const descriptionText = document.querySelector('.description-text');
    const button = document.querySelector('#toggle-description');
    if (descriptionText.style.webkitLineClamp === '1') {
        descriptionText.style.webkitLineClamp = 'unset';
        button.textContent = 'کمتر...';
    } else {
        descriptionText.style.webkitLineClamp = '1';
        button.textContent = 'بیشتر...';
    }
};

function normalizeBasketDiscountNumber(s) {
    return (s || '').toString().replace(/,/g, '').replace(/٬/g, '')
        .replace(/[۰-۹]/g, function (d) { return '۰۱۲۳۴۵۶۷۸۹'.indexOf(d); })
        .replace(/[٠-٩]/g, function (d) { return '٠١٢٣٤٥٦٧٨٩'.indexOf(d); })
        .trim();
}
function getBasketDiscountDisplay() {
    var $view = $('#basketDiscountView').first();
    var el = $view.length ? $view.find('[data-basket-target=""totalDiscount""]')[0] : null;
    return el || document.querySelector('[data-basket-target=""totalDiscount""]');
}

window.showBasketDiscountEdit = function () {
    const $modal = $(""#basketDiscountModal"");
    // $modal.appendTo(document.body);
    const input = $modal.find('input[name=""totalDiscountInput""]')[0];
    const unit = $modal.find('#basketDiscountUnit')[0];
    const display = getBasketDiscountDisplay();
    const current = normalizeBasketDiscountNumber(display ? display.textContent : '');
    input.value = current === '' || current === '0' ? '0' : current;
    unit.style.display = 'none';
    $modal.modal('show');
    $modal.off('shown.bs.modal').on('shown.bs.modal', function () {
        input.focus();
        input.select();
    });
    $('.modal-backdrop').last().css({
        'z-index': '1001',
        'background': 'rgba(35, 35, 35, .54)',
        'position': 'fixed',
        'top': '0',
        'left': '0',
        'width': '100%',
        'height': '100%',
    });
};

window.confirmBasketDiscount = function () {
    const $modal = $(""#basketDiscountModal"");
    const input = $modal.find('input[name=""totalDiscountInput""]')[0];
    const unit = $modal.find('#basketDiscountUnit')[0];
    const display = getBasketDiscountDisplay();
    const $view = $('#basketDiscountView').first();
    const currencyName = ($view.length ? $view.find('#basketDiscountCurrencyName')[0] : null) || document.getElementById('basketDiscountCurrencyName');
    const val = +normalizeBasketDiscountNumber(input.value) || 0;
    if (display) display.textContent = val.toLocaleString('en');
    if (currencyName) currencyName.textContent = val <= 100 ? 'درصد' : 'ریال';
    unit.style.display = 'none';
    $('.modal-backdrop').last().hide();
    $modal.modal('hide');
    applyTotalDiscountToBasket(val);
};

window.removeServiceCostFromBasketHandler = function (){
    debugger;
    var serviceCostDetails = getServiceCostDetails();
    if(serviceCostDetails.IsForce){
        $(""#isServiceCostRemoved"").val(false);
        setOrRemoveServiceCostToBasket(false);
        return;
    }
    const isChecked = $('#chkRemoveTransportCost').is(':checked');
    $(""#isServiceCostRemoved"").val(!isChecked);
    setOrRemoveServiceCostToBasket(!isChecked);
}

function getServiceCostDetails(){
    return JSON.parse($(""#ServiceCostDetails"").val());
}

window.cancelBasketDiscount = function () {
    const $modal = $(""#basketDiscountModal"");
    const input = $modal.find('input[name=""totalDiscountInput""]')[0];
    const unit = $modal.find('#basketDiscountUnit')[0];
    input.value = '0';
    unit.style.display = 'none';
    $modal.modal('hide');
};

window.onBasketDiscountInput = function () {
    const $modal = $(""#basketDiscountModal"");
    const unit = $modal.find('#basketDiscountUnit')[0];
    const val = normalizeBasketDiscountNumber($modal.find('input[name=""totalDiscountInput""]').val());
    if (val === '' || val === '0') {
        unit.style.display = 'none';
    } else {
        unit.style.display = 'inline';
        unit.textContent = (+val <= 100) ? 'درصد' : 'ریال';
    }
};

window.toggleActionMenu = function () {
    const $menuPanel = $(""#actionMenuPanel"");
    const $menuBtn = $(""#actionMenuBtn"");
    if ($menuPanel.hasClass(""show"")) {
        $menuPanel.removeClass(""show"").addClass(""hidden"");
    } else {
        $menuPanel.removeClass(""hidden"").addClass(""show"");
    }
};

$(function () {
    const autoBtn = document.querySelector(""[id^='auto-open-']"");
    if (autoBtn) {
        autoBtn.click();
    }

    window.refreshDiscountEditButton = function () {
        const $btn = $('#btnEditDiscount');
        if (!$btn.length) return;
        const hasItems = $('.order-list-body .item:not([hidden])').length > 0;
        $btn.toggle(hasItems);
    };

    window.refreshDiscountEditButton();

    const $body = $('.order-list-body');
    if ($body.length) {
        const observer = new MutationObserver(function () {
            window.refreshDiscountEditButton();
        });
        observer.observe($body[0], { childList: true, subtree: true });
    }
});
");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
