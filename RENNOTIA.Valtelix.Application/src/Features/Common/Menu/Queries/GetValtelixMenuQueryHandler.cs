/*
 * Builds the application menu for the signed-in user as a list of SystemMenuDto entries. It covers
 * accounting, treasury, buy and sell, warehouse, payroll, production, general data, reports,
 * online shop, tax and SMS. Handle checks LoginInfo.Modules for codes 5 and 6 and passes the
 * result to IxrevikMenu. IxrevikMenu sends one GetDocumentTypeItemsQuery through _mediator and
 * turns each sale document type into a list entry with an add button, once for trade and once for
 * shop. The rest is fixed, apart from entries gated by the Wallet and IsDemo settings or by module
 * codes. Sections point to ParentID 1000, which no entry in the list carries.
 */
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using MenuModel = RENNOTIA.Valtelix.Application.DTOs.Common.Menu.SystemMenuDto;
using AddButtonMenuModel = RENNOTIA.Valtelix.Application.DTOs.Common.Menu.SystemMenuAddButtonDto;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries;

/// <summary>
/// The Valtelix menu: Handle returns the flat list IxrevikMenu builds. Role limits are not applied
/// here; GenerateMenuQuery and GenerateMenuDataQuery apply them.
/// </summary>
internal sealed partial class GetValtelixMenuQueryHandler
{
    /// <summary>
    /// The sale system numbers the list links pass as salesystemcode. They differ from
    /// SaleSystemType: Shop is 3 here and 2 there, and POS is 2 here and 4 there.
    /// </summary>
    private enum SaleSystemParent
    {
        /// <summary>
        /// Trade is the only member whose value goes into a link: trade list pages receive it as
        /// salesystemcode. Every trade group node and entry also stores it in SaleSystemParentCode.
        /// </summary>
        Trade = 1,
        /// <summary>
        /// Used only for SaleSystemParentCode of the register invoice 241, whose link carries
        /// SaleSystemType.POS instead.
        /// </summary>
        POS = 2,
        /// <summary>
        /// Used only for SaleSystemParentCode of the shop group nodes and entries. Their links
        /// carry SaleSystemType.Shop as salesystemcode, so one entry holds values from two
        /// different enums.
        /// </summary>
        Shop = 3
    }

    /// <summary>
    /// The contacts entry 425 is added only for users whose modules include Melroria (5) or
    /// Meldevik (6).
    /// </summary>
    public async Task<BaseCommandResponse<IEnumerable<MenuModel>>> Handle(GetValtelixMenuQuery request, CancellationToken cancellationToken)
        => new() { Data = await IxrevikMenu(_tokenHelper.LoginInfo.Modules.Any(x => x.Code == 6 || x.Code == 5)) };

