/*
 * Builds a flat list of SystemMenuDto entries that together describe a three-level navigation menu
 * for the Meldevik sale system, and returns it inside a BaseCommandResponse. Before building
 * anything it asks the mediator for every document type, so that invoice entries can put the
 * matching document type code into their URLs. Each entry points to its parent through ParentID:
 * five main sections hang off ParentID 1000, header groups hang off a section, and clickable pages
 * hang off a header. Every caption goes through ITranslate, and each page entry carries a relative
 * route in Href and a GhId string. The handler holds no state between calls apart from its two
 * injected services.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries
{
    /// <summary>
    /// Handles GetOnlineMeldevikMenuQuery and answers with the same response type that
    /// GetMelroriaMenuQuery declares.
    /// </summary>
    internal sealed class GetOnlineMeldevikMenuQueryHandler : IRequestHandler<GetOnlineMeldevikMenuQuery, BaseCommandResponse<IEnumerable<SystemMenuDto>>>
    {
        /// <summary>
        /// Turns each Persian source caption passed to GetValue into the caption that is shown.
        /// </summary>
        private readonly ITranslate _translate;
        /// <summary>
        /// Used here only to fetch the document type list that the invoice entries depend on.
        /// </summary>
        private readonly IMediator _mediator;

        public GetOnlineMeldevikMenuQueryHandler(ITranslate translate, IMediator mediator)
        {
            _translate = translate;
            _mediator = mediator;
        }

        /// <summary>
        /// Reads nothing from the request, so the result depends only on the document type list and
        /// the translations. The cancellation token reaches only the document type query.
        /// </summary>
        public async Task<BaseCommandResponse<IEnumerable<SystemMenuDto>>> Handle(GetOnlineMeldevikMenuQuery request, CancellationToken cancellationToken)
        {
            // The tree is stored flat: hierarchy lives only in ParentID. Each parent is appended
            // before its children, so the returned order is a depth-first walk of the menu.
            var lst = new List<SystemMenuDto>();

            // Reads Data.Result with no null check, so a response whose Data is null throws
            // NullReferenceException before any entry is built.
            var documentTypeList = (await _mediator.Send(new GetAllDocumentTypeQuery(), cancellationToken)).Data.Result;

            // Each of these picks the first document type whose ParentCode equals the enum's
            // integer from ToInt(-1). FirstOrDefault yields null when nothing matches, and the
            // pre-invoice entry guards against that with ?. and ?? 0.
            DocumentTypeDto documentType_PreInvoice = documentTypeList.Where(c => c.ParentCode == DocumentTypeParent.PreInvoice.ToInt(-1)).FirstOrDefault();
            DocumentTypeDto documentType_Invoice = documentTypeList.Where(c => c.ParentCode == DocumentTypeParent.Sale.ToInt(-1)).FirstOrDefault();
            DocumentTypeDto documentType_Purchase = documentTypeList.Where(c => c.ParentCode == DocumentTypeParent.Purchase.ToInt(-1)).FirstOrDefault();
            DocumentTypeDto documentType_ReturnInvoice = documentTypeList.Where(c => c.ParentCode == DocumentTypeParent.ReturnSale.ToInt(-1)).FirstOrDefault();
            DocumentTypeDto documentType_ReturnPurchase = documentTypeList.Where(c => c.ParentCode == DocumentTypeParent.ReturnPurchase.ToInt(-1)).FirstOrDefault();

            // کالا و انبار
            lst.Add(new SystemMenuDto() 
            { 
                ID = 1,
                Caption = _translate.GetValue("کالا"), 
                IsMain = true, 
                IconId = 1,
                ParentID = 1000
            });
            {
                // The bare braces around each group are plain C# blocks that only mirror the
                // nesting and change nothing at run time. Header IDs are the section ID times ten
                // plus a position, so 11 sits under 1, and leaves repeat the pattern, so 111 sits
                // under 11.
                lst.Add(new SystemMenuDto()
                {
                    ID = 11,
                    Caption = _translate.GetValue("تعاریف پایه"),
                    ParentID = 1,
                    IsHeader = true
                });
                {
                    // Leaf entries have a relative route in Href, open in a tab, and carry a GhId
                    // of the form N_Web_Meldevik_ followed by a name. Headers and main sections
                    // set none of these.
                    lst.Add(new SystemMenuDto()
                    {
                        ID = 111,
                        Caption = _translate.GetValue("واحد سنجش کالا"),
                        ParentID = 11,
                        OpenInTabPage = true,
                        Href = $"Sale/UnitList",
                        GhId = "N_Web_Meldevik_Unit"
                    });

                    lst.Add(new SystemMenuDto()
                    {
                        ID = 112,
                        Caption = _translate.GetValue("گروه کالا"),
                        ParentID = 11,
                        OpenInTabPage = true,
                        Href = $"Sale/ProductGroupList2",
                        GhId = "N_Web_Meldevik_ProductGroup"
                    });

                    lst.Add(new SystemMenuDto()
                    {
                        ID = 113,
                        Caption = _translate.GetValue("تعریف کالا"),
                        ParentID = 11,
                        OpenInTabPage = true,
                        Href = $"Sale/ProductList",
                        GhId = "N_Web_Meldevik_Product"
                    });

                    lst.Add(new SystemMenuDto()
                    {
                        ID = 113,
                        Caption = _translate.GetValue("چاپ بار کد"),
                        ParentID = 11,
                        OpenInTabPage = true,
                        Href = $"Sale/Barcodeprint",
                        GhId = "N_Web_Meldevik_PrintBarcode"
                    });
                }
            }

            // روابط تجاری
            lst.Add(new SystemMenuDto() 
            { 
                ID = 2,
                Caption = _translate.GetValue("خرید و فروش"), 
                IsMain = true, 
                IconId = 2,
                ParentID = 1000
            });
            {
                // Section 2 has two headers: 21 for base definitions and 22 for operations. Each
                // header is added just before its own leaves.
                lst.Add(new SystemMenuDto() { ID = 21, Caption = _translate.GetValue("تعاریف پایه"), ParentID = 2, IsHeader = true });
                {
                    // These two pages use the General route prefix even though they sit in the
                    // sale section.
                    lst.Add(new SystemMenuDto() { ID = 211, Caption = _translate.GetValue("لیست قیمت"), ParentID = 21, OpenInTabPage = true, Href = $"General/PriceList", GhId = "N_Web_Meldevik_PriceList" });
                    lst.Add(new SystemMenuDto() { ID = 212, Caption = _translate.GetValue("لیست تخفیف"), ParentID = 21, OpenInTabPage = true, Href = $"General/DiscounList", GhId = "N_Web_Meldevik_DiscountList" });
                }

                lst.Add(new SystemMenuDto() { ID = 22, Caption = _translate.GetValue("عملیات"), ParentID = 2, IsHeader = true });
                {
                    // The list URL and the AddButton URL share the same sanadtype. For example, if
                    // the pre-invoice type's Code is 5, Href becomes Sale/FactorList?sanadtype=5
                    // with salesystemcode and parent set from the enums, and the button opens
                    // Sale/Shop2 with sanadType=5 and no parent. With no matching type, both URLs
                    // use 0.
                    lst.Add(new SystemMenuDto()
                    {
                        ID = 221,
                        Caption = _translate.GetValue("پیش فاکتور فروش"),
                        ParentID = 22,
                        OpenInTabPage = true,
                        Href = $"Sale/FactorList?sanadtype={documentType_PreInvoice?.Code ?? 0}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}&parent={DocumentTypeParent.PreInvoice.ToInt(-1)}",
                        GhId = "N_Web_Meldevik_PreInvoice",
                        AddButton = new SystemMenuAddButtonDto() { Caption = _translate.GetValue("صدور پیش فاکتور فروش"), GhId = "N_Web_Meldevik_PreInvoice", Href = $"Sale/Shop2?sanadType={documentType_PreInvoice?.Code ?? 0}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}", OpenInTabPage = true }
                    });

                    // The list is searched again with First rather than through the variables
                    // found above. First throws InvalidOperationException when no document type
                    // has the Sale parent code, which stops the whole menu from being built.
                    lst.Add(new SystemMenuDto()
                    {
                        ID = 222,
                        Caption = _translate.GetValue("فاکتور فروش"),
                        ParentID = 22,
                        OpenInTabPage = true,
                        Href = $"Sale/FactorList?sanadtype={documentTypeList.First(x => x.ParentCode == DocumentTypeParent.Sale.ToInt(-1)).Code}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}&parent={DocumentTypeParent.Sale.ToInt(-1)}",
                        GhId = "N_Web_Meldevik_Sale",
                        AddButton = new SystemMenuAddButtonDto() { Caption = _translate.GetValue("صدور فاکتور فروش"), GhId = "N_Web_Meldevik_Sale", Href = $"Sale/Shop2?sanadType={documentTypeList.First(x => x.ParentCode == DocumentTypeParent.Sale.ToInt(-1)).Code}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}", OpenInTabPage = true }
                    });

                    // Like the sale entry, this throws if no ReturnSale document type exists,
                    // because both URLs use First.
                    lst.Add(new SystemMenuDto()
                    {
                        ID = 223,
                        Caption = _translate.GetValue("فاکتور مرجوعی فروش"),
                        ParentID = 22,
                        OpenInTabPage = true,
                        Href = $"Sale/FactorList?sanadtype={documentTypeList.First(x => x.ParentCode == DocumentTypeParent.ReturnSale.ToInt(-1)).Code}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}&parent={DocumentTypeParent.ReturnSale.ToInt(-1)}",
                        GhId = "N_Web_Meldevik_ReturnSale",
                        AddButton = new SystemMenuAddButtonDto() { Caption = _translate.GetValue("صدور فاکتور مرجوعی فروش"), GhId = "N_Web_Meldevik_ReturnSale", Href = $"Sale/Shop2?sanadType={documentTypeList.First(x => x.ParentCode == DocumentTypeParent.ReturnSale.ToInt(-1)).Code}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}", OpenInTabPage = true }
                    });

                    // Also relies on First, so a missing Purchase document type aborts the handler
                    // with an exception.
                    lst.Add(new SystemMenuDto()
                    {
                        ID = 224,
                        Caption = _translate.GetValue("فاکتور خرید"),
                        ParentID = 22,
                        OpenInTabPage = true,
                        Href = $"Sale/FactorList?sanadtype={documentTypeList.First(x => x.ParentCode == DocumentTypeParent.Purchase.ToInt(-1)).Code}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}&parent={DocumentTypeParent.Purchase.ToInt(-1)}",
                        GhId = "N_Web_Meldevik_Purchase",
                        AddButton = new SystemMenuAddButtonDto() { Caption = _translate.GetValue("صدور فاکتور خرید"), GhId = "N_Web_Meldevik_Purchase", Href = $"Sale/Shop2?sanadType={documentTypeList.First(x => x.ParentCode == DocumentTypeParent.Purchase.ToInt(-1)).Code}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}", OpenInTabPage = true }
                    });

                    // Uses FirstOrDefault with ?.Code ?? 0, so a missing ReturnPurchase type gives
                    // sanadtype=0 in both URLs instead of throwing.
                    lst.Add(new SystemMenuDto()
                    {
                        ID = 225,
                        Caption = _translate.GetValue("فاکتور مرجوعی خرید"),
                        ParentID = 22,
                        OpenInTabPage = true,
                        Href = $"Sale/FactorList?sanadtype={documentTypeList.FirstOrDefault(x => x.ParentCode == DocumentTypeParent.ReturnPurchase.ToInt(-1))?.Code ?? 0}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}&parent={DocumentTypeParent.ReturnPurchase.ToInt(-1)}",
                        GhId = "N_Web_Meldevik_ReturnPurchase",
                        AddButton = new SystemMenuAddButtonDto() { Caption = _translate.GetValue("صدور فاکتور مرجوعی خرید"), GhId = "N_Web_Meldevik_ReturnPurchase", Href = $"Sale/Shop2?sanadType={documentTypeList.FirstOrDefault(x => x.ParentCode == DocumentTypeParent.ReturnPurchase.ToInt(-1))?.Code ?? 0}&salesystemcode={SaleSystemType.Meldevik.ToInt(-1)}", OpenInTabPage = true }

                    });
                }
            }

            // دریافت و پرداخت
            lst.Add(new SystemMenuDto() 
            { 
                ID = 3,
                Caption = _translate.GetValue("دریافت پرداخت"), 
                IsMain = true, 
                IconId = 3,
                ParentID = 1000
            });
            {
                // Section 3 gathers the treasury definition pages, all routed under the Treasury
                // prefix.
                lst.Add(new SystemMenuDto() { ID = 31, Caption = _translate.GetValue("تعاریف پایه"), ParentID = 3, IsHeader = true });
                {
                    lst.Add(new SystemMenuDto() { ID = 311, Caption = _translate.GetValue("تعریف بانک"), ParentID = 31, OpenInTabPage = true, Href = $"Treasury/BankAccountList", GhId = "N_Web_Meldevik_BankAccount" });
                    lst.Add(new SystemMenuDto() { ID = 312, Caption = _translate.GetValue("تعریف کارتخوان"), ParentID = 31, OpenInTabPage = true, Href = $"Treasury/POSList", GhId = "N_Web_Meldevik_Pos" });
                    lst.Add(new SystemMenuDto() { ID = 313, Caption = _translate.GetValue("تعریف صندوق"), ParentID = 31, OpenInTabPage = true, Href = $"Treasury/CashdeskList", GhId = "N_Web_Meldevik_CashDesk" });
                    lst.Add(new SystemMenuDto() { ID = 314, Caption = _translate.GetValue("تعریف بابت های دریافت و پرداخت"), ParentID = 31, OpenInTabPage = true, Href = $"Treasury/CashFlowList", GhId = "N_Web_Meldevik_CashFlow" });
                }

                lst.Add(new SystemMenuDto() { ID = 32, Caption = _translate.GetValue("عملیات"), ParentID = 3, IsHeader = true });
                {
                    // The type query value tells receipts (1) from payments (2) on both the list
                    // page and the save page. The list adds shopmode=1, while the save page gets
                    // only the type. The entry and its button share one GhId.
                    lst.Add(new SystemMenuDto() { ID = 321, Caption = _translate.GetValue("لیست دریافت ها"), ParentID = 32, OpenInTabPage = true, Href = $"Treasury/TreasuryPayReceiveList?type=1&shopmode=1", GhId = "N_Web_Meldevik_Receive", AddButton = new SystemMenuAddButtonDto() { Caption = _translate.GetValue("دریافت"), GhId = "N_Web_Meldevik_Receive", Href = $"Treasury/ShopPayReceiveSave?type=1", OpenInTabPage = true } });
                    lst.Add(new SystemMenuDto() { ID = 322, Caption = _translate.GetValue("لیست پرداخت ها"), ParentID = 32, OpenInTabPage = true, Href = $"Treasury/TreasuryPayReceiveList?type=2&shopmode=1", GhId = "N_Web_Meldevik_Payment", AddButton = new SystemMenuAddButtonDto() { Caption = _translate.GetValue("پرداخت"), GhId = "N_Web_Meldevik_Payment", Href = $"Treasury/ShopPayReceiveSave?type=2", OpenInTabPage = true } });
                }
            }

            // عمومی
            lst.Add(new SystemMenuDto() 
            { 
                ID = 4,
                Caption = _translate.GetValue("عمومی"), 
                IsMain = true, 
                IconId = 4,
                ParentID = 1000
            });
            {
                // Section 4 has a single header, 41, whose three leaves use the General route
                // prefix.
                lst.Add(new SystemMenuDto() { ID = 41, Caption = _translate.GetValue("تعاریف پایه"), ParentID = 4, IsHeader = true });
                {
                    lst.Add(new SystemMenuDto() { ID = 411, Caption = _translate.GetValue("گروه مخاطبین"), ParentID = 41, OpenInTabPage = true, Href = $"General/AccountGroupList", GhId = "N_Web_Meldevik_AudienceGroup" });
                    lst.Add(new SystemMenuDto() { ID = 412, Caption = _translate.GetValue("لیست مخاطبین"), ParentID = 41, OpenInTabPage = true, Href = $"General/AudienceList", GhId = "N_Web_Meldevik_Audience" });
                    lst.Add(new SystemMenuDto() { ID = 413, Caption = _translate.GetValue("کاربران"), ParentID = 41, OpenInTabPage = true, Href = $"General/UserList", GhId = "N_Web_Meldevik_User" });
                }
            }

            // گزارشات
            lst.Add(new SystemMenuDto() 
            { 
                ID = 5,
                Caption = _translate.GetValue("گزارشات"), 
                IsMain = true, 
                IconId = 5,
                ParentID = 1000
            });
            {
                // The header and its first leaf reuse the section's own caption key, so all three
                // show the same translated text.
                lst.Add(new SystemMenuDto() { ID = 51, Caption = _translate.GetValue("گزارشات"), ParentID = 5, IsHeader = true });
                {
                    // Two report pages sit under the Meldevik route prefix, while the user summary
                    // page uses Sale.
                    lst.Add(new SystemMenuDto() { ID = 511, Caption = _translate.GetValue("گزارشات"), ParentID = 51, OpenInTabPage = true, Href = $"Meldevik/ReportMeldevik", GhId = "N_Web_Meldevik_Report" });
                    lst.Add(new SystemMenuDto() { ID = 512, Caption = _translate.GetValue("عملکرد کاربر"), ParentID = 51, OpenInTabPage = true, Href = $"Sale/ShopUserSummary", GhId = "N_Web_Meldevik_UserSummary" });
                    lst.Add(new SystemMenuDto() { ID = 513, Caption = _translate.GetValue("موجودی کالا"), ParentID = 51, OpenInTabPage = true, Href = $"Meldevik/InventoryBalanceReport", GhId = "N_Web_Meldevik_BalanceReport" });
                    lst.Add(new SystemMenuDto() { ID = 514, Caption = _translate.GetValue("گردش کالا"), ParentID = 51, OpenInTabPage = true, Href = $"Meldevik/InventoryMovementReport", GhId = "N_Web_Meldevik_MovementReport" });
                }
            }

            // Only Data is set, so every other property of the response keeps its default. No
            // failure response is produced here; a problem surfaces only as an exception from the
            // lookups above.
            return new BaseCommandResponse<IEnumerable<SystemMenuDto>>()
            {
                Data = lst,
            };
        }
    }
}
