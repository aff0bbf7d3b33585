/*
 * Builds the whole application menu as one flat, ordered list of MenuModel entries that the rest
 * of MenuBar can turn into a tree. It first sends a single MediatR query for sale document types.
 * It then adds fixed sections for accounting, treasury, buy and sell, warehouse, payroll,
 * production, general, reports, online store, tax and messaging. Inside the buy and sell section,
 * ten loops turn each fetched type into one list entry with an add button. Some entries depend on
 * app settings (Wallet, IsDemo) or on the module codes in the current login from the token helper.
 * Each entry carries an access key in GhId, and per-type entries also carry a code-specific key in
 * GhIdByCode.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.UI.Models;

namespace RENNOTIA.Valtelix.UI.Utils
{
    public partial class MenuBar
    {
        /// <summary>
        /// Builds the full menu as a flat list in which each entry points to its parent through
        /// ParentID. Main sections hang under 1000, headers under their section, and items under
        /// their header. Sale document types are fetched once, and one entry is added per
        /// configured type in every trade and shop group.
        /// </summary>
        private async Task<List<MenuModel>> IxrevikMenu()
        {
            // Only sale-related document types are requested (IsSale = true), and this single
            // result feeds all ten document groups and the POS entry below. If Data or Result
            // comes back null, the menu build throws here before any entry is added.
            var documentTypes = (await _mediator.Send(new GetDocumentTypeItemsQuery() { IsSale = true })).Data.Result;

            // All entries are gathered in this single list, and nesting comes only from ParentID.
            List<MenuModel> sbMenu = [];
            //----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 10, Caption = _translate.Accounting, IsMain = true, IconId = 10, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 11, Caption = _translate.InformationBase, ParentID = 10, IsHeader = true });
            // An entry without IsHeader or IsMain is a clickable item. GhId is the access key
            // checked for it, and Href is the relative path it opens.
            sbMenu.Add(new MenuModel { ID = 111, Caption = _translate.DefinHeading, IconId = 111, ParentID = 11, OpenInTabPage = true, GhId = "N_Web_sarfasl", Href = "Accounting/HeadingsList" });
            // The tafsil groups entry is the second item under information base header 11. Like
            // its neighbours it opens in a tab page and has no add button, so only its list page
            // is reachable from here.
            sbMenu.Add(new MenuModel { ID = 112, Caption = _translate.DefinTafsils, IconId = 112, ParentID = 11, OpenInTabPage = true, GhId = "N_Web_tafsil", Href = "Accounting/TafsilGroupList" });
            // Standard descriptions are the third item under header 11. Their icon 113 is also
            // used by the currency exchange entry that follows.
            sbMenu.Add(new MenuModel { ID = 113, Caption = _translate.DescripAccountingStandard, IconId = 113, ParentID = 11, OpenInTabPage = true, GhId = "N_Web_summery_hesab", Href = "Accounting/StandardDescriptionList" });
            // This entry reuses icon 113 from the standard descriptions entry.
            sbMenu.Add(new MenuModel { ID = 114, Caption = _translate.CurrencyExchange, IconId = 113, ParentID = 11, OpenInTabPage = true, GhId = "N_Web_TasiArz", Href = "Accounting/CurrencyConquest" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 12, Caption = _translate.Operation, ParentID = 10, IsHeader = true });
            // The opening document uses the same invoice list and save pages as ordinary
            // documents, told apart only by type=2 in the query string.
            sbMenu.Add(new MenuModel
            {
                ID = 121,
                Caption = _translate.AccountingOpeningManualDocument,
                IconId = 121,
                ParentID = 12,
                GhId = "N_Web_SanadFirstHs",
                OpenInTabPage = true,
                Href = "Accounting/InvoiceList?type=2",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 121,
                    Caption = _translate.IssuanceAccountingOpeningDocument,
                    GhId = "N_Web_SanadFirstHs",
                    GhIdByCode = "N_Web_SanadFirstHs_Add",
                    Href = "Accounting/InvoiceSave?type=2",
                    OpenInTabPage = true
                }
            });
            // Without a type parameter, this opens the general accounting document list and
            // editor.
            sbMenu.Add(new MenuModel
            {
                ID = 122,
                Caption = _translate.AccountingDocuments,
                IconId = 122,
                ParentID = 12,
                OpenInTabPage = true,
                GhId = "N_Web_Sanad_Hesab",
                Href = "Accounting/InvoiceList",
                AddButton = new AddButtonMenuModel { IconId = 122, Caption = _translate.IssuanceAccountingDocument, GhId = "N_Web_Sanad_Hesab", GhIdByCode = "N_Web_Sanad_Hesab_Add", Href = "Accounting/InvoiceSave", OpenInTabPage = true }
            });
            // The bank conflict entry reuses icon 122 from the accounting documents entry, and so
            // does the settlement entry after it. It has no add button, so the menu offers only
            // its list page.
            sbMenu.Add(new MenuModel { ID = 123, Caption = _translate.BankConflict, IconId = 122, ParentID = 12, OpenInTabPage = true, GhId = "N_Web_Confilect_hesabbank", Href = "Accounting/ConflictBankList" });
            // Captions passed to GetValue as literals are looked up by that literal text as the
            // key.
            sbMenu.Add(new MenuModel { ID = 124, Caption = _translate.GetValue("تسویه حساب"), IconId = 122, ParentID = 12, OpenInTabPage = true, GhId = "N_Web_InstallmentAccount", Href = "Accounting/AccountAnalysis" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 13, Caption = _translate.Management, ParentID = 10, IsHeader = true });
            // This is the first item under the accounting management header 13, and ID 134 is not
            // used.
            sbMenu.Add(new MenuModel { ID = 131, Caption = _translate.ManageAccountingDocuments, IconId = 131, ParentID = 13, OpenInTabPage = true, GhId = "N_Web_sanad_ManageHs", Href = "Accounting/InvoiceManager" });
            // Combined review opens ReportHybridBrowsing under the Accounting path. The same page
            // name appears later under Sale and under Store, so only the path prefix decides which
            // module's report opens.
            sbMenu.Add(new MenuModel { ID = 132, Caption = _translate.CombinedReviewAccounting, IconId = 132, ParentID = 13, OpenInTabPage = true, GhId = "N_Web_morror_Nh", Href = "Accounting/ReportHybridBrowsing" });
            // Step-by-step review opens ReportSteppingBrowsing, the stepping counterpart of the
            // combined review above, and has its own access key.
            sbMenu.Add(new MenuModel { ID = 133, Caption = _translate.ReviewAccoutingStepByStep, IconId = 133, ParentID = 13, OpenInTabPage = true, GhId = "N_Web_morror_hs", Href = "Accounting/ReportSteppingBrowsing" });
            // The financial year close entry keeps the header prefix 13 followed by a position
            // digit, so its ID still reads as a child of header 13 even though the position skips
            // a number.
            sbMenu.Add(new MenuModel { ID = 135, Caption = _translate.EndOfYearAccountingOperation, IconId = 135, ParentID = 13, OpenInTabPage = true, GhId = "N_Web_close_hs", Href = "Accounting/FinancialYearClose" });
            // Reference documents open as a list page in a new tab. This entry and the next one
            // keep matching ID and IconId values.
            sbMenu.Add(new MenuModel { ID = 136, Caption = _translate.ReferenceDocuments, IconId = 136, ParentID = 13, OpenInTabPage = true, GhId = "N_Web_SanadMarja", Href = "Accounting/ReferenceDocumentList" });
            // The electronic books caption is looked up from a literal key, in the same way as the
            // settlement entry under header 12.
            sbMenu.Add(new MenuModel { ID = 137, Caption = _translate.GetValue("دفاتر الکترونیکی"), IconId = 137, ParentID = 13, OpenInTabPage = true, GhId = "N_Web_CommercialBook", Href = "Accounting/CommercialBooksList" });

            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 30, Caption = _translate.Receive_Payment, IsMain = true, IconId = 30, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 31, Caption = _translate.InformationBase, ParentID = 30, IsHeader = true });
            // This is the first item under the treasury information header 31.
            sbMenu.Add(new MenuModel { ID = 311, Caption = _translate.BankAccount, IconId = 311, ParentID = 31, OpenInTabPage = true, GhId = "N_Web_hesabBank", Href = "Treasury/BankAccountList" });
            // The card reader definition opens Treasury/POSList. It is added before the optional
            // wallet entry, so when the wallet setting is on, the wallet shows between card
            // readers and cash desks.
            sbMenu.Add(new MenuModel { ID = 312, Caption = _translate.DefinCardReader, IconId = 312, ParentID = 31, OpenInTabPage = true, GhId = "N_Web_kartKhan", Href = "Treasury/POSList" });
            // The wallet entry appears only when the Wallet app setting is on. Its GhId is empty,
            // unlike the other entries, which all carry an access key.
            if (AppConfigurationManager.AppSettings.Wallet)
                sbMenu.Add(new MenuModel { ID = 319, Caption = _translate.GetValue("کیف پول"), IconId = 319, ParentID = 31, OpenInTabPage = true, GhId = "", Href = "Treasury/WalletList" });

            // Cash desks come after the optional wallet entry. Because the list keeps insertion
            // order, the wallet's place in the menu depends on it being added just before this
            // line.
            sbMenu.Add(new MenuModel { ID = 313, Caption = _translate.DefinTreasuryCashDesk, IconId = 313, ParentID = 31, OpenInTabPage = true, GhId = "N_Web_sandog", Href = "Treasury/CashdeskList" });
            // The cheque book definition uses icon 314, and the income and cost type entries below
            // reuse that icon.
            sbMenu.Add(new MenuModel { ID = 314, Caption = _translate.DefinCheckBook, IconId = 314, ParentID = 31, OpenInTabPage = true, GhId = "N_Web_dastehchek", Href = "Treasury/ChequeList" });
            // Income types reuse icon 314 from the cheque book entry but have their own access key
            // and list page.
            sbMenu.Add(new MenuModel { ID = 315, Caption = _translate.IncomeTypes, IconId = 314, ParentID = 31, OpenInTabPage = true, GhId = "N_Web_DaramadType", Href = "Treasury/IncomeList" });
            // Cost types also use icon 314 and sit next to income types under header 31.
            sbMenu.Add(new MenuModel { ID = 316, Caption = _translate.CostTypes, IconId = 314, ParentID = 31, OpenInTabPage = true, GhId = "N_Web_hazineh_type", Href = "Treasury/CostList" });
            // The funder entry is added before the module-dependent entry below, so when that
            // entry appears it always comes last in header 31.
            sbMenu.Add(new MenuModel { ID = 318, Caption = _translate.Funder, IconId = 318, ParentID = 31, OpenInTabPage = true, GhId = "N_Web_Tankhahdar", Href = "Treasury/FundList" });
            // The payment and receipt reasons entry appears only for users whose login includes
            // module code 6. Its caption is a fixed literal and is not passed through the
            // translator.
            if (_tokenHelper.LoginInfo.Modules.Any(x => x.Code == 6))
                sbMenu.Add(new MenuModel { ID = 319, Caption = "تعریف بابت های پرداخت و دریافت", IconId = 311, ParentID = 31, OpenInTabPage = true, GhId = "N_Web_CashFlow", Href = "Treasury/CashFlowList" });

            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 32, Caption = _translate.ReceiveAndPayment, ParentID = 30, IsHeader = true });
            // Receipts and payments share one page, with type=1 for receipts and type=2 for
            // payments in both the list and save links.
            sbMenu.Add(new MenuModel
            {
                ID = 321,
                Caption = _translate.ReceivesList,
                IconId = 321,
                ParentID = 32,
                OpenInTabPage = true,
                GhId = "N_Web_listDaryaft",
                Href = "Treasury/TreasuryPayReceiveList?type=1",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 321,
                    Caption = _translate.Receive,
                    GhId = "N_Web_listDaryaft",
                    GhIdByCode = "N_Web_listDaryaft_Add",
                    Href = "Treasury/TreasuryPayReceiveSave?type=1",
                    OpenInTabPage = true
                }
            });
            // The payments entry mirrors the receipts entry above, with its own ID, icon, captions
            // and access keys. Its add button's GhIdByCode adds the _Add suffix to the list key.
            sbMenu.Add(new MenuModel
            {
                ID = 322,
                Caption = _translate.PaymentsList,
                IconId = 322,
                ParentID = 32,
                OpenInTabPage = true,
                GhId = "N_Web_listPardakht",
                Href = "Treasury/TreasuryPayReceiveList?type=2",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 322,
                    Caption = _translate.Payment,
                    GhId = "N_Web_listPardakht",
                    GhIdByCode = "N_Web_listPardakht_Add",
                    Href = "Treasury/TreasuryPayReceiveSave?type=2",
                    OpenInTabPage = true
                }
            });
            // The cheque book manager entry has no add button, so only its management page opens
            // from the menu.
            sbMenu.Add(new MenuModel { ID = 323, Caption = _translate.CheckBook, IconId = 323, ParentID = 32, OpenInTabPage = true, GhId = "N_Web_Daftarchek", Href = "Treasury/ChequeManager" });
            // The add button's IconId is 323, not the entry's 324.
            sbMenu.Add(new MenuModel
            {
                ID = 324,
                Caption = _translate.FundDocuments,
                IconId = 324,
                ParentID = 32,
                OpenInTabPage = true,
                GhId = "N_Web_Hs_Tankhah",
                Href = "Treasury/FundDocumentList",
                AddButton = new AddButtonMenuModel { IconId = 323, Caption = _translate.IssuanceFundDocument, GhId = "N_Web_Hs_Tankhah", GhIdByCode = "N_Web_Hs_Tankhah_Add", Href = "Treasury/FundDocumentSave", OpenInTabPage = true }
            });
            // ID 325 is skipped between fund documents and transfers.
            sbMenu.Add(new MenuModel { ID = 326, Caption = _translate.TransferBetweenCashDesks, IconId = 326, ParentID = 32, OpenInTabPage = true, GhId = "N_Web_Trs_Enteghal", Href = "Treasury/TransferDocumentList" });
            // Installments open Treasury/InstallmentList and have no add button.
            sbMenu.Add(new MenuModel { ID = 327, Caption = _translate.Installment, IconId = 327, ParentID = 32, OpenInTabPage = true, GhId = "N_Web_TsGs", Href = "Treasury/InstallmentList" });
            // This caption is looked up from a literal key. Its icon 328 is shared with the card
            // reader settlement entry that follows.
            sbMenu.Add(new MenuModel { ID = 328, Caption = _translate.GetValue("راس گیری"), IconId = 328, ParentID = 32, OpenInTabPage = true, GhId = "N_Web_Ras", Href = "Treasury/CashingCheque" });
            // This entry reuses icon 328 from the entry above.
            sbMenu.Add(new MenuModel { ID = 329, Caption = _translate.GetValue("تسویه کارتخوان"), IconId = 328, ParentID = 32, OpenInTabPage = true, GhId = "N_Web_TasviePos", Href = "Treasury/POSPassingList" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 33, Caption = _translate.Management, ParentID = 30, IsHeader = true });
            // The print cheque entry is added before 331 and 332, so it shows first even though
            // its ID is higher.
            sbMenu.Add(new MenuModel { ID = 333, Caption = _translate.PrintCheck, IconId = 333, ParentID = 33, OpenInTabPage = true, GhId = "N_Web_PerintCheck", Href = "Treasury/ChequePrint" });
            // Management of receive and payment documents follows the print cheque entry because
            // entries are listed in insertion order.
            sbMenu.Add(new MenuModel { ID = 331, Caption = _translate.ManageReceiveAndPaymentDocuments, IconId = 331, ParentID = 33, OpenInTabPage = true, GhId = "N_Web_Trs_sanadManage", Href = "Treasury/TreasuryManager" });
            // Fund document management is the last entry under treasury management header 33.
            sbMenu.Add(new MenuModel { ID = 332, Caption = _translate.ManageFundDocuments, IconId = 332, ParentID = 33, OpenInTabPage = true, GhId = "N_Web_TankhahManage", Href = "Treasury/FundManager" });

            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 20, Caption = _translate.BuyAndSell, IsMain = true, IconId = 20, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 21, Caption = _translate.InformationBase, ParentID = 20, IsHeader = true });
            // CloseAfterLoading is set to false on this and on every per-type entry. Most other
            // entries leave it at its default.
            sbMenu.Add(new MenuModel { ID = 211, Caption = _translate.PriceList, IconId = 211, ParentID = 21, GhId = "N_Web_Sl_ListGheymat", OpenInTabPage = true, CloseAfterLoading = false, Href = "General/PriceList" });
            // This is the discount list entry in the buy and sell information header.
            sbMenu.Add(new MenuModel { ID = 212, Caption = _translate.DiscountList, IconId = 212, ParentID = 21, GhId = "N_Web_Sl_List_Takhfif", OpenInTabPage = true, Href = "General/DiscounList" });
            // This entry uses the Sale controller, while its neighbours use General.
            sbMenu.Add(new MenuModel { ID = 213, Caption = _translate.ShoppingCenterList, IconId = 213, ParentID = 21, GhId = "N_Web_SaldeCenter", OpenInTabPage = true, Href = "Sale/ShoppingCenterList" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 22, Caption = _translate.GetValue("خرید و فروش بازرگانی"), ParentID = 20, IsHeader = true });

            // Keeps only the fetched types whose ParentCode equals the pre-invoice parent code
            // converted with TextExtensions.ToInt. The same filter runs again later for the shop
            // group, so each matching type appears once under header 22 and once under header 25.
            var list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.PreInvoice)).ToList();
            // A collapsible group entry is added only when two or more types share this parent
            // code. With exactly one type, the single entry sits straight under header 22, as
            // ParentID below shows. With none, this group adds nothing.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 221, Caption = _translate.Pre_Invoice, IconId = 221, ParentID = 22, GhId = "N_Web_PishFactor", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.PreInvoice), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) });
            // Each matching type gets one entry, numbered by its position in the filtered list.
            // That list keeps the order in which the query returned the types, because no sort is
            // applied.
            for (int i = 0; i < list.Count; i++)
            {
                // Each type's name and code are read once and shared by the list entry and its add
                // button.
                string caption = list[i].Name;
                // The code is written into both links as the sanadtype value and into both access
                // keys. For example, a type with code 7 gets GhIdByCode N_Web_PishFactor_7 and add
                // key N_Web_PishFactor_Add7.
                long documentTypeCode = list[i].Code;

                // The configured type name is used as a translation key, so the caption shows the
                // translated value of that name.
                caption = _translate.GetValue(caption);

                // The ID is built by appending the one-based position to 221 as text and
                // converting it back, so the first type gets 2211 and the second 2212, and a tenth
                // type would get 22110. ParentID points at group 221 only when more than one type
                // matched, the same condition that added that group. The pre-invoice add button
                // passes only storeAcc, from the login's AccessStore flag, while the other trade
                // groups also pass cashDeskAcc.
                sbMenu.Add(new MenuModel
                {
                    ID = (221.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 221,
                    ParentID = list.Count != 1 ? 221 : 22,
                    GhId = "N_Web_PishFactor",
                    GhIdByCode = "N_Web_PishFactor_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.PreInvoice),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 221,
                        Caption = caption,
                        GhId = "N_Web_PishFactor",
                        GhIdByCode = "N_Web_PishFactor_Add" + documentTypeCode.ToString(),
                        Href = "Sale/FactorSave?sanadtype=" + documentTypeCode.ToString() + "&storeAcc=" + (_tokenHelper.LoginInfo.AccessStore ? "1" : "0"),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.PreInvoice),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade)
                });
            }
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale)).ToList();
            // This follows the same rule as the pre-invoice group: a group entry 222 appears only
            // for two or more sale types, and otherwise the sale type sits under header 22.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 222, Caption = _translate.SaleGoods, IconId = 222, ParentID = 22, GhId = "N_Web_Forosh", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) });
            // This is the same per-type loop as the pre-invoice group, over the sale types,
            // numbered 2221, 2222 and so on by list position.
            for (int i = 0; i < list.Count; i++)
            {
                // The type name read here is a translation key, and it is replaced by its
                // translated value two lines below.
                string caption = list[i].Name;
                // The type code is used for the sanadtype value in both links and as the suffix of
                // both per-type access keys.
                long documentTypeCode = list[i].Code;

                // The translated name is kept in one variable so that the list entry and its add
                // button show the same caption.
                caption = _translate.GetValue(caption);

                // The sale add button passes cashDeskAcc and storeAcc as 1 or 0, taken from the
                // login's AccessCashDesk and AccessStore flags. For example, a user with cash desk
                // access but no store access gets cashDeskAcc=1&storeAcc=0. ParentID is 222 when
                // several sale types exist and header 22 otherwise.
                sbMenu.Add(new MenuModel
                {
                    ID = (222.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 222,
                    ParentID = list.Count != 1 ? 222 : 22,
                    GhId = "N_Web_Forosh",
                    GhIdByCode = "N_Web_Forosh_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 222,
                        Caption = caption,
                        GhId = "N_Web_Forosh",
                        GhIdByCode = "N_Web_Forosh_Add" + documentTypeCode.ToString(),
                        Href = "Sale/FactorSave?sanadtype=" + documentTypeCode.ToString() + "&cashDeskAcc=" + (_tokenHelper.LoginInfo.AccessCashDesk ? "1" : "0") + "&storeAcc=" + (_tokenHelper.LoginInfo.AccessStore ? "1" : "0"),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade)
                });
            }
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Purchase)).ToList();
            // A purchase group entry 223 is added only for two or more purchase types.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 223, Caption = _translate.BuyGoods, IconId = 223, ParentID = 22, GhId = "N_Web_Kharid", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Purchase), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) });
            // Purchase types are numbered 2231, 2232 and so on, in the order the query returned
            // them.
            for (int i = 0; i < list.Count; i++)
            {
                // The name read here is a translation key, not the final caption.
                string caption = list[i].Name;
                // The purchase type code becomes the sanadtype value and the per-type suffix of
                // both access keys.
                long documentTypeCode = list[i].Code;
                // The translated name becomes the caption of both the purchase list entry and its
                // add button.
                caption = _translate.GetValue(caption);

                // Purchase entries hang under group 223 when several purchase types exist, and
                // straight under trade header 22 otherwise. Like the sale group, the add button
                // carries both the cash desk and store access flags.
                sbMenu.Add(new MenuModel
                {
                    ID = (223.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 223,
                    ParentID = list.Count != 1 ? 223 : 22,
                    GhId = "N_Web_Kharid",
                    GhIdByCode = "N_Web_Kharid_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Purchase),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 223,
                        Caption = caption,
                        GhId = "N_Web_Kharid",
                        GhIdByCode = "N_Web_Kharid_Add" + documentTypeCode.ToString(),
                        Href = "Sale/FactorSave?sanadtype=" + documentTypeCode.ToString() + "&cashDeskAcc=" + (_tokenHelper.LoginInfo.AccessCashDesk ? "1" : "0") + "&storeAcc=" + (_tokenHelper.LoginInfo.AccessStore ? "1" : "0"),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Purchase),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade)
                });
            }
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnSale)).ToList();
            // A return sale group entry 224 is added only for two or more return sale types.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 224, Caption = _translate.ReturnSale, IconId = 224, ParentID = 22, GhId = "N_Web_Marji_Frosh", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnSale), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) });
            // Return sale types are numbered 2241, 2242 and so on by their position in the
            // filtered list.
            for (int i = 0; i < list.Count; i++)
            {
                // The return sale type's name is read as a translation key.
                string caption = list[i].Name;
                // The code drives the sanadtype value and the access key suffixes for this return
                // sale type.
                long documentTypeCode = list[i].Code;
                // The translated name is shared by the entry and its add button.
                caption = _translate.GetValue(caption);

                // Each return sale entry links to Sale/FactorList with parent set to the return
                // sale parent code, the same code used to select the type above. It falls back to
                // header 22 when it is the only return sale type.
                sbMenu.Add(new MenuModel
                {
                    ID = (224.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 224,
                    ParentID = list.Count != 1 ? 224 : 22,
                    GhId = "N_Web_Marji_Frosh",
                    GhIdByCode = "N_Web_Marji_Frosh_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnSale),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 224,
                        Caption = caption,
                        GhId = "N_Web_Marji_Frosh",
                        GhIdByCode = "N_Web_Marji_Frosh_Add" + documentTypeCode.ToString(),
                        Href = "Sale/FactorSave?sanadtype=" + documentTypeCode.ToString() + "&cashDeskAcc=" + (_tokenHelper.LoginInfo.AccessCashDesk ? "1" : "0") + "&storeAcc=" + (_tokenHelper.LoginInfo.AccessStore ? "1" : "0"),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnSale),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade)
                });
            }
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnPurchase)).ToList();
            // A return purchase group entry 225 is added only for two or more such types.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 225, Caption = _translate.ReturnBuy, IconId = 225, ParentID = 22, GhId = "N_Web_Marjo_Kharid", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnPurchase), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) });
            // Return purchase types are numbered 2251, 2252 and so on by list position.
            for (int i = 0; i < list.Count; i++)
            {
                // The caption starts empty and is replaced by the type name and then its
                // translation below.
                string caption = string.Empty;
                // The code is read before the name in this loop. Neither value depends on the
                // other, so the order makes no difference.
                long documentTypeCode = list[i].Code;

                // The configured type name replaces the empty start value of the caption.
                caption = list[i].Name;
                // The translated name is used for both the return purchase entry and its add
                // button.
                caption = _translate.GetValue(caption);

                // As in the other trade groups, ParentID falls back to header 22 when exactly one
                // return purchase type exists, and group entry 225 is then absent.
                sbMenu.Add(new MenuModel
                {
                    ID = (225.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 225,
                    ParentID = list.Count != 1 ? 225 : 22,
                    GhId = "N_Web_Marjo_Kharid",
                    GhIdByCode = "N_Web_Marjo_Kharid_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnPurchase),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 225,
                        Caption = caption,
                        GhId = "N_Web_Marjo_Kharid",
                        GhIdByCode = "N_Web_Marjo_Kharid_Add" + documentTypeCode.ToString(),
                        Href = "Sale/FactorSave?sanadtype=" + documentTypeCode.ToString() + "&cashDeskAcc=" + (_tokenHelper.LoginInfo.AccessCashDesk ? "1" : "0") + "&storeAcc=" + (_tokenHelper.LoginInfo.AccessStore ? "1" : "0"),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnPurchase),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Trade),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Trade)
                });
            }
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 25, Caption = _translate.GetValue("خرید و فروش فروشگاهی"), ParentID = 20, IsHeader = true });
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.PreInvoice)).ToList();
            // The shop groups repeat the trade logic under header 25 with their own IDs (250 to
            // 254) and keys. The add button opens Sale/Shop2 with salesystemcode set to
            // SaleSystem.Shop, rather than FactorSave with access flags.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 250, Caption = _translate.Pre_Invoice, IconId = 221, ParentID = 25, GhId = "N_Web_PishInvoicing", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.PreInvoice), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop) });
            // Shop pre-invoice types are numbered 2501, 2502 and so on. They reuse the trade
            // pre-invoice icons but carry the N_Web_PishInvoicing access keys.
            for (int i = 0; i < list.Count; i++)
            {
                // The name is read as a translation key for the shop pre-invoice caption.
                string caption = list[i].Name;
                // The code feeds sanadType in the Shop2 link, sanadtype in the list link and the
                // access key suffixes.
                long documentTypeCode = list[i].Code;
                // The translated name is shared by the shop entry and its add button.
                caption = _translate.GetValue(caption);

                // The list link passes salesystemcode as SaleSystem.Shop, and the add button opens
                // Sale/Shop2 with sanadType, with a capital T, and the same shop code.
                // SaleSystemCode and SaleSystemParentCode hold the Shop values, which tells these
                // entries apart from the trade entries for the same type.
                sbMenu.Add(new MenuModel
                {
                    ID = (250.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 221,
                    ParentID = list.Count != 1 ? 250 : 25,
                    GhId = "N_Web_PishInvoicing",
                    GhIdByCode = "N_Web_PishInvoicing_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.PreInvoice),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 221,
                        Caption = caption,
                        GhId = "N_Web_PishInvoicing",
                        GhIdByCode = "N_Web_PishInvoicing_Add" + documentTypeCode.ToString(),
                        Href = "Sale/Shop2?sanadType=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.PreInvoice),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop)
                });
            }
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale)).ToList();
            // A shop sale group entry 251 is added only for two or more sale types. Otherwise the
            // sale type sits under header 25.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 251, Caption = _translate.SaleGoods, IconId = 222, ParentID = 25, GhId = "N_Web_Invoicing", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop) });
            // Shop sale types are numbered 2511, 2512 and so on, under group 251 or, for a single
            // type, under header 25.
            for (int i = 0; i < list.Count; i++)
            {
                // The sale type name is read as a translation key.
                string caption = list[i].Name;
                // The sale type code becomes sanadtype or sanadType in the links and the suffix of
                // both access keys.
                long documentTypeCode = list[i].Code;

                // The translated name is used for both the shop sale entry and its add button.
                caption = _translate.GetValue(caption);

                // Shop sale entries share icon 222 with the trade sale entries but use the
                // N_Web_Invoicing keys, so access to trade sales and shop sales is checked through
                // different keys.
                sbMenu.Add(new MenuModel
                {
                    ID = (251.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 222,
                    ParentID = list.Count != 1 ? 251 : 25,
                    GhId = "N_Web_Invoicing",
                    GhIdByCode = "N_Web_Invoicing_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 222,
                        Caption = caption,
                        GhId = "N_Web_Invoicing",
                        GhIdByCode = "N_Web_Invoicing_Add" + documentTypeCode.ToString(),
                        Href = "Sale/Shop2?sanadType=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop)
                });
            }
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Purchase)).ToList();
            // A shop purchase group entry 252 is added only for two or more purchase types.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 252, Caption = _translate.BuyGoods, IconId = 223, ParentID = 25, GhId = "N_Web_invoicingkh", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Purchase), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop) });
            // Shop purchase types are numbered 2521, 2522 and so on, in query order.
            for (int i = 0; i < list.Count; i++)
            {
                // The purchase type name is read as a translation key.
                string caption = list[i].Name;
                // The purchase type code is used in both links and as the access key suffix.
                long documentTypeCode = list[i].Code;

                // The translated name becomes the caption of both the shop purchase entry and its
                // add button.
                caption = _translate.GetValue(caption);

                // Shop purchase entries use icon 223 and the N_Web_invoicingkh keys, and they hang
                // under group 252 only when several purchase types exist.
                sbMenu.Add(new MenuModel
                {
                    ID = (252.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 223,
                    ParentID = list.Count != 1 ? 252 : 25,
                    GhId = "N_Web_invoicingkh",
                    GhIdByCode = "N_Web_invoicingkh_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Purchase),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 223,
                        Caption = caption,
                        GhId = "N_Web_invoicingkh",
                        GhIdByCode = "N_Web_invoicingkh_Add" + documentTypeCode.ToString(),
                        Href = "Sale/Shop2?sanadType=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Purchase),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop)
                });
            }
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnSale)).ToList();
            // A shop return sale group entry 253 is added only for two or more return sale types.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 253, Caption = _translate.ReturnSale, IconId = 224, ParentID = 25, GhId = "N_Web_marjoFo", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnSale), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop) });
            // Shop return sale types are numbered 2531, 2532 and so on.
            for (int i = 0; i < list.Count; i++)
            {
                // The return sale type name is read as a translation key.
                string caption = list[i].Name;
                // The return sale type code is used in both links and as the access key suffix.
                long documentTypeCode = list[i].Code;

                // The translated name is shared by the shop return sale entry and its add button.
                caption = _translate.GetValue(caption);

                // Shop return sale entries reuse icon 224 from the trade group and use the
                // N_Web_marjoFo keys. They fall back to header 25 when only one such type exists.
                sbMenu.Add(new MenuModel
                {
                    ID = (253.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 224,
                    ParentID = list.Count != 1 ? 253 : 25,
                    GhId = "N_Web_marjoFo",
                    GhIdByCode = "N_Web_marjoFo_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnSale),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 224,
                        Caption = caption,
                        GhId = "N_Web_marjoFo",
                        GhIdByCode = "N_Web_marjoFo_Add" + documentTypeCode.ToString(),
                        Href = "Sale/Shop2?sanadType=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnSale),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop)
                });
            }
            //--------------------------------
            list = documentTypes.Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnPurchase)).ToList();
            // A shop return purchase group entry 254 is added only for two or more return purchase
            // types.
            if (list.Count > 1)
                sbMenu.Add(new MenuModel { ID = 254, Caption = _translate.ReturnBuy, IconId = 225, ParentID = 25, GhId = "N_Web_marjoKh", IsExpand = true, DocumentTypeCode = list[0].Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnPurchase), SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop), SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop) });
            // Shop return purchase types are numbered 2541, 2542 and so on.
            for (int i = 0; i < list.Count; i++)
            {
                // The return purchase type name is read as a translation key.
                string caption = list[i].Name;
                // The return purchase type code is used in both links and as the access key
                // suffix.
                long documentTypeCode = list[i].Code;
                // The translated name is used for the shop return purchase entry and its add
                // button.
                caption = _translate.GetValue(caption);

                // This is the last per-type group. It uses icon 225 and the N_Web_marjoKh keys,
                // and it falls back to header 25 when exactly one return purchase type exists.
                sbMenu.Add(new MenuModel
                {
                    ID = (254.ToString() + (i + 1).ToString()).ToInt(),
                    Caption = caption,
                    IconId = 225,
                    ParentID = list.Count != 1 ? 254 : 25,
                    GhId = "N_Web_marjoKh",
                    GhIdByCode = "N_Web_marjoKh_" + documentTypeCode.ToString(),
                    OpenInTabPage = true,
                    CloseAfterLoading = false,
                    Href = "Sale/FactorList?sanadtype=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop) + "&parent=" + TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnPurchase),
                    AddButton = new AddButtonMenuModel
                    {
                        IconId = 225,
                        Caption = caption,
                        GhId = "N_Web_marjoKh",
                        GhIdByCode = "N_Web_marjoKh_Add" + documentTypeCode.ToString(),
                        Href = "Sale/Shop2?sanadType=" + documentTypeCode.ToString() + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                        OpenInTabPage = true
                    },
                    DocumentTypeCode = documentTypeCode,
                    DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.ReturnPurchase),
                    SaleSystemCode = TextExtensions.ToInt(EnumManager.SaleSystem.Shop),
                    SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.Shop)
                });
            }
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 23, Caption = _translate.Management, ParentID = 20, IsHeader = true });
            // This is the first entry under the buy and sell management header 23.
            sbMenu.Add(new MenuModel { ID = 231, Caption = _translate.ManageBuyAndSaleDocuments, IconId = 231, ParentID = 23, GhId = "N_Web_Sl_Sanad_Manage", OpenInTabPage = true, Href = "Sale/FactorManager" });
            // Purchase and sales accounting appears when the user has module 6 or module 5. Its
            // caption is a fixed literal and is not translated.
            if (_tokenHelper.LoginInfo.Modules.Any(x => x.Code == 6 || x.Code == 5))
                sbMenu.Add(new MenuModel { ID = 232, Caption = "حسابداری اسناد خرید و فروش", IconId = 231, ParentID = 23, OpenInTabPage = true, GhId = "N_Web_Purchase_Sales_Accounting", Href = "Accounting/PurchaseSalesAccounting" });
            // This entry has ID 233 but icon 232.
            sbMenu.Add(new MenuModel { ID = 233, Caption = _translate.CombinedReviewBuyAndSale, IconId = 232, ParentID = 23, GhId = "N_Web_Moror_Nh_Sl", OpenInTabPage = true, Href = "Sale/ReportHybridBrowsing" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 24, Caption = "Point of Sale (POS)", ParentID = 20, IsHeader = true });
            // The POS register always opens with the sale type that has the lowest code. If no
            // sale type is configured, only the register invoice entry is left out, and the other
            // POS entries below are still added.
            var documentType = documentTypes.OrderBy(x => x.Code).Where(c => c.ParentCode == TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale)).ToList().FirstOrDefault();
            // documentType is null only when the query returned no sale types. The register link
            // opens Sale/Shop with the lowest sale code and salesystemcode set to SaleSystem.POS.
            // SaleSystemCode is set here by a direct cast to long rather than through
            // TextExtensions.ToInt.
            if (documentType != null)
                sbMenu.Add(new MenuModel { ID = 241, Caption = _translate.CashRegisterInvoice, IconId = 241, ParentID = 24, GhId = "N_Web_Sl_Froshghahi", OpenInTabPage = true, CloseAfterLoading = false, Href = "Sale/Shop?sanadType=" + documentType.Code + "&salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.POS), DocumentTypeCode = documentType.Code, DocumentTypeParentCode = TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale), SaleSystemCode = (long)EnumManager.SaleSystem.POS, SaleSystemParentCode = TextExtensions.ToInt(EnumManager.SaleSystemParent.POS) });
            // This passes only salesystemcode set to POS and no document type.
            sbMenu.Add(new MenuModel { ID = 243, Caption = _translate.CashRegisterDocuments, IconId = 243, ParentID = 24, GhId = "N_Web_Sl_SanadListFroshghahi", OpenInTabPage = true, Href = "Sale/ShopContainer?salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.POS) });
            // The open and close cash register entry also passes only the POS sale system code and
            // no document type.
            sbMenu.Add(new MenuModel { ID = 244, Caption = _translate.OpenCloseCashRegister, IconId = 244, ParentID = 24, GhId = "N_Web_Sl_OpenClose", OpenInTabPage = true, Href = "Sale/ShopCashOpenClose?salesystemcode=" + TextExtensions.ToInt(EnumManager.SaleSystem.POS) });
            // Closing documents open Sale/ShopCloseDocument with no query string. This entry, like
            // the other POS entries, is added whether or not a sale type was found.
            sbMenu.Add(new MenuModel { ID = 245, Caption = _translate.CashRegisterClosingDocuments, IconId = 245, ParentID = 24, GhId = "N_Web_Sl_SanadClose", OpenInTabPage = true, Href = "Sale/ShopCloseDocument" });

            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 60, Caption = _translate.Warehouse, IsMain = true, IconId = 60, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 61, Caption = _translate.InformationBase, ParentID = 60, IsHeader = true });
            // The warehouse definitions use Sale pages for units, groups and products, and Store
            // pages for warehouses and credit.
            sbMenu.Add(new MenuModel { ID = 611, Caption = _translate.MeasurementUnit, IconId = 611, ParentID = 61, GhId = "N_Web_UnitAnbar", OpenInTabPage = true, Href = "Sale/UnitList" });
            // Goods and services groups open ProductGroupList2 under the Sale path.
            sbMenu.Add(new MenuModel { ID = 612, Caption = _translate.GoodsAndServicesGroup, IconId = 612, ParentID = 61, GhId = "N_Web_Kalagroup", OpenInTabPage = true, Href = "Sale/ProductGroupList2" });
            // Product definitions open Sale/ProductList and have no add button.
            sbMenu.Add(new MenuModel { ID = 613, Caption = _translate.DefinGoodsAndServices, IconId = 613, ParentID = 61, GhId = "N_Web_KalaAnbar", OpenInTabPage = true, Href = "Sale/ProductList" });
            // The warehouse definition switches to the Store path.
            sbMenu.Add(new MenuModel { ID = 614, Caption = _translate.DefinWarehouse, IconId = 614, ParentID = 61, GhId = "N_Web_Anbars", OpenInTabPage = true, Href = "Store/StoreList" });
            // Credit in warehouse is the last definition under header 61.
            sbMenu.Add(new MenuModel { ID = 615, Caption = _translate.CreditInWarehouse, IconId = 615, ParentID = 61, GhId = "N_Web_Etebar_KalaAnbar", OpenInTabPage = true, Href = "Store/StoreCredit" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 62, Caption = _translate.WarehouseDocuments, ParentID = 60, IsHeader = true });
            // Entry and exit documents share the InOut pages, told apart by type=in and type=out.
            sbMenu.Add(new MenuModel
            {
                ID = 621,
                Caption = _translate.WarehouseEntryDocument,
                IconId = 621,
                ParentID = 62,
                OpenInTabPage = true,
                CloseAfterLoading = false,
                GhId = "N_Web_inSanadAnbar",
                Href = "Store/InOutList?type=in",
                AddButton = new AddButtonMenuModel { IconId = 621, Caption = _translate.LoginRequest, GhId = "N_Web_inSanadAnbar", GhIdByCode = "N_Web_inSanadAnbar_Add", Href = "Store/InOutSave?type=in", OpenInTabPage = true }
            });
            // The exit document entry mirrors entry 621, with type=out in both links, its own
            // access keys and CloseAfterLoading set to false.
            sbMenu.Add(new MenuModel
            {
                ID = 622,
                Caption = _translate.WarehouseExitDocument,
                IconId = 622,
                ParentID = 62,
                OpenInTabPage = true,
                CloseAfterLoading = false,
                GhId = "N_Web_OutSanadAnbar",
                Href = "Store/InOutList?type=out",
                AddButton = new AddButtonMenuModel { IconId = 622, Caption = _translate.ExitRequest, GhId = "N_Web_OutSanadAnbar", GhIdByCode = "N_Web_OutSanadAnbar_Add", Href = "Store/InOutSave?type=out", OpenInTabPage = true }
            });
            // The opening and closing documents both open StoreManager, filtered by different type
            // values. The management entry below opens it without a filter.
            sbMenu.Add(new MenuModel { ID = 624, Caption = _translate.WarehouseOpeningDocument, IconId = 624, ParentID = 62, GhId = "N_Web_AnFirstSanad", OpenInTabPage = true, Href = "Store/StoreManager?type=8" });
            // The closing document opens StoreManager with type=6. Neither this nor the opening
            // entry sets CloseAfterLoading, unlike the unfiltered manager entry below.
            sbMenu.Add(new MenuModel { ID = 627, Caption = _translate.WarehouseClosingDocument, IconId = 627, ParentID = 62, GhId = "N_Web_AnEndSanad", OpenInTabPage = true, Href = "Store/StoreManager?type=6" });
            // This caption is looked up from a literal key, and the entry opens
            // Store/StoreHandlingList.
            sbMenu.Add(new MenuModel { ID = 628, Caption = _translate.GetValue("انبار گردانی"), IconId = 628, ParentID = 62, OpenInTabPage = true, GhId = "N_Web_AnbarGardani", Href = "Store/StoreHandlingList" });
            // The barcode print entry sits under warehouse documents but opens a page under the
            // Sale path.
            sbMenu.Add(new MenuModel { ID = 629, Caption = _translate.GetValue("چاپ بارکد کالا"), IconId = 629, ParentID = 62, OpenInTabPage = true, GhId = "N_Web_PrintBarcode2", Href = "Sale/Barcodeprint" });

            // This is the management header for the warehouse section.
            sbMenu.Add(new MenuModel { ID = 63, Caption = _translate.Management, ParentID = 60, IsHeader = true });
            // This is the unfiltered StoreManager page, with CloseAfterLoading turned off.
            sbMenu.Add(new MenuModel { ID = 631, Caption = _translate.ManageWarehouseDocuments, IconId = 631, ParentID = 63, OpenInTabPage = true, GhId = "N_Web_AnbarSanadManage", Href = "Store/StoreManager", CloseAfterLoading = false });
            // The rial review, combined review and rial conversion entries follow under warehouse
            // management.
            sbMenu.Add(new MenuModel { ID = 633, Caption = _translate.RialReviewWarehouse, IconId = 633, ParentID = 63, GhId = "N_Web_Morror_Reyali", OpenInTabPage = true, Href = "Store/ReportRialiBrowsing" });
            // The combined warehouse review opens Store/ReportHybridBrowsing, the warehouse
            // version of the hybrid browsing page.
            sbMenu.Add(new MenuModel { ID = 634, Caption = _translate.CombinedReviewWarehouse, IconId = 634, ParentID = 63, OpenInTabPage = true, GhId = "N_Web_Morror_AnbarNh", Href = "Store/ReportHybridBrowsing" });
            // The rial conversion entry opens Store/DepotRial, and its icon 635 is reused by the
            // warehouse accounting entry.
            sbMenu.Add(new MenuModel { ID = 635, Caption = _translate.ConvertToRial_Warehouse, IconId = 635, GhId = "N_Web_ReyaliAnbar", ParentID = 63, OpenInTabPage = true, Href = "Store/DepotRial" });
            // This entry reuses icon 635.
            sbMenu.Add(new MenuModel { ID = 637, Caption = _translate.AccountingWarehouse, IconId = 635, ParentID = 63, GhId = "N_Web_HdesabAnbar", OpenInTabPage = true, Href = "Store/AccountingStoreList" });

            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 52, Caption = _translate.RightAndSalary, IsMain = true, IconId = 52, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 53, Caption = _translate.InformationBase, ParentID = 52, IsHeader = true });
            // In the payroll definitions, IconId does not always match the ID. For example, 532
            // uses 533 and 535 uses 532.
            sbMenu.Add(new MenuModel { ID = 531, Caption = _translate.ContractTypes, IconId = 531, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_Kind", Href = "Salary/ContractList" });
            // Insurance jobs take icon 533, one above their own ID.
            sbMenu.Add(new MenuModel { ID = 532, Caption = _translate.InsuranceJobsTypes, IconId = 533, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_job", Href = "Salary/InsuranceJobList" });
            // Education types take icon 534.
            sbMenu.Add(new MenuModel { ID = 533, Caption = _translate.EducationTypes, IconId = 534, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_Tahsil", Href = "Salary/EducationList" });
            // Workshops take icon 535.
            sbMenu.Add(new MenuModel { ID = 534, Caption = _translate.Workshops, IconId = 535, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_kargah", Href = "Salary/WorkshopList" });
            // The service location entry takes icon 532 and opens the cost center list.
            sbMenu.Add(new MenuModel { ID = 535, Caption = _translate.ServiceLocation, IconId = 532, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_mhazineh", Href = "Salary/CostCenterList" });
            // From the staff entry on, ID and IconId match again.
            sbMenu.Add(new MenuModel { ID = 536, Caption = _translate.Staff, IconId = 536, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_karmand", Href = "Salary/EmployeList" });
            // Salary factors open Salary/FactorsList, a payroll page separate from the sale factor
            // pages.
            sbMenu.Add(new MenuModel { ID = 537, Caption = _translate.SalaryFactors, IconId = 537, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_Amel", Href = "Salary/FactorsList" });
            // System coefficients are added after salary factors under header 53.
            sbMenu.Add(new MenuModel { ID = 538, Caption = _translate.SystemCoefficients, IconId = 538, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_Zarayeb", Href = "Salary/CoefficientList" });
            // The loan types caption is translated from a literal key, and its access key has no
            // underscores, unlike most of its neighbours.
            sbMenu.Add(new MenuModel { ID = 539, Caption = _translate.GetValue("انواع وام"), IconId = 539, ParentID = 53, OpenInTabPage = true, GhId = "NWebVamTypes", Href = "Salary/LoanTypeList" });
            // The loan IDs continue as 5310 and up after 539 because they stay in the 53 header's
            // numbering.
            sbMenu.Add(new MenuModel { ID = 5310, Caption = _translate.GetValue("وام ها"), IconId = 5310, ParentID = 53, OpenInTabPage = true, GhId = "NWebVams", Href = "Salary/LoanList" });
            // Organizational positions continue the 53 numbering with ID 5311.
            sbMenu.Add(new MenuModel { ID = 5311, Caption = _translate.DefinOrganizationalPosition, IconId = 5311, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_Post", Href = "Salary/OrganizationalPositionList" });
            // The last payroll definition is 5312, and its caption is translated from a literal
            // key.
            sbMenu.Add(new MenuModel { ID = 5312, Caption = _translate.GetValue("ردیف پیمان"), IconId = 5312, ParentID = 53, OpenInTabPage = true, GhId = "NWeb_RadifPeiman", Href = "Salary/TreatyRowList" });

            // This is the operations header for payroll.
            sbMenu.Add(new MenuModel { ID = 54, Caption = _translate.Operation, ParentID = 52, IsHeader = true });
            // Personnel rulings are the first operation entry in payroll.
            sbMenu.Add(new MenuModel { ID = 541, Caption = _translate.PersonnelRules, IconId = 541, ParentID = 54, OpenInTabPage = true, GhId = "N_Web_Hd_Hokm", Href = "Salary/RulingsList" });
            // Import from the clock device opens Salary/ClockDeviceList.
            sbMenu.Add(new MenuModel { ID = 542, Caption = _translate.LoginFromWatchDevice, IconId = 542, ParentID = 54, OpenInTabPage = true, GhId = "N_Web_Hd_Import", Href = "Salary/ClockDeviceList" });
            // Registering function opens Salary/FunctionList.
            sbMenu.Add(new MenuModel { ID = 543, Caption = _translate.RegisterFunction, IconId = 543, ParentID = 54, OpenInTabPage = true, GhId = "N_Web_Hd_ReportMonth", Href = "Salary/FunctionList" });
            // Issuing salary receipts opens the export page, while the list of those receipts sits
            // under management header 55.
            sbMenu.Add(new MenuModel { ID = 544, Caption = _translate.IssuanceSalaryReceipt, IconId = 544, ParentID = 54, OpenInTabPage = true, GhId = "N_Web_Hd_Fish", Href = "Salary/SalaryReceiptExport" });

            // Header 55 is the payroll management header, and its two entries follow directly.
            sbMenu.Add(new MenuModel { ID = 55, Caption = _translate.Management, ParentID = 52, IsHeader = true });
            // The legal list opens Salary/SalaryReceiptList.
            sbMenu.Add(new MenuModel { ID = 551, Caption = _translate.LegalList, IconId = 551, ParentID = 55, OpenInTabPage = true, GhId = "N_Web_Hd_List", Href = "Salary/SalaryReceiptList" });
            // The summary form is the last payroll entry.
            sbMenu.Add(new MenuModel { ID = 552, Caption = _translate.SummaryForm, IconId = 552, ParentID = 55, OpenInTabPage = true, GhId = "N_Web_SoratKholase", Href = "Salary/SummaryFormList" });

            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 96, Caption = _translate.GetValue("تولید"), IsMain = true, IconId = 96, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 97, Caption = _translate.InformationBase, ParentID = 96, IsHeader = true });
            // Production captions are all translated from literals.
            sbMenu.Add(new MenuModel { ID = 971, Caption = _translate.GetValue("فرمول های تولید"), IconId = 971, ParentID = 97, OpenInTabPage = true, GhId = "N_Web_Pr_Formula", Href = "Production/FormulaList" });
            // Direct production costs open Production/CostTypeList.
            sbMenu.Add(new MenuModel { ID = 972, Caption = _translate.GetValue("هزینه های مستقیم تولید"), IconId = 972, ParentID = 97, OpenInTabPage = true, GhId = "N_Web_Pr_Costs", Href = "Production/CostTypeList" });

            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 98, Caption = _translate.GetValue("عملیات"), ParentID = 96, IsHeader = true });
            // Production requests are the first operation under header 98.
            sbMenu.Add(new MenuModel { ID = 981, Caption = _translate.GetValue("درخواست تولید"), IconId = 981, ParentID = 98, OpenInTabPage = true, GhId = "N_Web_Pr_Request", Href = "Production/RequestList" });
            // Forecast cards follow production requests.
            sbMenu.Add(new MenuModel { ID = 982, Caption = _translate.GetValue("کارت پیش بینی تولید"), IconId = 982, ParentID = 98, OpenInTabPage = true, GhId = "N_Web_Pr_Forecast", Href = "Production/ForecastList" });
            // Production cards are the last operation entry.
            sbMenu.Add(new MenuModel { ID = 983, Caption = _translate.GetValue("کارت تولید"), IconId = 983, ParentID = 98, OpenInTabPage = true, GhId = "N_Web_Pr_Order", Href = "Production/OrderList" });

            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 99, Caption = _translate.GetValue("مدیریت"), ParentID = 96, IsHeader = true });
            // Production card management is the first entry under header 99.
            sbMenu.Add(new MenuModel { ID = 991, Caption = _translate.GetValue("مدیریت کارت های تولید"), IconId = 991, ParentID = 99, OpenInTabPage = true, GhId = "N_Web_Pr_Management", Href = "Production/ProductionManagement" });
            // Entries are listed in insertion order, so 993 appears before 992 in this header.
            sbMenu.Add(new MenuModel { ID = 993, Caption = _translate.GetValue("محاسبه قیمت تمام شده"), IconId = 992, ParentID = 99, OpenInTabPage = true, GhId = "N_Web_Pr_PrimeCost", Href = "Production/ProductionPrimeCost" });
            // Production accounting shares icon 992 with the prime cost entry above it.
            sbMenu.Add(new MenuModel { ID = 992, Caption = _translate.GetValue("حسابداری تولید"), IconId = 992, ParentID = 99, OpenInTabPage = true, GhId = "N_Web_Pr_Accounting", Href = "Production/ProductionAccounting" });

            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 40, Caption = _translate.General, IsMain = true, IconId = 40, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 42, Caption = _translate.People, ParentID = 40, IsHeader = true });
            // The people definitions sit under header 42, which is added before header 41 and so
            // comes first in the menu.
            sbMenu.Add(new MenuModel { ID = 421, Caption = _translate.PeopleGroup, IconId = 421, ParentID = 42, OpenInTabPage = true, GhId = "N_Web_GroupTh", Href = "General/AccountGrouplist" });
            // The people entry reuses the People caption that also names header 42.
            sbMenu.Add(new MenuModel { ID = 422, Caption = _translate.People, IconId = 422, ParentID = 42, GhId = "N_Web_Th_Tarafhesab", OpenInTabPage = true, Href = "General/AccountList" });
            // Currency types sit in the people header rather than in information base header 41.
            sbMenu.Add(new MenuModel { ID = 423, Caption = _translate.CurrencyTypes, IconId = 423, ParentID = 42, GhId = "N_Web_ArzType", OpenInTabPage = true, Href = "General/CurrencyList" });
            // Currency rates are the last entry under header 42.
            sbMenu.Add(new MenuModel { ID = 424, Caption = _translate.CurrencyRate, IconId = 424, ParentID = 42, GhId = "N_Web_ArzPrice", OpenInTabPage = true, Href = "General/CurrencyRateList" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 41, Caption = _translate.InformationBase, ParentID = 40, IsHeader = true });
            // In demo mode, the user and notification definitions are hidden, while the branch
            // entry stays.
            if (!AppConfigurationManager.AppSettings.IsDemo)
            {
                // The user definition entry is added only outside demo mode.
                sbMenu.Add(new MenuModel { ID = 411, Caption = _translate.DefinUser, IconId = 411, ParentID = 41, OpenInTabPage = true, GhId = "N_Web_User", Href = "General/UserList" });
                // The notification definition entry is also left out in demo mode.
                sbMenu.Add(new MenuModel { ID = 412, Caption = _translate.DefinNotification, IconId = 412, ParentID = 41, GhId = "N_Web_Alarm", OpenInTabPage = true, Href = "General/NotificationList" });
            }
            // The branch entry is shown in demo mode as well.
            sbMenu.Add(new MenuModel { ID = 413, Caption = _translate.Branch, IconId = 413, ParentID = 41, GhId = "N_Web_Shobeh", OpenInTabPage = true, Href = "General/ShobeList" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 43, Caption = _translate.General, ParentID = 40, IsHeader = true });
            // Financial year management is the only entry under the general header 43.
            sbMenu.Add(new MenuModel { ID = 431, Caption = _translate.ManageFinancialCourse, IconId = 431, ParentID = 43, GhId = "N_Web_Salmali", OpenInTabPage = true, Href = "General/FinancialYearList" });

            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 500, Caption = _translate.Reports, IsMain = true, IconId = 50, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 5001, Caption = _translate.Reports, ParentID = 500, IsHeader = true });
            // The report IDs follow the same pattern as the headers: the header ID followed by a
            // one-digit position.
            sbMenu.Add(new MenuModel { ID = 50011, Caption = _translate.AccountingReports, IconId = 511, ParentID = 5001, GhId = "N_Web_Hs_Report", OpenInTabPage = true, Href = "Accounting/ReportAccounting" });
            // The treasury reports entry uses icon 512, right after the accounting reports entry's
            // 511.
            sbMenu.Add(new MenuModel { ID = 50012, Caption = _translate.ReceiptAndPaymentReports, IconId = 512, ParentID = 5001, GhId = "N_Web_TRs_Report", OpenInTabPage = true, Href = "Treasury/ReportTreasury" });
            // Warehouse reports open Store/ReportStore.
            sbMenu.Add(new MenuModel { ID = 50013, Caption = _translate.WarehouseReports, IconId = 513, ParentID = 5001, GhId = "N_Web_An_Report", OpenInTabPage = true, Href = "Store/ReportStore" });
            // Purchase and sale reports use icon 514, which the two entries below reuse.
            sbMenu.Add(new MenuModel { ID = 50014, Caption = _translate.PurchaseAndSaleReports, IconId = 514, ParentID = 5001, GhId = "N_Web_Sl_Report", OpenInTabPage = true, Href = "Sale/SaleReport" });
            // Store reports share icon 514 and open Sale/ShopReport.
            sbMenu.Add(new MenuModel { ID = 50015, Caption = _translate.StoreReports, IconId = 514, ParentID = 5001, GhId = "N_Web_Shop_Report", OpenInTabPage = true, Href = "Sale/ShopReport" });
            // The production reports caption is translated from a literal key, and the entry uses
            // icon 514.
            sbMenu.Add(new MenuModel { ID = 50016, Caption = _translate.GetValue("گزارشات تولید"), IconId = 514, ParentID = 5001, GhId = "N_Web_Production_Report", OpenInTabPage = true, Href = "Production/ProductionReport" });


            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 70, Caption = _translate.GetValue("فروشگاه اینترنتی"), IsMain = true, IconId = 70, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 71, Caption = _translate.GetValue("مدیریت"), ParentID = 70, IsHeader = true });
            // This is the only entry in the online store section.
            sbMenu.Add(new MenuModel { ID = 712, Caption = _translate.GetValue("تنظیمات عمومی فروشگاه اینترنتی"), IconId = 712, ParentID = 71, OpenInTabPage = true, GhId = "NSaleSet", Href = "Setting/Eshop" });


            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 80, Caption = _translate.GetValue("حسابداری مالیاتی"), IsMain = true, IconId = 80, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 81, Caption = _translate.GetValue("عملیات"), ParentID = 80, IsHeader = true });
            // The tax filing links use lowercase paths, unlike the other sections.
            sbMenu.Add(new MenuModel { ID = 811, Caption = _translate.GetValue("تنظیمات  سامانه مودیان"), IconId = 811, ParentID = 81, OpenInTabPage = true, GhId = "N_Web_TaxSetting", Href = "sale/taxsetting" });
            // Entry 812 uses icon 813 while entry 813 uses icon 812, so the icons of this pair are
            // crossed.
            sbMenu.Add(new MenuModel { ID = 812, Caption = _translate.GetValue("بررسی و کنترل اسناد"), IconId = 813, ParentID = 81, OpenInTabPage = true, GhId = "NWeb_Tax_Inquery", Href = "sale/taxcontrol" });
            // Sending documents opens sale/taxlist, and its icon 812 is reused by the two Excel
            // entries below.
            sbMenu.Add(new MenuModel { ID = 813, Caption = _translate.GetValue("ارسال اسناد به سامانه مودیان"), IconId = 812, ParentID = 81, OpenInTabPage = true, GhId = "N_Web_TaxList", Href = "sale/taxlist" });
            // The Excel import entry opens sale/taximportexcel.
            sbMenu.Add(new MenuModel { ID = 814, Caption = _translate.GetValue("دریافت فایل اکسل مالیاتی"), IconId = 812, ParentID = 81, OpenInTabPage = true, GhId = "N_Web_ImportTaxExcel", Href = "sale/taximportexcel" });
            // The Excel send entry opens sale/taximportlist and is the last entry of the tax
            // section.
            sbMenu.Add(new MenuModel { ID = 815, Caption = _translate.GetValue("ارسال فایل اکسل مالیاتی"), IconId = 812, ParentID = 81, OpenInTabPage = true, GhId = "N_Web_SendTaxExcel", Href = "sale/taximportlist" });

            //////----------------------------------------------------
            sbMenu.Add(new MenuModel { ID = 90, Caption = _translate.GetValue("ارسال پیامک"), IsMain = true, IconId = 90, ParentID = 1000 });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 91, Caption = _translate.GetValue("اطلاعات پایه"), ParentID = 90, IsHeader = true });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 911, Caption = _translate.GetValue("الگوی متن پیام"), IconId = 911, ParentID = 91, OpenInTabPage = true, GhId = "N_Web_SmsTemplate", Href = "general/smstemplatelist" });
            // The sending gateway entry links straight to a save page rather than to a list.
            sbMenu.Add(new MenuModel { ID = 912, Caption = _translate.GetValue("درگاه ارسال پیام"), IconId = 912, ParentID = 91, OpenInTabPage = true, GhId = "N_Web_SmsSetting", Href = "general/smssendingportsave" });
            //--------------------------------
            sbMenu.Add(new MenuModel { ID = 92, Caption = _translate.GetValue("عملیات"), ParentID = 90, IsHeader = true });
            // This is the only operation entry in the messaging section.
            sbMenu.Add(new MenuModel { ID = 921, Caption = _translate.GetValue("ارسال و دریافت پیامک"), IconId = 921, ParentID = 92, OpenInTabPage = true, GhId = "N_Web_SmsSendReceive", Href = "general/smssendandreceivelist" });

            // The list is returned in insertion order. Sections, headers and items appear in the
            // menu in the order they were added.
            return sbMenu;
        }
    }
}