    /// <summary>
    /// Returns the whole menu as one flat list, and the tree exists only through ParentID. Every
    /// top-level section (IsMain) hangs under 1000, each header hangs under its section, and each
    /// page hangs under its header. Most IDs grow by appending digits to the parent's ID: section
    /// 10 has header 11 and page 111, and header 5001 has page 50011. Entries keep the order they
    /// are added in, which is not always ID order. hasMelroriaOrMeldevik only decides whether the
    /// contacts entry 425 is added.
    /// </summary>
    private async Task<List<MenuModel>> IxrevikMenu(bool hasMelroriaOrMeldevik = false)
    {
        // Document types are fetched once, with IsSale = true, and then filtered by ParentCode for
        // the five trade groups, the five shop groups and the register entry. Every generated
        // buy-and-sell entry depends on this one call. .Data.Result is read without a check, so
        // the query must return a filled response.
        var documentTypes = (await _mediator.Send(new GetDocumentTypeItemsQuery { IsSale = true })).Data.Result;
        // The list starts with the accounting section 10 and its headers 11, 12 and 13. The other
        // sections are appended after it in the order they should appear.
        List<MenuModel> sbMenu = new ()
        {
            new MenuModel {ID = 10, Caption = _translate.Accounting, IsMain = true, IconId = 10, ParentID = 1000},
            new MenuModel {ID = 11, Caption = _translate.InformationBase, ParentID = 10,IsHeader =true},

            new MenuModel
            {
                ID = 111, Caption = _translate.DefinHeading, IconId = 111, ParentID = 11, OpenInTabPage = true,
                GhId = "N_Web_sarfasl", Href = "Accounting/HeadingsList"
            },
            new MenuModel
            {
                ID = 112, Caption = _translate.DefinTafsils, IconId = 112, ParentID = 11, OpenInTabPage = true,
                GhId = "N_Web_tafsil", Href = "Accounting/TafsilGroupList"
            },
            new MenuModel
            {
                ID = 113, Caption = _translate.DescripAccountingStandard, IconId = 113, ParentID = 11,
                OpenInTabPage = true, GhId = "N_Web_summery_hesab",
                Href = "Accounting/StandardDescriptionList"
            },
            new MenuModel
            {
                ID = 114, Caption = _translate.CurrencyExchange, IconId = 113,
                ParentID = 11, OpenInTabPage = true, GhId = "N_Web_TasiArz", Href = "Accounting/CurrencyConquest"
            },
            new MenuModel {ID = 12, Caption = _translate.Operation, ParentID = 10, IsHeader = true},

            new MenuModel
            {
                ID = 121, Caption = _translate.AccountingOpeningManualDocument, IconId = 121, ParentID = 12,
                GhId="N_Web_SanadFirstHs",
                OpenInTabPage = true, Href = "Accounting/InvoiceList?type=2",
                AddButton = new AddButtonMenuModel {IconId = 121, Caption = _translate.IssuanceAccountingOpeningDocument ,
                    GhId = "N_Web_SanadFirstHs" ,GhIdByCode="N_Web_SanadFirstHs_Add" ,Href = "Accounting/InvoiceSave?type=2", OpenInTabPage = true}
            },
            new MenuModel
            {
                ID = 122, Caption = _translate.AccountingDocuments, IconId = 122, ParentID = 12, OpenInTabPage = true,
                GhId = "N_Web_Sanad_Hesab",
                Href = "Accounting/InvoiceList", AddButton = new AddButtonMenuModel
                    {IconId = 122, Caption = _translate.IssuanceAccountingDocument,
                        GhId = "N_Web_Sanad_Hesab" ,GhIdByCode="N_Web_Sanad_Hesab_Add",Href = "Accounting/InvoiceSave", OpenInTabPage = true}
            },
            new MenuModel
            {
                ID = 123, Caption = _translate.BankConflict, IconId = 122, ParentID = 12, OpenInTabPage = true,
                GhId = "N_Web_Confilect_hesabbank",
                Href = "Accounting/ConflictBankList"
            },
            new MenuModel
            {
                ID = 124, Caption = _translate.GetValue("تسویه حساب") , IconId = 122, ParentID = 12, OpenInTabPage = true,
                GhId = "N_Web_InstallmentAccount",
                Href = "Accounting/AccountAnalysis"
            },
            new MenuModel {ID = 13, Caption = _translate.Management, ParentID = 10, IsHeader = true},

            new MenuModel
            {
                ID = 131, Caption = _translate.ManageAccountingDocuments, IconId = 131, ParentID = 13, OpenInTabPage = true,
                GhId = "N_Web_sanad_ManageHs",
                Href = "Accounting/InvoiceManager"
            },
            new MenuModel
            {
                ID = 132, Caption = _translate.CombinedReviewAccounting, IconId = 132, ParentID = 13, OpenInTabPage = true,
                GhId = "N_Web_morror_Nh",
                Href = "Accounting/ReportHybridBrowsing"
            },
            new MenuModel
            {
                ID = 133, Caption = _translate.ReviewAccoutingStepByStep, IconId = 133, ParentID = 13, OpenInTabPage = true,
                GhId = "N_Web_morror_hs",
                Href = "Accounting/ReportSteppingBrowsing"
            },
            new MenuModel
            {
                ID = 135, Caption = _translate.EndOfYearAccountingOperation, IconId = 135, ParentID = 13, OpenInTabPage = true,
                GhId = "N_Web_close_hs",
                Href = "Accounting/FinancialYearClose"
            },
            new MenuModel
            {
                ID = 136, Caption = _translate.ReferenceDocuments, IconId = 136, ParentID = 13, OpenInTabPage = true,
                GhId = "N_Web_SanadMarja",
                Href = "Accounting/ReferenceDocumentList"
            },
            new MenuModel
            {
                ID = 137, Caption = _translate.GetValue("دفاتر الکترونیکی"), IconId = 137, ParentID = 13, OpenInTabPage = true,
                GhId = "N_Web_CommercialBook",
                Href = "Accounting/CommercialBooksList"
            }
        };

        #region دریافت و پرداخت

        // The treasury section is 30, with headers 31, 32 and 33. Entries are added one at a time
        // so that some can depend on settings or modules.
        sbMenu.Add(new MenuModel {ID = 30, Caption = _translate.Receive_Payment, IsMain = true, IconId = 30, ParentID = 1000});
        // Header 31 reuses the InformationBase caption of header 11, as several later headers do.
        // Only the IDs tell these headers apart.
        sbMenu.Add(new MenuModel {ID = 31, Caption = _translate.InformationBase, ParentID = 30, IsHeader = true});

        // Like every page in this section, it points at a Treasury/ route, opens in a tab and
        // carries a GhId as its permission key. It has no add button.
        sbMenu.Add(new MenuModel
        {
            ID = 311, Caption = _translate.BankAccount, IconId = 311, ParentID = 31, OpenInTabPage = true,
            GhId = "N_Web_hesabBank",
            Href = "Treasury/BankAccountList"
        });
        // 312 lists card readers at Treasury/POSList. It stays right after 311 whatever the
        // settings.
        sbMenu.Add(new MenuModel
        {
            ID = 312, Caption = _translate.DefinCardReader, IconId = 312, ParentID = 31, OpenInTabPage = true,
            GhId = "N_Web_kartKhan",
            Href = "Treasury/POSList"
        });
        // This entry is added only when Wallet is turned on in the application settings.
        if (AppConfigurationManager.AppSettings.Wallet)
            sbMenu.Add(new MenuModel
            {
                ID = 319, Caption = _translate.GetValue("کیف پول"), IconId = 319, ParentID = 31, OpenInTabPage = true,
                GhId = "",
                Href = "Treasury/WalletList"
            });
        // When Wallet is on, 313 follows the wallet entry in the list. Position under header 31
        // then depends on the setting, not on ID.
        sbMenu.Add(new MenuModel
        {
            ID = 313, Caption = _translate.DefinTreasuryCashDesk, IconId = 313, ParentID = 31, OpenInTabPage = true,
            GhId = "N_Web_sandog",
            Href = "Treasury/CashdeskList"
        });
        // 314 defines cheque books at Treasury/ChequeList. The later entry 323 opens a different
        // page, Treasury/ChequeManager.
        sbMenu.Add(new MenuModel
        {
            ID = 314, Caption = _translate.DefinCheckBook, IconId = 314, ParentID = 31, OpenInTabPage = true,
            GhId = "N_Web_dastehchek",
            Href = "Treasury/ChequeList"
        });
        // Income types reuse icon 314. IconId picks an image and need not equal the entry's own
        // ID.
        sbMenu.Add(new MenuModel
        {
            ID = 315, Caption = _translate.IncomeTypes, IconId = 314, ParentID = 31, OpenInTabPage = true,
            GhId = "N_Web_DaramadType",
            Href = "Treasury/IncomeList"
        });
        // Cost types also reuse icon 314, and their key N_Web_hazineh_type must match the stored
        // key exactly.
        sbMenu.Add(new MenuModel
        {
            ID = 316, Caption = _translate.CostTypes, IconId = 314, ParentID = 31, OpenInTabPage = true,
            GhId = "N_Web_hazineh_type",
            Href = "Treasury/CostList"
        });
        // 318 is the last fixed entry of header 31. The module-dependent entry below, when
        // present, is appended after it.
        sbMenu.Add(new MenuModel
        {
            ID = 318, Caption = _translate.Funder, IconId = 318, ParentID = 31, OpenInTabPage = true,
            GhId = "N_Web_Tankhahdar",
            Href = "Treasury/FundList"
        });
        // This entry is added only when the logged-in user's modules include code 6.
        if (_tokenHelper.LoginInfo.Modules.Any(x => x.Code == 6))
            sbMenu.Add(new MenuModel
            {
                ID = 319, Caption = "تعریف بابت های پرداخت و دریافت", IconId = 311, ParentID = 31, OpenInTabPage = true,
                GhId = "N_Web_CashFlow",
                Href = "Treasury/CashFlowList"
            });

        // Header 32 holds the day-to-day treasury documents, 321 to 329 without 325, added in ID
        // order.
        sbMenu.Add(new MenuModel {ID = 32, Caption = _translate.ReceiveAndPayment, ParentID = 30, IsHeader = true});

        // Receives and payments share one list page and one save page, and the type value chooses
        // between them: 1 here, 2 for 322. For fixed entries like this, the add key is GhId plus
        // "_Add", with the underscore that document-type add keys leave out.
        sbMenu.Add(new MenuModel
        {
            ID = 321, Caption = _translate.ReceivesList, IconId = 321, ParentID = 32, OpenInTabPage = true,
            GhId = "N_Web_listDaryaft",
            Href = "Treasury/TreasuryPayReceiveList?type=1", AddButton = new AddButtonMenuModel
                {IconId = 321, Caption = _translate.Receive,
                    GhId = "N_Web_listDaryaft", GhIdByCode = "N_Web_listDaryaft_Add", Href = "Treasury/TreasuryPayReceiveSave?type=1", OpenInTabPage = true}
        });
        // Uses the same pages as 321, with type=2 in both the list link and the add button link.
        sbMenu.Add(new MenuModel
        {
            ID = 322, Caption = _translate.PaymentsList, IconId = 322, ParentID = 32, OpenInTabPage = true,
            GhId = "N_Web_listPardakht",
            Href = "Treasury/TreasuryPayReceiveList?type=2", AddButton = new AddButtonMenuModel
                {IconId = 322, Caption = _translate.Payment,
                    GhId = "N_Web_listPardakht", GhIdByCode = "N_Web_listPardakht_Add", Href = "Treasury/TreasuryPayReceiveSave?type=2", OpenInTabPage = true}
        });
        // 323 has no add button and opens the cheque manager page.
        sbMenu.Add(new MenuModel
        {
            ID = 323, Caption = _translate.CheckBook, IconId = 323, ParentID = 32, OpenInTabPage = true,
            GhId = "N_Web_Daftarchek",
            Href = "Treasury/ChequeManager"
        });
        // The add button uses icon 323 while the entry itself uses 324. Its keys are
        // N_Web_Hs_Tankhah and N_Web_Hs_Tankhah_Add.
        sbMenu.Add(new MenuModel
        {
            ID = 324, Caption = _translate.FundDocuments, IconId = 324, ParentID = 32, OpenInTabPage = true,
            GhId = "N_Web_Hs_Tankhah",
            Href = "Treasury/FundDocumentList", AddButton = new AddButtonMenuModel
                {IconId = 323, Caption = _translate.IssuanceFundDocument,
                    GhId = "N_Web_Hs_Tankhah", GhIdByCode = "N_Web_Hs_Tankhah_Add", Href = "Treasury/FundDocumentSave", OpenInTabPage = true}
        });
        // ID 325 is skipped. 326 links to the transfer list and has no add button.
        sbMenu.Add(new MenuModel
        {
            ID = 326, Caption = _translate.TransferBetweenCashDesks, IconId = 326, ParentID = 32, OpenInTabPage = true,
            GhId = "N_Web_Trs_Enteghal",
            Href = "Treasury/TransferDocumentList"
        });
        // 327 opens Treasury/InstallmentList under key N_Web_TsGs.
        sbMenu.Add(new MenuModel
        {
            ID = 327, Caption = _translate.Installment, IconId = 327, ParentID = 32, OpenInTabPage = true,
            GhId = "N_Web_TsGs",
            Href = "Treasury/InstallmentList"
        });
        // 328 takes its caption from GetValue with a literal key, not from a _translate property,
        // so the translation store must hold that exact key.
        sbMenu.Add(new MenuModel
        {
            ID = 328, Caption = _translate.GetValue("راس گیری"), IconId = 328, ParentID = 32, OpenInTabPage = true,
            GhId = "N_Web_Ras",
            Href = "Treasury/CashingCheque"
        });
        // 329 reuses icon 328 and, like 328, takes its caption from a literal translation key.
        sbMenu.Add(new MenuModel
        {
            ID = 329, Caption = _translate.GetValue("تسویه کارتخوان"), IconId = 328, ParentID = 32, OpenInTabPage = true,
            GhId = "N_Web_TasviePos",
            Href = "Treasury/POSPassingList"
        });

        // Header 33 reuses the Management caption of header 13.
        sbMenu.Add(new MenuModel {ID = 33, Caption = _translate.Management, ParentID = 30, IsHeader = true});

        // Entry 333 is added before 331 and 332, so its position in the list does not follow ID
        // order.
        sbMenu.Add(new MenuModel
        {
            ID = 333, Caption = _translate.PrintCheck, IconId = 333, ParentID = 33, OpenInTabPage = true,
            GhId = "N_Web_PerintCheck",
            Href = "Treasury/ChequePrint"
        });
        // 331 manages receive and payment documents at Treasury/TreasuryManager.
        sbMenu.Add(new MenuModel
        {
            ID = 331, Caption = _translate.ManageReceiveAndPaymentDocuments, IconId = 331, ParentID = 33, OpenInTabPage = true,
            GhId = "N_Web_Trs_sanadManage",
            Href = "Treasury/TreasuryManager"
        });
        // 332 is the last treasury entry. The next entry starts the buy-and-sell section with ID
        // 20.
        sbMenu.Add(new MenuModel
        {
            ID = 332, Caption = _translate.ManageFundDocuments, IconId = 332, ParentID = 33, OpenInTabPage = true,
            GhId = "N_Web_TankhahManage",
            Href = "Treasury/FundManager"
        });

        #endregion

        // The buy-and-sell section holds headers 21, 22, 25, 23 and 24 in that order. Header 25 is
        // added before 23 and 24.
        sbMenu.Add(new MenuModel {ID = 20, Caption = _translate.BuyAndSell, IsMain = true, IconId = 20, ParentID = 1000});
        // Header 21 holds three fixed entries, 211 to 213, that do not depend on document types.
        sbMenu.Add(new MenuModel {ID = 21, Caption = _translate.InformationBase, ParentID = 20, IsHeader = true});

        // 211 sets CloseAfterLoading to false, as all document-type entries and the warehouse
        // entries 621, 622 and 631 do. The other fixed entries leave the DTO's default.
        sbMenu.Add(new MenuModel
        {
            ID = 211, Caption = _translate.PriceList, IconId = 211, ParentID = 21,
            GhId = "N_Web_Sl_ListGheymat",
            CloseAfterLoading=false,
            OpenInTabPage = true, Href = "General/PriceList"
        });
        // 212 links into the General/ area although it sits in the buy-and-sell section. The area
        // in an Href does not follow the menu section.
        sbMenu.Add(new MenuModel
        {
            ID = 212, Caption = _translate.DiscountList, IconId = 212, ParentID = 21,
            GhId = "N_Web_Sl_List_Takhfif",
            OpenInTabPage = true, Href = "General/DiscounList"
        });
        // 213 links to Sale/ShoppingCenterList under key N_Web_SaldeCenter.
        sbMenu.Add(new MenuModel
        {
            ID = 213, Caption = _translate.ShoppingCenterList, IconId = 213, ParentID = 21,
            GhId = "N_Web_SaldeCenter",
            OpenInTabPage = true, Href = "Sale/ShoppingCenterList"
        });

        // Header 22 is always added, even when the query returns no sale document types, and it is
        // then left with no children.
        sbMenu.Add(new MenuModel {ID = 22, Caption = _translate.GetValue("خرید و فروش بازرگانی") , ParentID = 20, IsHeader = true});
 #region خرید و فروش

        #region پیش فاکتور

        
        // These are pre-invoice types for trade header 22. The same filter runs again for shop
        // header 25, so each pre-invoice type appears once under each sale system. The two copies
        // have different IDs and permission keys.
        var documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.PreInvoice.ToInt(-1)).ToList()??[];
       // A grouping node 221 is added only when there are two or more pre-invoice types. With
       // exactly one type, the loop below hangs that entry straight under header 22. With none,
       // nothing at all is added for pre-invoices. The group node takes the first type's Code as
       // its own DocumentTypeCode, so the query's order decides it.
       if (documentType.Count > 1)
            sbMenu.Add(new MenuModel()
            {
                ID = 221,
                Caption = _translate.Pre_Invoice,
                IconId = 221,
                ParentID = 22,
                GhId= "N_Web_PishFactor",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.PreInvoice.ToInt(-1),
                SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });
        
        // One entry is added per document type, in the order the query returned them. Inside the
        // loop the list is never empty, so the ParentID test "!= 1" picks the same cases as the ">
        // 1" test that added the group node.
        for (int i = 0; i < documentType.Count; i++)
        {
            // The raw Name is read first and replaced by its translation two statements later.
            var caption = documentType[i].Name;

            // This Code goes into the list link, the add link, both permission keys and
            // DocumentTypeCode, so all five always refer to the same document type.
            var documentTypeCode = documentType[i].Code;
            // The document type's Name is used as the translation key. The same caption is shown
            // on both the list entry and its add button.
            caption = _translate.GetValue(caption);
            // The ID is the group ID with the 1-based position appended as text. The first type
            // gets 2211, the third 2213, and a tenth would get 22110. GhId is the same for every
            // pre-invoice entry, while GhIdByCode adds the document code. For code 5 the list key
            // is "N_Web_PishFactor_5" and the add key is "N_Web_PishFactor_Add5", with no
            // underscore after Add. Permission keys for each type must be stored in exactly these
            // forms. Of the trade groups, only this add button leaves out cashDeskAcc and passes
            // only storeAcc. That flag is read from LoginInfo when the menu is built and written
            // as "1" or "0".
            sbMenu.Add(new MenuModel
            {
                ID = $"{221}{i + 1}".ToInt(-1),
                Caption =caption,
                IconId = 221,
                ParentID = documentType.Count != 1 ? 221 : 22,
                GhId = $"N_Web_PishFactor",
                GhIdByCode = $"N_Web_PishFactor_{documentTypeCode}",
                OpenInTabPage = true,
                CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemParent.Trade.ToInt(-1)}&parent={DocumentTypeParent.PreInvoice.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 221,
                    Caption = caption ,
                    GhId = $"N_Web_PishFactor",
                    GhIdByCode = $"N_Web_PishFactor_Add{documentTypeCode}",
                    Href = $"Sale/FactorSave?sanadtype={documentTypeCode}&storeAcc={(_tokenHelper.LoginInfo.AccessStore ? "1" : "0")}",
                    OpenInTabPage = true
                },
                DocumentTypeCode = documentTypeCode,
                DocumentTypeParentCode = DocumentTypeParent.PreInvoice.ToInt(-1),
                SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });
        }

        #endregion

        #region فروش کال

        // Sale types for trade follow the same pattern with group 222 and children 2221, 2222 and
        // so on. Keys are "N_Web_Forosh_{code}" and "N_Web_Forosh_Add{code}". The add button
        // passes both cashDeskAcc and storeAcc.
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.Sale.ToInt(-1)).ToList() ?? [];
      
        
      
        // Group node 222 is added only for two or more sale types. A single type sits directly
        // under header 22.
        if (documentType.Count>1)
            sbMenu.Add(new MenuModel()
            {
                ID = 222,
                Caption = _translate.SaleGoods,
                IconId = 222,
                ParentID = 22,
                GhId = "N_Web_Forosh",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.Sale.ToInt(-1),
                SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });
        
        // For sale types with codes 7 and 9, in that order, the entries get IDs 2221 and 2222 and
        // list keys N_Web_Forosh_7 and N_Web_Forosh_9. Group 222 takes DocumentTypeCode 7.
        for (int i = 0; i < documentType.Count; i++)
        {
            // Entries under group 222 get their captions from the document type. The group node
            // uses the fixed SaleGoods caption.
            var caption = documentType[i].Name;
            
            // The list link passes this code as sanadtype and DocumentTypeParent.Sale as parent,
            // so the list page receives both the type and its group.
            var documentTypeCode = documentType[i].Code;
            // Two types with the same Name get the same caption here and differ only in ID, keys
            // and links.
            caption = _translate.GetValue(caption);
            // The add link carries both access flags as LoginInfo held them while the menu was
            // built. For example, a user with cash-desk access but no store access gets
            // cashDeskAcc=1&storeAcc=0. A change in access shows only once the menu is built
            // again.
            sbMenu.Add(new MenuModel
            {
                ID = $"{222}{i + 1}".ToInt(-1),
                Caption = caption,
                IconId = 222,
                ParentID = documentType.Count != 1 ? 222 : 22,
                GhId = $"N_Web_Forosh",
                GhIdByCode = $"N_Web_Forosh_{documentTypeCode}" ,
                OpenInTabPage = true,CloseAfterLoading=false, 
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemParent.Trade.ToInt(-1)}&parent={DocumentTypeParent.Sale.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 222,
                    Caption = caption,
                    GhId = $"N_Web_Forosh",
                    GhIdByCode = $"N_Web_Forosh_Add{documentTypeCode}",
                    Href = $"Sale/FactorSave?sanadtype={documentTypeCode}&cashDeskAcc={(_tokenHelper.LoginInfo.AccessCashDesk ? "1" : "0")}&storeAcc={(_tokenHelper.LoginInfo.AccessStore ? "1" : "0")}",
                    OpenInTabPage = true
                },
                 DocumentTypeCode = documentTypeCode,
                 DocumentTypeParentCode = DocumentTypeParent.Sale.ToInt(-1),
                 SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                 SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });
        }

        #endregion

        #region خرید کال

        // Purchase types for trade use group 223 and children 2231 and up, with keys
        // "N_Web_Kharid_{code}" and "N_Web_Kharid_Add{code}".
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.Purchase.ToInt(-1)).ToList() ?? [];
     
        
     
        // Group node 223 is added only for two or more purchase types. Its DocumentTypeCode is the
        // first type's Code.
        if (documentType.Count>1)
            sbMenu.Add(new MenuModel()
            {
                ID = 223,
                Caption =_translate.BuyGoods,
                IconId = 223,
                ParentID = 22,
                GhId = $"N_Web_Kharid",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.Purchase.ToInt(-1),
                SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });


        // For a single purchase type with code 4, no group node is added. The one entry 2231 hangs
        // under header 22, with list key N_Web_Kharid_4 and add key N_Web_Kharid_Add4.
        for (int i = 0; i < documentType.Count; i++)
        {
            // As in every loop, the Name doubles as the translation key for the caption.
            var caption = documentType[i].Name;
            // Purchase codes come from the same query result as sales, filtered by the Purchase
            // parent.
            var documentTypeCode = documentType[i].Code;
            // The group node 223 keeps the fixed BuyGoods caption, whatever the types are called.
            caption = _translate.GetValue(caption);
            // The list link's parent value is DocumentTypeParent.Purchase, the same value the
            // filter above used. Its add link carries the same two access flags as sales.
            sbMenu.Add(new MenuModel
            {
                ID = $"{223}{i + 1}".ToInt(-1),
                Caption = caption ,
                IconId = 223,
                ParentID = documentType.Count != 1 ? 223 : 22,
                GhId = $"N_Web_Kharid",
                GhIdByCode = $"N_Web_Kharid_{documentTypeCode}" ,
                OpenInTabPage = true,CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemParent.Trade.ToInt(-1)}&parent={DocumentTypeParent.Purchase.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 223,
                    Caption = caption ,
                    GhId = $"N_Web_Kharid",
                    GhIdByCode = $"N_Web_Kharid_Add{documentTypeCode}",
                    Href = $"Sale/FactorSave?sanadtype={documentTypeCode}&cashDeskAcc={(_tokenHelper.LoginInfo.AccessCashDesk ? "1" : "0")}&storeAcc={(_tokenHelper.LoginInfo.AccessStore ? "1" : "0")}",
                    OpenInTabPage = true
                },
                 DocumentTypeCode = documentTypeCode,
                 DocumentTypeParentCode = DocumentTypeParent.Purchase.ToInt(-1),
                 SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                 SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });
        }

        #endregion

        #region برگشت از فروش کال

        // Sales-return types for trade use group 224 and children 2241 and up, with keys built on
        // "N_Web_Marji_Frosh".
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.ReturnSale.ToInt(-1)).ToList() ?? [];
      
       
        
        // Group node 224 is added only for two or more sales-return types.
        if (documentType.Count > 1)
            sbMenu.Add(new MenuModel()
            {
                ID = 224,
                Caption =_translate.ReturnSale,
                IconId = 224,
                ParentID = 22,
                GhId = $"N_Web_Marji_Frosh",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.ReturnSale.ToInt(-1),
                SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });

        // Each trade entry uses its group's ID as IconId, so every sales-return entry shows icon
        // 224.
        for (int i = 0; i < documentType.Count; i++)
        {
            // The Name read here is translated before it becomes the caption.
            var caption = documentType[i].Name;
            // The code is placed both in DocumentTypeCode and in the query strings of the two
            // links.
            var documentTypeCode = documentType[i].Code;
            // After this line the Name itself is no longer used.
            caption = _translate.GetValue(caption);
            // The list link passes DocumentTypeParent.ReturnSale as parent and
            // SaleSystemParent.Trade as salesystemcode. Keys are N_Web_Marji_Frosh_{code} and
            // N_Web_Marji_Frosh_Add{code}.
            sbMenu.Add(new MenuModel
            {
                ID = $"{224}{i + 1}".ToInt(-1),
                Caption = caption,
                IconId = 224,
                ParentID = documentType.Count != 1 ? 224 : 22,
                GhId = $"N_Web_Marji_Frosh",
                GhIdByCode = $"N_Web_Marji_Frosh_{documentTypeCode}" ,
                OpenInTabPage = true,CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemParent.Trade.ToInt(-1)}&parent={DocumentTypeParent.ReturnSale.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 224,
                    Caption = caption,
                    GhId = $"N_Web_Marji_Frosh",
                    GhIdByCode = $"N_Web_Marji_Frosh_Add{documentTypeCode}",
                    Href = $"Sale/FactorSave?sanadtype={documentTypeCode}&cashDeskAcc={(_tokenHelper.LoginInfo.AccessCashDesk ? "1" : "0")}&storeAcc={(_tokenHelper.LoginInfo.AccessStore ? "1" : "0")}",
                    OpenInTabPage = true
                },
                DocumentTypeCode = documentTypeCode,
                DocumentTypeParentCode = DocumentTypeParent.ReturnSale.ToInt(-1),
                SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });
        }

        #endregion

        #region برگشت از خرید کال

        // Purchase-return types for trade use group 225 and children 2251 and up, with keys built
        // on "N_Web_Marjo_Kharid".
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.ReturnPurchase.ToInt(-1)).ToList() ?? [];
       
       
        // Group node 225 is added only for two or more purchase-return types.
        if (documentType.Count>1)
            sbMenu.Add(new MenuModel()
            {
                ID = 225,
                Caption =_translate.ReturnBuy,
                IconId = 225,
                ParentID = 22,
                GhId = $"N_Web_Marjo_Kharid",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.ReturnPurchase.ToInt(-1),
                SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });

        // Purchase returns close the trade groups. With no purchase-return types this loop adds
        // nothing and group 225 is absent.
        for (int i = 0; i < documentType.Count; i++)
        {
            // The Name again serves as the translation key.
            var caption = documentType[i].Name;
            // The code ends up in the keys, for example N_Web_Marjo_Kharid_Add3 for code 3.
            var documentTypeCode = documentType[i].Code;
            // The translated caption is reused by the add button below.
            caption = _translate.GetValue(caption);
            // The entries hang under group 225 when there are two or more types, otherwise under
            // header 22. Group ID 225 is unrelated to shop header 25.
            sbMenu.Add(new MenuModel
            {
                ID = $"{225}{i + 1}".ToInt(-1),
                Caption =caption,
                IconId = 225,
                ParentID = documentType.Count != 1 ? 225 : 22,
                GhId = $"N_Web_Marjo_Kharid",
                GhIdByCode =  $"N_Web_Marjo_Kharid_{documentTypeCode}" ,
                OpenInTabPage = true,CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemParent.Trade.ToInt(-1)}&parent={DocumentTypeParent.ReturnPurchase.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 225,
                    Caption =caption ,
                    GhId = $"N_Web_Marjo_Kharid",
                    GhIdByCode = $"N_Web_Marjo_Kharid_Add{documentTypeCode}",
                    Href = $"Sale/FactorSave?sanadtype={documentTypeCode}&cashDeskAcc={(_tokenHelper.LoginInfo.AccessCashDesk ? "1" : "0")}&storeAcc={(_tokenHelper.LoginInfo.AccessStore ? "1" : "0")}",
                    OpenInTabPage = true
                },
                 DocumentTypeCode = documentTypeCode,
                 DocumentTypeParentCode = DocumentTypeParent.ReturnPurchase.ToInt(-1),
                 SaleSystemCode = SaleSystemType.Trade.ToInt(-1),
                 SaleSystemParentCode = SaleSystemParent.Trade.ToInt(-1)
            });
        }

        #endregion

        // The shop header comes right after the trade groups. It must exist before the shop group
        // nodes and entries that point to 25 are added.
        sbMenu.Add(new MenuModel() { ID = 25, Caption=_translate.GetValue("خرید و فروش فروشگاهی"), ParentID = 20, IsHeader = true });
        
        #region فروشگاهی
       
        #region پیش فاکتور

        // This shop group follows the same rules as the trade groups, but with IDs 250 to 254. Its
        // children are therefore 2501, 2511, 2521 and so on. It reuses the trade icons 221 to 225,
        // and its permission keys are separate from the trade keys.
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.PreInvoice.ToInt(-1)).ToList()??[];
      
        
     
        // Shop group node 250 is added only for two or more pre-invoice types. Otherwise the
        // single entry hangs under header 25.
        if (documentType.Count > 1)
            sbMenu.Add(new MenuModel()
            {
                ID = 250,
                Caption = _translate.Pre_Invoice,
                IconId = 221,
                ParentID = 25,
                GhId = $"N_Web_PishInvoicing",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.PreInvoice.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });

        // Shop entries differ from the trade ones in two ways. The list page gets SaleSystem.Shop
        // as salesystemcode. The add button opens Sale/Shop2, which takes sanadType (capital T)
        // and salesystemcode and no access flags.
        for (int i = 0; i < documentType.Count; i++)
        {
            // Shop entries read the same Name as the matching trade entries.
            var caption = documentType[i].Name;
      
            // The code drives the same five places as in the trade loops, plus the Shop2 add link.
            var documentTypeCode = documentType[i].Code;
            // A type therefore shows the same caption under header 22 and under header 25.
            caption = _translate.GetValue(caption);
            // For a single pre-invoice type with code 5, this adds 2501 under header 25 with list
            // key N_Web_PishInvoicing_5. Its list link has parent PreInvoice, and its add link
            // goes to Sale/Shop2 with sanadType=5.
            sbMenu.Add(new MenuModel
            {
                ID = $"{250}{i + 1}".ToInt(-1),
                Caption =caption ,
                IconId = 221,
                ParentID = documentType.Count != 1 ? 250 : 25,
                GhId = $"N_Web_PishInvoicing",
                GhIdByCode = $"N_Web_PishInvoicing_{documentTypeCode}",
                OpenInTabPage = true,CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}&parent={DocumentTypeParent.PreInvoice.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 221,
                    Caption = caption ,
                    GhId = $"N_Web_PishInvoicing",
                    GhIdByCode = $"N_Web_PishInvoicing_Add{documentTypeCode}",
                    Href = $"Sale/Shop2?sanadType={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}",
                    OpenInTabPage = true
                },
                DocumentTypeCode = documentTypeCode,
                DocumentTypeParentCode = DocumentTypeParent.PreInvoice.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });
        }

        #endregion

        #region فروش کال

        // Sale types for shop use group 251, children 2511 and up, and keys built on
        // "N_Web_Invoicing".
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.Sale.ToInt(-1)).ToList() ?? [];
      
        
     
        // Group node 251 is added only for two or more sale types.
        if (documentType.Count>1)
            sbMenu.Add(new MenuModel()
            {
                ID = 251,
                Caption =_translate.SaleGoods,
                IconId = 222,
                ParentID = 25,
                GhId =  $"N_Web_Invoicing",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.Sale.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });

        // Shop sales run the same filter as trade sales, so groups 222 and 251 always get the same
        // number of entries, in the same order.
        for (int i = 0; i < documentType.Count; i++)
        {
            // The Name becomes the caption after translation.
            var caption = documentType[i].Name;
            // Each shop sale entry shares this DocumentTypeCode with one trade sale entry.
            var documentTypeCode = documentType[i].Code;
            // The two entries for one type have equal captions and differ in parent, ID, keys and
            // SaleSystemCode.
            caption = _translate.GetValue(caption);
            // Shop sale entries reuse trade icon 222 but have their own keys,
            // N_Web_Invoicing_{code}. Trade sales and shop sales are therefore governed by
            // separate keys.
            sbMenu.Add(new MenuModel
            {
                ID = $"{251}{i + 1}".ToInt(-1),
                Caption = caption,
                IconId = 222,
                ParentID = documentType.Count != 1 ? 251 : 25,
                GhId = $"N_Web_Invoicing",
                GhIdByCode = $"N_Web_Invoicing_{documentTypeCode}",
                OpenInTabPage = true,CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}&parent={DocumentTypeParent.Sale.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 222,
                    Caption = caption,  
                    GhId = $"N_Web_Invoicing",
                    GhIdByCode = $"N_Web_Invoicing_Add{documentTypeCode}",
                    Href = $"Sale/Shop2?sanadType={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}",
                    OpenInTabPage = true
                },
                DocumentTypeCode = documentTypeCode,
                DocumentTypeParentCode = DocumentTypeParent.Sale.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });
        }

        #endregion

        #region خرید کال

        // Purchase types for shop use group 252, children 2521 and up, and keys built on
        // "N_Web_invoicingkh".
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.Purchase.ToInt(-1)).ToList()??[];
      
       
       
        // Group node 252 is added only for two or more purchase types.
        if (documentType.Count > 1)
            sbMenu.Add(new MenuModel()
            {
                ID = 252,
                Caption =_translate.BuyGoods,
                IconId = 223,
                ParentID = 25,
                GhId = $"N_Web_invoicingkh",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.Purchase.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });

        // With n purchase types, both trade group 223 and shop group 252 get n entries. Each pair
        // shares a DocumentTypeCode but differs in ID, keys and SaleSystemCode.
        for (int i = 0; i < documentType.Count; i++)
        {
            // The Name is read as in every other loop.
            var caption = documentType[i].Name;
            // The code feeds sanadType in the Shop2 link as well as the list link.
            var documentTypeCode = documentType[i].Code;
            // The translated text becomes both captions.
            caption = _translate.GetValue(caption);
            // The shop purchase add button goes to Sale/Shop2, the same page as shop sales, and
            // only sanadType tells them apart.
            sbMenu.Add(new MenuModel
            {
                ID = $"{252}{i + 1}".ToInt(-1),
                Caption =caption ,
                IconId = 223,
                ParentID = documentType.Count != 1 ? 252 : 25,
                GhId = $"N_Web_invoicingkh",
                GhIdByCode = $"N_Web_invoicingkh_{documentTypeCode}",
                OpenInTabPage = true, CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}&parent={DocumentTypeParent.Purchase.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 223,
                    Caption = caption ,
                    GhId = $"N_Web_invoicingkh",
                    GhIdByCode = $"N_Web_invoicingkh_Add{documentTypeCode}",
                    Href = $"Sale/Shop2?sanadType={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}",
                    OpenInTabPage = true
                },
                DocumentTypeCode = documentTypeCode,
                DocumentTypeParentCode = DocumentTypeParent.Purchase.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });
        }

        #endregion

        #region برگشت از فروش کال

        // Sales-return types for shop use group 253, children 2531 and up, and keys built on
        // "N_Web_marjoFo".
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.ReturnSale.ToInt(-1)).ToList()??[];
      
        
     
        // Group node 253 is added only for two or more sales-return types.
        if (documentType.Count > 1)
            sbMenu.Add(new MenuModel()
            {
                ID = 253,
                Caption =_translate.ReturnSale,
                IconId = 224,
                ParentID = 25,
                GhId = $"N_Web_marjoFo",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.ReturnSale.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });

        // Shop sales returns use icon 224 and keys built on N_Web_marjoFo. Group 253 hangs under
        // header 25.
        for (int i = 0; i < documentType.Count; i++)
        {
            // The Name is read once per type.
            var caption = documentType[i].Name;
            // The code is kept for the keys, the links and DocumentTypeCode.
            var documentTypeCode = documentType[i].Code;
            // The caption translation matches the trade sales-return entry for the same type.
            caption = _translate.GetValue(caption);
            // The list link passes SaleSystemType.Shop as salesystemcode, while
            // SaleSystemParentCode holds SaleSystemParent.Shop, so the two fields hold values from
            // different enums.
            sbMenu.Add(new MenuModel
            {
                ID = $"{253}{i + 1}".ToInt(-1),
                Caption =caption ,
                IconId = 224,
                ParentID = documentType.Count != 1 ? 253 : 25,
                GhId = $"N_Web_marjoFo",
                GhIdByCode =  $"N_Web_marjoFo_{documentTypeCode}",
                OpenInTabPage = true, CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}&parent={DocumentTypeParent.ReturnSale.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 224,
                    Caption = caption ,
                    GhId = $"N_Web_marjoFo",
                    GhIdByCode = $"N_Web_marjoFo_Add{documentTypeCode}",
                    Href = $"Sale/Shop2?sanadType={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}",
                    OpenInTabPage = true
                },
                DocumentTypeCode = documentTypeCode,
                DocumentTypeParentCode = DocumentTypeParent.ReturnSale.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });
        }

        #endregion

        #region برگشت از خرید کال

        // Purchase-return types for shop use group 254, children 2541 and up, and keys built on
        // "N_Web_marjoKh".
        documentType =  documentTypes.Where(c => c.ParentCode == DocumentTypeParent.ReturnPurchase.ToInt(-1)).ToList() ?? [];
      
       
        
     
        // Group node 254 is added only for two or more purchase-return types.
        if (documentType.Count > 1)
            sbMenu.Add(new MenuModel()
            {
                ID = 254,
                Caption =_translate.ReturnBuy,
                IconId = 225,
                ParentID = 25,
                GhId =  $"N_Web_marjoKh",
                IsExpand = true,
                DocumentTypeCode = documentType[0].Code,
                DocumentTypeParentCode = DocumentTypeParent.ReturnPurchase.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });

        // This is the last shop group. After it the buy-and-sell section continues with management
        // header 23.
        for (int i = 0; i < documentType.Count; i++)
        {
            // The Name is read for the final per-type loop.
            var caption = documentType[i].Name;
            // The code appears in keys such as N_Web_marjoKh_Add{code}.
            var documentTypeCode = documentType[i].Code;
            // The caption is translated as in the other loops.
            caption = _translate.GetValue(caption);
            // These are the last entries built from each type in turn. Only 241 below still
            // depends on the query result.
            sbMenu.Add(new MenuModel
            {
                ID = $"{254}{i + 1}".ToInt(-1),
                Caption =caption ,
                IconId = 225,
                ParentID = documentType.Count != 1 ? 254 : 25,
                GhId =  $"N_Web_marjoKh",
                GhIdByCode = $"N_Web_marjoKh_{documentTypeCode}",
                OpenInTabPage = true,CloseAfterLoading=false,
                Href = $"Sale/FactorList?sanadtype={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}&parent={DocumentTypeParent.ReturnPurchase.ToInt(-1)}",
                AddButton = new AddButtonMenuModel
                {
                    IconId = 225,
                    Caption = caption ,
                    GhId = $"N_Web_marjoKh",
                    GhIdByCode = $"N_Web_marjoKh_Add{documentTypeCode}",
                    Href = $"Sale/Shop2?sanadType={documentTypeCode}&salesystemcode={SaleSystemType.Shop.ToInt(-1)}" ,
                    OpenInTabPage = true
                },
                DocumentTypeCode = documentTypeCode,
                DocumentTypeParentCode = DocumentTypeParent.ReturnPurchase.ToInt(-1),
                SaleSystemCode = SaleSystemType.Shop.ToInt(-1),
                SaleSystemParentCode = SaleSystemParent.Shop.ToInt(-1)
            });
        }

        #endregion

        #endregion فروشگاهی
        
        // Header 23 reuses the Management caption of headers 13 and 33.
        sbMenu.Add(new MenuModel {ID = 23, Caption = _translate.Management, ParentID = 20, IsHeader = true});
        
        // 231 opens the buy-and-sell document manager at Sale/FactorManager.
        sbMenu.Add(new MenuModel
            {
                ID = 231, Caption =_translate.ManageBuyAndSaleDocuments, IconId = 231, ParentID = 23,
                GhId = "N_Web_Sl_Sanad_Manage",
                OpenInTabPage = true, Href = "Sale/FactorManager"
            });

            // This entry is added only when the user's modules include code 6 or code 5. Header 23
            // keeps 231 and 233 either way.
            if(_tokenHelper.LoginInfo.Modules.Any(x => x.Code == 6 || x.Code == 5))
                sbMenu.Add(new MenuModel
                {
                    //حسابداری سند های خرید و فروش
                    ID = 232, Caption = "حسابداری اسناد خرید و فروش", IconId = 231, ParentID = 23,
                    OpenInTabPage = true, GhId = "N_Web_Purchase_Sales_Accounting",
                    Href = "Accounting/PurchaseSalesAccounting"
                });
            
            // 233 uses icon 232 and 232 uses icon 231, so icons do not follow IDs here.
            sbMenu.Add(new MenuModel
            {
                //مرور نیمه حجمی
                ID = 233, Caption =_translate.CombinedReviewBuyAndSale, IconId = 232, ParentID = 23,
                GhId = "N_Web_Moror_Nh_Sl",
                OpenInTabPage = true, Href = "Sale/ReportHybridBrowsing"
            });

        // The register header 24 comes after the management header 23.
        sbMenu.Add(new MenuModel {ID = 24, Caption="Point of Sale (POS)", ParentID = 20, IsHeader = true});

        // The register invoice uses the sale document type with the lowest Code. If there is no
        // sale type, entry 241 is left out, but 243 to 245 are still added under header 24.
        var firstSaleDocumentType = documentTypes.OrderBy(x => x.Code).Where(c => c.ParentCode == DocumentTypeParent.Sale.ToInt(-1)).ToList().FirstOrDefault();
        
        // The register entry opens Sale/Shop, not Shop2, with sanadType and SaleSystemType.POS,
        // and it has no add button. Its type is the lowest sale Code, while group 222 took the
        // first sale type in query order, so the two can differ. Header 24's caption is fixed
        // English text, not passed through _translate.
        if (firstSaleDocumentType != null)
            sbMenu.Add(new MenuModel
            {
                ID = 241, Caption = _translate.CashRegisterInvoice, IconId = 241, ParentID = 24,
                GhId = $"N_Web_Sl_Froshghahi"  ,
                OpenInTabPage = true,CloseAfterLoading=false,
                Href = $"Sale/Shop?sanadType={firstSaleDocumentType.Code}" +
                       $"&salesystemcode={SaleSystemType.POS.ToInt(-1)}",
                DocumentTypeCode = firstSaleDocumentType.Code,
                DocumentTypeParentCode = DocumentTypeParent.Sale.ToInt(-1),
                SaleSystemCode = (int) SaleSystemType.POS,
                SaleSystemParentCode = SaleSystemParent.POS.ToInt(-1)
            });
        
         // ID 242 is skipped. 243 lists register documents in Sale/ShopContainer for the POS sale
         // system.
         sbMenu.Add(new MenuModel
            {
                ID = 243, Caption = _translate.CashRegisterDocuments,IconId = 243, ParentID = 24,
                GhId = "N_Web_Sl_SanadListFroshghahi",
                OpenInTabPage = true,
                Href = $"Sale/ShopContainer?salesystemcode={SaleSystemType.POS.ToInt(-1)}"
            });
        // 244 opens and closes the register, again passing SaleSystemType.POS as salesystemcode.
        sbMenu.Add(new MenuModel
            {
                ID = 244, Caption = _translate.OpenCloseCashRegister,IconId = 244, ParentID = 24,
                GhId = "N_Web_Sl_OpenClose",
                OpenInTabPage = true,
                Href = $"Sale/ShopCashOpenClose?salesystemcode={SaleSystemType.POS.ToInt(-1)}"
            });
        // 245 is the only register page whose link carries no salesystemcode.
        sbMenu.Add(new MenuModel
            {
                ID = 245, Caption = _translate.CashRegisterClosingDocuments,IconId = 245, ParentID = 24,
                GhId = "N_Web_Sl_SanadClose",
                OpenInTabPage = true, Href = "Sale/ShopCloseDocument"
            });
        
        #endregion

        #region انبار

        // The warehouse section is 60, with headers 61, 62 and 63.
        sbMenu.Add(new MenuModel {ID = 60, Caption = _translate.Warehouse, IsMain = true, IconId = 60, ParentID = 1000});
        // Warehouse entries link into both the Sale/ and Store/ areas.
        sbMenu.Add(new MenuModel {ID = 61, Caption =_translate.InformationBase, ParentID = 60,IsHeader =true});

        // 611 units of measure link to Sale/UnitList.
        sbMenu.Add(new MenuModel
        {
            ID = 611, Caption = _translate.MeasurementUnit, IconId = 611, ParentID = 61,
            GhId = "N_Web_UnitAnbar",
            OpenInTabPage = true, Href = "Sale/UnitList"
        });
        // 612 opens Sale/ProductGroupList2 under key N_Web_Kalagroup.
        sbMenu.Add(new MenuModel
        {
            ID = 612, Caption = _translate.GoodsAndServicesGroup, IconId = 612, ParentID = 61, GhId = "N_Web_Kalagroup",
            OpenInTabPage = true, Href = "Sale/ProductGroupList2"
        });
        // 613 links to Sale/ProductList under key N_Web_KalaAnbar.
        sbMenu.Add(new MenuModel
        {
            ID = 613, Caption =_translate.DefinGoodsAndServices, IconId = 613, ParentID = 61, OpenInTabPage = true,
            GhId = "N_Web_KalaAnbar",
            Href = "Sale/ProductList"
        });
        // 614 links to Store/StoreList under key N_Web_Anbars.
        sbMenu.Add(new MenuModel
        {
            ID = 614, Caption = _translate.DefinWarehouse, IconId = 614, ParentID = 61, GhId = "N_Web_Anbars",
            OpenInTabPage = true, Href = "Store/StoreList"
        });
        // 615 links to Store/StoreCredit under key N_Web_Etebar_KalaAnbar.
        sbMenu.Add(new MenuModel
        {
            ID = 615, Caption =_translate.CreditInWarehouse, IconId = 615, ParentID = 61, OpenInTabPage = true,
            GhId = "N_Web_Etebar_KalaAnbar",
            Href = "Store/StoreCredit"
        });

        // Header 62 holds two document entries with add buttons and four more pages without them.
        sbMenu.Add(new MenuModel {ID = 62, Caption = _translate.WarehouseDocuments, ParentID = 60,IsHeader =true});

        // Entry and exit documents share Store/InOutList and Store/InOutSave. type=in here and
        // type=out for 622 choose the kind, and the add key is GhId plus "_Add".
        sbMenu.Add(new MenuModel
        {
            ID = 621, Caption =_translate.WarehouseEntryDocument, IconId = 621, ParentID = 62, OpenInTabPage = true,
            CloseAfterLoading=false,
            GhId = "N_Web_inSanadAnbar",
            Href = "Store/InOutList?type=in", AddButton = new AddButtonMenuModel
                {IconId = 621, Caption =_translate.LoginRequest,
                    GhId = "N_Web_inSanadAnbar" ,GhIdByCode = "N_Web_inSanadAnbar_Add" ,  Href = "Store/InOutSave?type=in", OpenInTabPage = true}
        });
        
        // 622 mirrors 621, with type=out in both links.
        sbMenu.Add(new MenuModel
        {
            ID = 622, Caption = _translate.WarehouseExitDocument, IconId = 622, ParentID = 62, OpenInTabPage = true,
            CloseAfterLoading=false,
            GhId = "N_Web_OutSanadAnbar",
            Href = "Store/InOutList?type=out", AddButton = new AddButtonMenuModel
                { IconId = 622, Caption = _translate.ExitRequest,
                    GhId = "N_Web_OutSanadAnbar" ,GhIdByCode = "N_Web_OutSanadAnbar_Add" ,Href = "Store/InOutSave?type=out" , OpenInTabPage = true}
        });

        // This is the same page as the warehouse document manager 631, but opened with a fixed
        // type in the query string.
        sbMenu.Add(new MenuModel
            {
                ID = 624, Caption = _translate.WarehouseOpeningDocument, IconId = 624, ParentID = 62,
                GhId = "N_Web_AnFirstSanad",
                OpenInTabPage = true, Href = "Store/StoreManager?type=8"
            });
        // This also uses StoreManager with a fixed type, like 624 but with a different value.
        sbMenu.Add(new MenuModel
            {
                ID = 627, Caption =_translate.WarehouseClosingDocument, IconId = 627, ParentID = 62,
                GhId = "N_Web_AnEndSanad",
                OpenInTabPage = true, Href = "Store/StoreManager?type=6"
            });
        // 628 links to Store/StoreHandlingList. IDs 625 and 626 are skipped, so header 62 lists
        // 621, 622, 624, 627, 628 and 629.
        sbMenu.Add(new MenuModel
            {
                ID = 628, Caption = _translate.GetValue("انبار گردانی"), IconId = 628, ParentID = 62
                ,OpenInTabPage = true, GhId = "N_Web_AnbarGardani" , Href = "Store/StoreHandlingList"
            });
        // 629 prints barcodes through Sale/Barcodeprint, under key N_Web_PrintBarcode2.
        sbMenu.Add(new MenuModel
            {
                ID = 629, Caption = _translate.GetValue("چاپ بارکد کالا"), IconId = 629, ParentID = 62,
                OpenInTabPage = true, GhId = "N_Web_PrintBarcode2",
                Href = "Sale/Barcodeprint"
            });


        // Header 63 holds the document manager and the review and conversion pages.
        sbMenu.Add(new MenuModel {ID = 63, Caption = _translate.Management, ParentID = 60, IsHeader = true});

        // 631 opens StoreManager with no type value. It is the same page that 624 and 627 open
        // with type=8 and type=6.
        sbMenu.Add(new MenuModel
        {
            ID = 631, Caption = _translate.ManageWarehouseDocuments, IconId = 631, ParentID = 63,
            OpenInTabPage = true,
            GhId = "N_Web_AnbarSanadManage",
            Href = "Store/StoreManager",CloseAfterLoading=false
        });

        // 633 links to Store/ReportRialiBrowsing. ID 632 is skipped.
        sbMenu.Add(new MenuModel
        {
            ID = 633, Caption =_translate.RialReviewWarehouse, IconId = 633, ParentID = 63,
            GhId = "N_Web_Morror_Reyali",
            OpenInTabPage = true, Href = "Store/ReportRialiBrowsing"
        });

        // 634 links to Store/ReportHybridBrowsing, the same page name as the accounting and sale
        // reviews but in the Store area.
        sbMenu.Add(new MenuModel
        {
            ID = 634, Caption =_translate.CombinedReviewWarehouse, IconId = 634, ParentID = 63,
            OpenInTabPage = true, GhId = "N_Web_Morror_AnbarNh",
            Href = "Store/ReportHybridBrowsing"
        });

        // 635 links to Store/DepotRial under key N_Web_ReyaliAnbar.
        sbMenu.Add(new MenuModel
        {
            ID = 635, Caption =_translate.ConvertToRial_Warehouse, IconId = 635,GhId= "N_Web_ReyaliAnbar",
            ParentID = 63, OpenInTabPage = true, Href = "Store/DepotRial"
        });
          // 637 reuses icon 635. ID 636 is skipped.
          sbMenu.Add(new MenuModel
        {
            ID = 637, Caption =_translate.AccountingWarehouse, IconId = 635, ParentID = 63, OpenInTabPage = true,
            GhId = "N_Web_HdesabAnbar",
            Href = "Store/AccountingStoreList"
        });

        #endregion

        #region سامانه حقوق و دستمزد

        // The payroll section is 52, and its headers are 53, 54 and 55 rather than IDs built by
        // appending a digit to 52.
        sbMenu.Add(new MenuModel {ID = 52, Caption = _translate.RightAndSalary, IsMain = true, IconId = 52, ParentID = 1000});
        // Header 53 holds twelve entries: 531 to 539 and 5310 to 5312.
        sbMenu.Add(new MenuModel {ID = 53, Caption = _translate.InformationBase, ParentID = 52, IsHeader = true});

        // 531 links to Salary/ContractList under key N_Web_Hd_Kind.
        sbMenu.Add(new MenuModel
        {
            ID = 531, Caption =_translate.ContractTypes, IconId = 531, ParentID = 53, OpenInTabPage = true,
            GhId = "N_Web_Hd_Kind",
            Href = "Salary/ContractList"
        });
        // From 532 to 535 the icons are shuffled: 532 uses 533, 533 uses 534, 534 uses 535 and 535
        // uses 532.
        sbMenu.Add(new MenuModel
        {
            ID = 532, Caption =_translate.InsuranceJobsTypes, IconId = 533, ParentID = 53, OpenInTabPage = true,
            GhId = "N_Web_Hd_job",
            Href = "Salary/InsuranceJobList"
        });
        // 533 links to Salary/EducationList.
        sbMenu.Add(new MenuModel
        {
            ID = 533, Caption =_translate.EducationTypes, IconId = 534, ParentID = 53, OpenInTabPage = true,
            GhId = "N_Web_Hd_Tahsil",
            Href = "Salary/EducationList"
        });
        // 534 links to Salary/WorkshopList.
        sbMenu.Add(new MenuModel
        {
            ID = 534, Caption =_translate.Workshops, IconId = 535, ParentID = 53, OpenInTabPage = true, GhId = "N_Web_Hd_kargah",
            Href = "Salary/WorkshopList"
        });
        // 535 links to Salary/CostCenterList, with the icon the shuffle above leaves for it.
        sbMenu.Add(new MenuModel
        {
            ID = 535, Caption = _translate.ServiceLocation, IconId = 532, ParentID = 53, GhId = "N_Web_Hd_mhazineh",
            OpenInTabPage = true, Href = "Salary/CostCenterList"
        });
        // 536 links to Salary/EmployeList under key N_Web_Hd_karmand.
        sbMenu.Add(new MenuModel
        {
            ID = 536, Caption = _translate.Staff, IconId = 536, ParentID = 53, GhId = "N_Web_Hd_karmand", OpenInTabPage = true,
            Href = "Salary/EmployeList"
        });
        // 537 links to Salary/FactorsList, a payroll page unrelated to the Sale/FactorList invoice
        // pages.
        sbMenu.Add(new MenuModel
        {
            ID = 537, Caption = _translate.SalaryFactors, IconId = 537, ParentID = 53, GhId = "N_Web_Hd_Amel",
            OpenInTabPage = true, Href = "Salary/FactorsList"
        });
        // 538 links to Salary/CoefficientList.
        sbMenu.Add(new MenuModel
        {
            ID = 538, Caption =_translate.SystemCoefficients, IconId = 538, ParentID = 53, OpenInTabPage = true,
            GhId = "N_Web_Hd_Zarayeb",
            Href = "Salary/CoefficientList"
        });
        // 539 and 5310 use keys with no underscore after the N (NWebVamTypes, NWebVams).
        // Permission keys follow no single pattern and must be copied exactly.
        sbMenu.Add(new MenuModel
        {
            ID = 539, Caption =_translate.GetValue("انواع وام"), IconId = 539, ParentID = 53, OpenInTabPage = true,
            GhId = "NWebVamTypes",
            Href = "Salary/LoanTypeList"
        });
        // Past nine entries under header 53, the position is appended as two digits: 5310, 5311
        // and 5312.
        sbMenu.Add(new MenuModel
        {
            ID = 5310, Caption =_translate.GetValue("وام ها"), IconId = 5310, ParentID = 53, OpenInTabPage = true, 
            GhId = "NWebVams",
            Href = "Salary/LoanList"
        });
        
        // 5311 uses the usual N_Web_ key form.
        sbMenu.Add(new MenuModel
        {
            ID = 5311, Caption =_translate.DefinOrganizationalPosition, IconId = 5311, ParentID = 53, OpenInTabPage = true,
            GhId = "N_Web_Hd_Post",
            Href = "Salary/OrganizationalPositionList"
        });
        
        // 5312 uses a third form, NWeb_RadifPeiman.
        sbMenu.Add(new MenuModel
        {
            ID = 5312, Caption = _translate.GetValue("ردیف پیمان") , IconId = 5312, ParentID = 53, OpenInTabPage = true, 
            GhId = "NWeb_RadifPeiman",
            Href = "Salary/TreatyRowList"
        });

        // Header 54 reuses the Operation caption of header 12.
        sbMenu.Add(new MenuModel {ID = 54, Caption = _translate.Operation, ParentID = 52, IsHeader = true});
        // 541 links to Salary/RulingsList.
        sbMenu.Add(new MenuModel
        {
            ID = 541, Caption =_translate.PersonnelRules, IconId = 541, ParentID = 54, OpenInTabPage = true,
            GhId = "N_Web_Hd_Hokm",
            Href = "Salary/RulingsList"
        });
        // 542 links to Salary/ClockDeviceList under key N_Web_Hd_Import.
        sbMenu.Add(new MenuModel
        {
            ID = 542, Caption =_translate.LoginFromWatchDevice, IconId = 542, ParentID = 54, OpenInTabPage = true,
            GhId = "N_Web_Hd_Import",
            Href = "Salary/ClockDeviceList"
        });
        // 543 links to Salary/FunctionList under key N_Web_Hd_ReportMonth.
        sbMenu.Add(new MenuModel
            {
                ID = 543, Caption =_translate.RegisterFunction, IconId = 543, ParentID = 54, OpenInTabPage = true,
                GhId = "N_Web_Hd_ReportMonth",
                Href = "Salary/FunctionList"
            });

        // 544 links to Salary/SalaryReceiptExport, a different page from 551's receipt list.
        sbMenu.Add(new MenuModel
            {
                ID = 544, Caption = _translate.IssuanceSalaryReceipt, IconId = 544, ParentID = 54, OpenInTabPage = true, GhId = "N_Web_Hd_Fish",
                Href = "Salary/SalaryReceiptExport"
            });

        // Header 55 reuses the Management caption.
        sbMenu.Add(new MenuModel {ID = 55, Caption = _translate.Management, ParentID = 52, IsHeader = true});

        // 551 links to Salary/SalaryReceiptList under key N_Web_Hd_List.
        sbMenu.Add(new MenuModel
            {
                ID = 551, Caption = _translate.LegalList, IconId = 551, ParentID = 55, OpenInTabPage = true,
                GhId = "N_Web_Hd_List",
                Href = "Salary/SalaryReceiptList"
            });

        // 552 links to Salary/SummaryFormList under key N_Web_SoratKholase.
        sbMenu.Add(new MenuModel
        {
            ID = 552, Caption = _translate.SummaryForm, IconId = 552, ParentID = 55, OpenInTabPage = true,
            GhId = "N_Web_SoratKholase",
            Href = "Salary/SummaryFormList"
        });

        #endregion

        #region تولید

        // The production section is 96, and its headers are 97, 98 and 99.
        sbMenu.Add(new MenuModel
            {ID = 96, Caption = _translate.GetValue("تولید"), IsMain = true, IconId = 96, ParentID = 1000});
        
        // Every production caption comes from GetValue with a literal key, except header 97, which
        // uses _translate.InformationBase.
        sbMenu.Add(new MenuModel {ID = 97, Caption = _translate.InformationBase, ParentID = 96, IsHeader = true});

        // 971 links to Production/FormulaList.
        sbMenu.Add(new MenuModel
        {
            ID = 971, Caption = _translate.GetValue("فرمول های تولید"), IconId = 971, ParentID = 97,
            OpenInTabPage = true,
            GhId = "N_Web_Pr_Formula",
            Href = "Production/FormulaList"
        });
        
        // 972 links to Production/CostTypeList.
        sbMenu.Add(new MenuModel
        {
            ID = 972, Caption =_translate.GetValue("هزینه های مستقیم تولید"), IconId = 972, ParentID = 97,
            OpenInTabPage = true,
            GhId = "N_Web_Pr_Costs",
            Href = "Production/CostTypeList"
        });


        // Header 98 takes its caption from a literal key, not from the _translate.Operation
        // property that headers 12 and 54 use.
        sbMenu.Add(new MenuModel {ID = 98, Caption = _translate.GetValue("عملیات"), ParentID = 96, IsHeader = true});

        // 981 links to Production/RequestList.
        sbMenu.Add(new MenuModel
        {
            ID = 981, Caption = _translate.GetValue("درخواست تولید") , IconId = 981, ParentID = 98,
            OpenInTabPage = true,
            GhId = "N_Web_Pr_Request",
            Href = "Production/RequestList"
        });
        
        // 982 links to Production/ForecastList.
        sbMenu.Add(new MenuModel
        {
            ID = 982, Caption = _translate.GetValue("کارت پیش بینی تولید"), IconId = 982, ParentID = 98,
            OpenInTabPage = true,
            GhId = "N_Web_Pr_Forecast",
            Href = "Production/ForecastList"
        });
        
        // 983 links to Production/OrderList.
        sbMenu.Add(new MenuModel
        {
            ID = 983, Caption = _translate.GetValue("کارت تولید"), IconId = 983, ParentID = 98,
            OpenInTabPage = true,
            GhId = "N_Web_Pr_Order",
            Href = "Production/OrderList"
        });
        
        
        // Header 99 also takes its caption from a literal key, the same one header 71 uses.
        sbMenu.Add(new MenuModel {ID = 99, Caption = _translate.GetValue("مدیریت"), ParentID = 96, IsHeader = true});

        // 991 opens Production/ProductionManagement.
        sbMenu.Add(new MenuModel
        {
            ID = 991, Caption = _translate.GetValue("مدیریت کارت های تولید") , IconId = 991, ParentID = 99,
            OpenInTabPage = true,
            GhId = "N_Web_Pr_Management",
            Href = "Production/ProductionManagement"
        });
        // Entry 993 is added before 992, so list order and ID order differ under header 99.
        sbMenu.Add(new MenuModel
        {
            ID = 993, Caption = _translate.GetValue("محاسبه قیمت تمام شده") , IconId = 992, ParentID = 99,
            OpenInTabPage = true,
            GhId = "N_Web_Pr_PrimeCost",
            Href = "Production/ProductionPrimeCost"
        });
        // 992 shares IconId 992 with 993.
        sbMenu.Add(new MenuModel
        {
            ID = 992, Caption = _translate.GetValue("حسابداری تولید"), IconId = 992, ParentID = 99, 
            OpenInTabPage = true,
            GhId = "N_Web_Pr_Accounting",
            Href = "Production/ProductionAccounting"
        });

        #endregion

        #region عمومی

        // Section 40 adds header 42 before 41 and 43, so its people block comes first in the list.
        sbMenu.Add(new MenuModel
            {ID = 40, Caption = _translate.General, IsMain = true, IconId = 40, ParentID = 1000});
        // Header 42 uses the People caption, which entry 422 also uses.
        sbMenu.Add(new MenuModel
        {
            ID = 42, Caption = _translate.People,  ParentID = 40, IsHeader = true
        });
        // 421 links to General/AccountGrouplist.
        sbMenu.Add(new MenuModel
        {
            ID = 421, Caption = _translate.PeopleGroup , IconId = 421, ParentID = 42, OpenInTabPage = true,
            GhId = "N_Web_GroupTh" ,
            Href = "General/AccountGrouplist"
        });
        // 422 links to General/AccountList. When the contacts entry is added, it follows 422 and
        // comes before 423.
        sbMenu.Add(new MenuModel
        {
            ID = 422, Caption = _translate.People , IconId = 422, ParentID = 42, GhId = "N_Web_Th_Tarafhesab", 
            OpenInTabPage = true,
            Href = "General/AccountList"
        });
        // The contacts entry uses the same GhId as the people entry 422. One permission therefore
        // controls both.
        if (hasMelroriaOrMeldevik)
            sbMenu.Add(new MenuModel
            {
                ID = 425, Caption =_translate.GetValue("مخاطبین") , IconId = 422, ParentID = 42, GhId = "N_Web_Th_Tarafhesab", 
                OpenInTabPage = true,
                Href = "General/AudienceList"
            });
        // 423 links to General/CurrencyList.
        sbMenu.Add(new MenuModel
        {
            ID = 423, Caption = _translate.CurrencyTypes , IconId = 423, ParentID = 42, GhId = "N_Web_ArzType", 
            OpenInTabPage = true,
            Href = "General/CurrencyList"
        });
        // 424 links to General/CurrencyRateList.
        sbMenu.Add(new MenuModel
        {
            ID = 424, Caption = _translate.CurrencyRate, IconId = 424, ParentID = 42, GhId = "N_Web_ArzPrice", 
            OpenInTabPage = true,
            Href = "General/CurrencyRateList"
        });

        // Header 41 appears after all of header 42's entries in the list.
        sbMenu.Add(new MenuModel {ID = 41, Caption = _translate.InformationBase, ParentID = 40, IsHeader = true});
        // In demo deployments the user and notification definitions are left out, while the branch
        // entry 413 under the same header is still added.
        if (!AppConfigurationManager.AppSettings.IsDemo)
        {
            // 411 links to General/UserList under key N_Web_User.
            sbMenu.Add(new MenuModel
            {
                ID = 411, Caption = _translate.DefinUser, IconId = 411, ParentID = 41, OpenInTabPage = true,
                GhId = "N_Web_User",
                Href = "General/UserList"
            });
            // 412 links to General/NotificationList under key N_Web_Alarm.
            sbMenu.Add(new MenuModel
            {
                ID = 412, Caption = _translate.DefinNotification, IconId = 412, ParentID = 41, GhId = "N_Web_Alarm",
                OpenInTabPage = true,
                Href = "General/NotificationList"
            });
        }

        // 413 links to General/ShobeList under key N_Web_Shobeh.
        sbMenu.Add(new MenuModel
        {
            ID = 413, Caption = _translate.Branch, IconId = 413, ParentID = 41, GhId = "N_Web_Shobeh",
            OpenInTabPage = true, Href = "General/ShobeList"
        });

       
        // Header 43 reuses the General caption of section 40.
        sbMenu.Add(new MenuModel {ID = 43, Caption = _translate.General, ParentID = 40, IsHeader = true});
        // 431 links to General/FinancialYearList.
        sbMenu.Add(new MenuModel
        {
            ID = 431, Caption = _translate.ManageFinancialCourse, IconId = 431, ParentID = 43,
            GhId = "N_Web_Salmali",
            OpenInTabPage = true, Href = "General/FinancialYearList"
        });
        

        #endregion

        #region گزارشات

        // The reports section has ID 500 but IconId 50. Its header is 5001, and its pages are
        // 50011 to 50016.
        sbMenu.Add(new MenuModel
            {ID = 500, Caption = _translate.Reports, IsMain = true, IconId = 50, ParentID = 1000});
        // Header 5001 reuses the Reports caption of its section.
        sbMenu.Add(new MenuModel
        {
            ID = 5001, Caption = _translate.Reports, ParentID = 500, IsHeader = true
        });

        // Report icons run from 511 and are unrelated to the entry IDs; 50011 uses 511.
        sbMenu.Add(new MenuModel
        {
            ID = 50011, Caption =_translate.AccountingReports, IconId = 511, ParentID = 5001,
            GhId = "N_Web_Hs_Report",
            OpenInTabPage = true, Href = "Accounting/ReportAccounting"
        });
        // 50012 links to Treasury/ReportTreasury with icon 512.
        sbMenu.Add(new MenuModel
        {
            ID = 50012, Caption = _translate.ReceiptAndPaymentReports , IconId = 512, ParentID = 5001,
            GhId = "N_Web_TRs_Report",
            OpenInTabPage = true, Href = "Treasury/ReportTreasury"
        });

        // 50013 links to Store/ReportStore with icon 513.
        sbMenu.Add(new MenuModel
        {
            ID = 50013, Caption = _translate.WarehouseReports, IconId = 513, ParentID = 5001,
            GhId = "N_Web_An_Report",
            OpenInTabPage = true, Href = "Store/ReportStore"
        });
        // From 50014 on, every report page uses icon 514.
        sbMenu.Add(new MenuModel
        {
            ID = 50014, Caption =_translate.PurchaseAndSaleReports, IconId = 514, ParentID = 5001,
            OpenInTabPage = true, GhId = "N_Web_Sl_Report",
            Href = "Sale/SaleReport"
        });
        // 50015 links to Sale/ShopReport.
        sbMenu.Add(new MenuModel
        {
            ID = 50015, Caption = _translate.StoreReports, IconId = 514, ParentID = 5001, GhId = "N_Web_Shop_Report",
            OpenInTabPage = true, Href = "Sale/ShopReport"
        });
        // 50016 links to Production/ProductionReport and is the last report page.
        sbMenu.Add(new MenuModel
        {
            ID = 50016, Caption = _translate.GetValue("گزارشات تولید"), IconId = 514, ParentID = 5001, GhId = "N_Web_Production_Report",
            OpenInTabPage = true, Href = "Production/ProductionReport"
        });
        #endregion
            
        #region فروشگاه اینترنتی
        // The online-shop section is 70 with header 71 and one page 712.
        sbMenu.Add(new MenuModel
            {ID = 70, Caption = _translate.GetValue("فروشگاه اینترنتی"), IsMain = true, IconId = 70, ParentID = 1000});


        // Header 71 takes its caption from a literal key.
        sbMenu.Add(new MenuModel {ID = 71, Caption = _translate.GetValue("مدیریت"), ParentID = 70, IsHeader = true});

        // 712 opens Setting/Eshop under key NSaleSet. ID 711 is skipped.
        sbMenu.Add(new MenuModel
        {
            ID = 712, Caption = _translate.GetValue("تنظیمات عمومی فروشگاه اینترنتی"), IconId = 712, ParentID = 71,
            GhId = "NSaleSet",
            OpenInTabPage = true, Href = "Setting/Eshop"
        });
        #endregion

        #region حسابداری مالیاتی

        // The tax section is 80 with a single header 81, whose pages are 811 to 815.
        sbMenu.Add(new MenuModel
            {ID = 80, Caption = _translate.GetValue("حسابداری مالیاتی"), IsMain = true, IconId = 80, ParentID = 1000});
        // Header 81 uses the same literal caption key as headers 98 and 92.
        sbMenu.Add(new MenuModel {ID = 81, Caption = _translate.GetValue("عملیات"), ParentID = 80, IsHeader = true});
        // Tax pages use lowercase Href values such as sale/taxsetting, and they are passed on
        // exactly as written.
        sbMenu.Add(new MenuModel
        {
            ID = 811, Caption = _translate.GetValue("تنظیمات  سامانه مودیان"), IconId = 811, ParentID = 81,
            GhId = "N_Web_TaxSetting",
            OpenInTabPage = true, Href = "sale/taxsetting"
        });
        // 812 uses icon 813 and 813 uses icon 812.
        sbMenu.Add(new MenuModel
        {
            ID = 812, Caption = _translate.GetValue("بررسی و کنترل اسناد"), IconId = 813, ParentID = 81,
            GhId = "NWeb_Tax_Inquery",
            OpenInTabPage = true, Href = "sale/taxcontrol"
        });
        // 813 links to sale/taxlist under key N_Web_TaxList.
        sbMenu.Add(new MenuModel
            {
                ID = 813, Caption = _translate.GetValue("ارسال اسناد به سامانه مودیان"), IconId = 812, ParentID = 81,
                GhId = "N_Web_TaxList", OpenInTabPage = true
                , Href = "sale/taxlist"
            });
        // 814 links to sale/taximportexcel and also uses icon 812.
        sbMenu.Add(new MenuModel
            {
                ID = 814, Caption = _translate.GetValue("دریافت فایل اکسل مالیاتی"), IconId = 812, ParentID = 81
                , OpenInTabPage = true, GhId = "N_Web_ImportTaxExcel" , Href = "sale/taximportexcel"
            });
        // 815 links to sale/taximportlist and also uses icon 812.
        sbMenu.Add(new MenuModel
            {
                ID = 815, Caption = _translate.GetValue("ارسال فایل اکسل مالیاتی"), IconId = 812, ParentID = 81,
                GhId = "N_Web_SendTaxExcel",
                OpenInTabPage = true, Href = "sale/taximportlist"
            });

        #endregion
        
        
        #region ارسال پیامک

        // The SMS section is 90, with header 91 for base data and header 92 for operations.
        sbMenu.Add(new MenuModel
            {ID = 90, Caption =_translate.GetValue("ارسال پیامک") , IsMain = true, IconId = 90, ParentID = 1000});

        // Header 91's caption is a literal key, as is every caption in the SMS section.
        sbMenu.Add(new MenuModel {ID = 91, Caption =_translate.GetValue("اطلاعات پایه") , ParentID = 90, IsHeader = true});

        // 911 links to general/smstemplatelist under key N_Web_SmsTemplate.
        sbMenu.Add(new MenuModel
        {
            ID = 911, Caption =_translate.GetValue("الگوی متن پیام") , IconId = 911, ParentID = 91, GhId = "N_Web_SmsTemplate",
            OpenInTabPage = true, Href = "general/smstemplatelist"
        });
        
        // 912 links straight to a save page, general/smssendingportsave, not to a list.
        sbMenu.Add(new MenuModel
        {
            ID = 912, Caption =_translate.GetValue("درگاه ارسال پیام") , IconId = 912, 
            ParentID = 91 , GhId = "N_Web_SmsSetting",
            OpenInTabPage = true, Href = "general/smssendingportsave"
        });

        // Header 92 uses the same literal caption key as headers 81 and 98.
        sbMenu.Add(new MenuModel {ID = 92, Caption = _translate.GetValue("عملیات"), ParentID = 90, IsHeader = true});

        // 921 links to general/smssendandreceivelist and is the last entry added to the list.
        sbMenu.Add(new MenuModel
        {
            ID = 921, Caption = _translate.GetValue("ارسال و دریافت پیامک"), IconId = 921, ParentID = 92,
            OpenInTabPage = true,
            GhId = "N_Web_SmsSendReceive",
            Href = "general/smssendandreceivelist"
        });
        #endregion
        // The list goes back flat. Any code that builds a tree from it has to link entries through
        // ParentID.
        return sbMenu;
    }
}
