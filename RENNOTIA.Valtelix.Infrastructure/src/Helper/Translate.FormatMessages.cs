/*
 * Exposes a set of Persian message texts as read-only properties of the ITranslate implementation,
 * most of them composite format strings with numbered placeholders such as {0}. Each getter passes
 * its literal to GetValue and returns whatever that call yields. Nothing is cached, so GetValue
 * runs again on every read. A caller reads a property and then fills the placeholders itself, so
 * the argument count must match the highest index in the text. With string.Format, a missing
 * argument throws FormatException and extra ones are ignored. The properties share no state and
 * can be read in any order.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    public partial class Translate : ITranslate
    {
        public string Format_Row_ValueEnteredForTrackingDateNotValid => GetValue("ردیف {0} مقدار وارد شده برای تاریخ پیگیری نامعتبر است");
        public string Format_Row_ValueEnteredForExpireDateNotValid => GetValue("ردیف {0} مقدار وارد شده برای تاریخ انقضا نامعتبر است");
        /// <summary>
        /// Takes three arguments: {0} is the row, and {1} and {2} are rendered as {1}({2}) right
        /// after the moin reference. Tracing 4, A, B through string.Format names row 4 and shows
        /// A(B), so the order of the last two arguments decides what lands inside the parentheses.
        /// </summary>
        public string Format_Row_ForMoin_InsertBlankTafsilNotPossible => GetValue("ردیف {0} امکان ثبت حساب تفصیل خالی برای معین {1}({2}) وجود ندارد");
        public string Format_Row_ForMoin_InsertTafsil_NotPossible => GetValue("ردیف {0} امکان ثبت تفصیل {1}({2}) برای معین {3}({4}) وجود ندارد");
        public string Format_Row_ForMoin_InsertBlankCostCenterNotPossible => GetValue("ردیف {0} امکان ثبت مرکز هزینه خالی برای معین {1}({2}) وجود ندارد");
        public string Format_Row_ForMoin_InsertCostCenter_NotPossible => GetValue("ردیف {0} امکان ثبت مرکز هزینه {1}({2}) برای معین {3}({4}) وجود ندارد");
        /// <summary>
        /// The project pair mirrors the cost-center pair above. Three arguments for the blank case,
        /// five for the named case, and the moin pair is always the last two in the five-argument
        /// form.
        /// </summary>
        public string Format_Row_ForMoin_InsertBlankProjectNotPossible => GetValue("ردیف {0} امکان ثبت پروژه خالی برای معین {1}({2}) وجود ندارد");
        public string Format_Row_ForMoin_InsertProject_NotPossible => GetValue("ردیف {0} امکان ثبت پروژه {1}({2}) برای معین {3}({4}) وجود ندارد");
        public string Format_Row_AmountOfBothDebtorAndCreditorCannotBeZero => GetValue("ردیف {0} مبلغ بدهکار و بستانکار هر دو نمی تواند صفر باشد");
        public string Format_Row_DebtorCreditorAmountNotEnteredCorrectly => GetValue("ردیف {0} مبلغ بدهکار و بستانکار درست وارد نشده است");
        public string Format_Row_MoinAccount_DebtorDuringPeriod_InsertImpossible => GetValue("ردیف {0} حساب معین {1} در وضعیت بدهکار طی دوره میباشد با ثبت سند مانده حساب بستانکار میشود امکان ثبت سند وجود ندارد");
        public string Format_Row_MoinAccount_CreditorDuringPeriod_InsertImpossible => GetValue("ردیف {0} حساب معین {1} در وضعیت بستانکار طی دوره میباشد با ثبت سند مانده حساب بدهکار میشود امکان ثبت سند وجود ندارد");
        public string Format_Id_HasAccoutingTurnover_EditCurrencyImpossible => GetValue("شناسه {0} دارای گردش حسابداری می باشد امکان ویرایش ارز وجود ندارد");
        public string Format_Id_HasAccoutingTurnover_EditNameImpossible => GetValue("شناسه {0} دارای گردش حسابداری می باشد امکان ویرایش نام وجود ندارد");
        /// <summary>
        /// Unlike its neighbours, this text has no placeholder. Any argument passed to
        /// string.Format is ignored, and the message always speaks of the counterparty's detail
        /// account in general.
        /// </summary>
        public string Format_Name_HasAccoutingTurnover_EditNameImpossible => GetValue("حساب تفصیلی مربوط به طرف حساب دارای گردش حسابداری می باشد امکان ویرایش نام وجود ندارد");
        public string Format_Id_HasAccoutingTurnover_EditIdImpossible => GetValue("شناسه {0} دارای گردش حسابداری می باشد امکان ویرایش شناسه وجود ندارد");
        /// <summary>
        /// One argument, the counterparty code, reported as already present in the counterparty
        /// list.
        /// </summary>
        public string Format_CustomerCode_AlreadyRegisteredToCustomerList => GetValue("کد طرف حساب {0} قبلا در لیست طرف حساب ها ثبت شده است");
        public string Format_FieldValue_NotEntered => GetValue("مقدار فیلد {0} وارد نشده است");
        public string Format_FieldValue_MustBeNumber => GetValue("مقدار فیلد {0} باید عددی باشد");
        public string Format_FieldValue_NotEnteredCorrectly => GetValue("مقدار فیلد {0} درست وارد نشده");
        /// <summary>
        /// This text has no placeholder, so the description length limit is not shown. A caller
        /// that wants the limit in the message has to add it separately.
        /// </summary>
        public string SummeryMaxLength => GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیشتر از حد مجاز است");
        /// <summary>
        /// One argument, the barcode reported as a duplicate.
        /// </summary>
        public string Format_Barcode_IsDuplicate => GetValue("بارکد {0} تکراری است");
        public string Format_ProductGroupCode_HasProduct_DeleteImpossible => GetValue("کد گروه کالای {0} دارای کالا می باشد. امکان حذف وجود ندارد");
        public string Format_ProductGroupCode_HasSubGroup_DeleteImpossible => GetValue("کد گروه کالای {0} دارای زیر گروه می باشد. امکان حذف وجود ندارد");
        public string Format_ProductId_HasDocument_DeleteImpossible => GetValue("کالا با شناسه {0} دارای سند می باشد. امکان حذف وجود ندارد");
        public string Format_Product_UsedInTheSaleBuyDocument_DeleteImpossible => GetValue("کالای {0} در سند خرید فروش استفاده شده است امکان حذف وجود ندارد");
        public string Format_TaxInRowOfProduct_Incorrect => GetValue("مالیات در ردیف مربوط به کالای {0} اشتباه است");
        public string Format_TollInRowOfProduct_Incorrect => GetValue("عوارض در ردیف مربوط به کالای {0} اشتباه است");
        public string Format_DiscountIRowOfProduct_Incorrect => GetValue("تخفیف در ردیف مربوط به کالای {0} اشتباه است");
        public string Format_SumPriceInRowOfProduct_Incorrect => GetValue("جمع مبلغ در ردیف مربوط به کالای {0} اشتباه است");
        /// <summary>
        /// This text contains a {0} placeholder for the product identifier even though its name has
        /// no Format prefix, so it must still be formatted before display.
        /// </summary>
        public string CantDeleteProductInTag => GetValue("کالا با شناسه {0} در شمارش تگ استفاده شده، امکان حذف وجود ندارد");
        public string Format_Unit_UsedAsProductUnit_DeleteImpossible => GetValue("واحد سنجش {0} به عنوان واحد کالا استفاده شده. امکان حذف وجود ندارد");
        public string Format_Unit_UsedAsProductSubUnit_DeleteImpossible => GetValue("واحد سنجش {0} به عنوان واحد فرعی کالا استفاده شده. امکان حذف وجود ندارد");
        public string Format_Subunit_UsedInTheSaleBuyDocument_DeleteImpossible => GetValue("واحد فرعی {0} در سند خرید فروش استفاده شده است امکان حذف آن وجود ندارد");
        public string Format_ShoppingCenterCode_HasDocument_DeleteImpossible => GetValue("کد مرکز خرید و فروش {0} دارای سند می باشد. امکان حذف وجود ندارد");
        public string Format_Id_AlreadyRegistered => GetValue("شناسه {0} قبلا در سیستم ثبت شده است");
        public string Format_TafsilGroup_HasLinkWithMoin => GetValue("گروه تفصیل {0} دارای ارتباط با معین می باشد");
        public string Format_TafsilGroup_HasTafsilLevel_DeleteImpossible => GetValue("گروه تفصیل {0} دارای سطح تفصیلی می باشد، امکان حذف وجود ندارد");
        /// <summary>
        /// Takes two arguments: {0} is the identifier and {1} is the name it was already created
        /// with.
        /// </summary>
        public string Format_TafsilWithlI_Name_AlreadyCreatedInSystem => GetValue("تفصیل با شناسه {0} قبلا در سیستم با نام {1} ایجاد شده است");
        public string Format_Tafsil_HasStore_DeleteImpossible => GetValue("برای تفصیل {0} انبار تعریف شده امکان حذف وجود ندارد");
        public string Format_Tafsil_HasCustomer_DeleteImpossible => GetValue("برای تفصیل {0} طرفحساب ایجاد شده امکان حذف وجود ندارد");
        public string Format_Tafsil_HasBank_DeleteImpossible => GetValue("برای تفصیل {0} حساب بانکی ایجاد شده امکان حذف وجود ندارد");
        public string Format_Tafsil_HasShoppingCenter_DeleteImpossible => GetValue("برای تفصیل {0} مرکز خرید یا فروش ایجاد شده امکان حذف وجود ندارد");
        public string Format_Tafsil_HasAssets_DeleteImpossible => GetValue("برای تفصیل {0} دارایی در سیستم اموال تعریف شده است امکان حذف وجود ندارد");
        public string Format_Tafsil_HasAccountDocument_DeleteImpossible => GetValue("برای تفصیل {0} سند حسابداری ثبت شده است امکان حذف تفصیل وجود ندارد");
        public string Format_MoainCode_AlreadyRegistered => GetValue("کد معین {0} قبلا در سیستم ثبت شده است");
        public string Format_Moin_HasTurnoverInTreasuryDocuments_DeleteImpossible => GetValue("معین {0} دارای گردش در اسناد خزانه می باشد امکان حذف وجود ندارد");
        public string Format_Moin_HasTurnoverInAccountDocuments_DeleteImpossible => GetValue("معین {0} دارای گردش در اسناد حسابداری می باشد امکان حذف وجود ندارد");
        public string Format_Moin_HasAccountInAllkindsOfCostOrIncome_DeleteImpossible => GetValue("معین {0} دارای حساب در انواع هزینه یا درآمد می باشد امکان حذف وجود ندارد");
        public string Format_Moain_UsedInDefinitionOfTreasuryCashDesk_DeleteImpossible => GetValue("معین {0} در تعریف صندوق خزانه استفاده شده، امکان حذف وجود ندارد");
        public string Format_ForTafsil_TreasuryCashDeskDefined_DeleteImpossible => GetValue("برای تفصیل {0} صندوق خزانه تعریف شده است امکان حذف وجود ندارد");
        public string Format_AccountNumber_AlreadyRegistered => GetValue("شماره حساب {0} قبلا در سیستم ثبت شده است");
        public string Format_TotalCode_AlreadyRegistered => GetValue("کد کل {0} قبلا در سیستم ثبت شده است");
        public string Format_TotalAccount_HasMoainAccount_DeleteImpossible => GetValue("برای حساب کل {0} حساب معین تعریف شده امکان حذف وجود ندارد");
        public string Format_Group_HasTotalAccount_DeleteImpossible => GetValue("برای گروه {0} حساب کل تعریف شده امکان حذف وجود ندارد");
        /// <summary>
        /// Takes three arguments: {0} and {1} appear side by side before the moin in {2}. This text
        /// is for removing the link between a group and a moin.
        /// </summary>
        public string Format_Group_ForMoin_HasAccountDocument_DeleteLinkImpossible => GetValue("گروه {0} {1} برای معین {2} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد");
        /// <summary>
        /// Takes four arguments for adding a group. {0} and {1} describe the group, {2} is the
        /// target moin, and {3} is the moin that already has accounting documents.
        /// </summary>
        public string Format_InsertGroup_NotPossibleForMoin_CauseHasAccountDocument => GetValue("امکان اضافه کردن گروه {0} {1} برای معین {2} وجود ندارد معین {3} دارای سند حسابداری می باشد");
        /// <summary>
        /// One argument, the row whose date is earlier than the previous row or the reconciliation
        /// start.
        /// </summary>
        public string Format_RowDate_CannotBeSmallerThanPreviousRowOrStartOfConflict => GetValue("تاریخ ردیف {0} نمی تواند از ردیف قبل یا از شروع مغایرت گیری کوچکتر باشد");
        public string Format_NumberOf_SelectedRecordParticipatedInConflict_EditImpossible => GetValue("تعداد {0} رکورد انتخاب شده در مغایریت گیری شرکت کرده است امکان ویرایش این محدوده وجود ندارد");
        public string Format_Store_HasDocument_DeleteImpossible => GetValue("انبار {0} دارای سند می باشد. امکان حذف وجود ندارد");
        public string Format_Store_HasProduct_DeleteImpossible => GetValue("انبار {0} دارای کالا می باشد. امکان حذف وجود ندارد");
        /// <summary>
        /// Takes two arguments, the invoice serial as {0} and the article code as {1}. The text
        /// reports only the error, with no success part.
        /// </summary>
        public string Format_StoreDocumentsWereSuccessfullyRialededBeforeInvoiceSerial_AnErrorOccurred => GetValue("سریال فاکتور {0} کد آرتیکل {1} با خطا مواجه گردید");
        /// <summary>
        /// {0} appears twice. A single argument fills both places: the serial up to which store
        /// documents were valued in rials, and the serial that failed. The message adds that no
        /// matching production-notice code exists.
        /// </summary>
        public string Format_StoreDocumentsWereSuccessfullyRialededBeforeInvoiceSerialTolid_AnErrorOccurred => GetValue("اسناد انبار تا قبل از سریال فاکتور {0} با موفقیت ریالی شد. سریال فاکتور {0} با خطا مواجه گردید. کد متناظر با اعلامیه تولید وجود ندارد");
        public string Format_StoreDocumentsWereSuccessfullyApprovedBeforeInvoiceSerial_AnErrorOccurred => GetValue("اسناد انبار تا قبل از سریال فاکتور {0} با موفقیت تایید شد. سریال فاکتور {0} با خطا مواجه گردید");
        /// <summary>
        /// One argument, the store or sale document serial range in which an entry amount is
        /// missing, so rial valuation is refused.
        /// </summary>
        public string Format_InSelectedRangeForSerialDocumentsOfStorOrSale_EntryAmountNotEntered_RialsImpossible => GetValue("در محدوده انتخاب شده برای سریال اسناد انبار یا فروش {0} مبلغ ورود وارد نشده است. امکان ریالی کردن وجود ندارد");
        /// <summary>
        /// Fund messages take one value each: the fund code, fund type code, or fund document
        /// number, followed by the condition that blocks the action.
        /// </summary>
        public string Format_FundCode_HasDocument_DeleteImpossible => GetValue("کد تنخواه شماره {0} در سیستم دارای سند است امکان حذف وجود ندارد");
        public string Format_FundTypeCode_HasFunder_DeleteImpossible => GetValue("کد نوع تنخواه {0} در سیستم دارای تنخواه دار است امکان حذف وجود ندارد");
        public string Format_FundDocumentNumber_HaseAccountDocument => GetValue("سند تنخواه با شماره {0} دارای سند حسابداری می باشد");
        public string Format_FundDocumentNumber_Confirmed_DeleteImpossible => GetValue("سند تنخواه با شماره {0} تایید شده است امکان حذف وجود ندارد");
        public string Format_FundDocumentNumber_HaseAccountDocument_DeleteImpossible => GetValue("سند تنخواه با شماره {0} دارای سند حسابداری است امکان حذف وجود ندارد");
        public string Format_FundDocumentNumber_NotConfirm_InsertAccDocumentImpossible => GetValue("سند تنخواه با شماره {0} تایید نشده است امکان ثبت سند حسابداری وجود ندارد");
        /// <summary>
        /// {0} is a count of fund documents here, not a document number.
        /// </summary>
        public string Format_NumberOf_FundDocumentsHaveAccountDocument_ReturnConfirmImpossible => GetValue("تعداد {0} سند تنخواه دارای سند حسابداری می باشد و امکان برگشت از تایید وجود ندارد");
        public string Format_TreasuryDocumentNumber_Verified_EditImpossible => GetValue("سند خزانه شماره {0} تایید شده است امکان ویرایش آن وجود ندارد");
        public string Format_TreasuryDocumentNumber_Verified_DeleteImpossible => GetValue("سند خزانه شماره {0} در حالت تائید شده است امکان حذف وجود ندارد");
        public string Format_TreasuryDocumentNumber_IsBasisOfAnotherDocument_DeleteImpossible => GetValue("سند خزانه شماره {0} مبنای سند دیگری قرار گرفته امکان حذف آن وجود ندارد");
        public string Format_TreasuryDocumentNumber_IssuedFromSaleBuySystem_DeleteImpossible => GetValue("سند خزانه شماره {0} از سیستم خرید فروش صادر شده امکان حذف یا ویرایش سند از اینجا امکان پذیر نمی باشد");
        public string Format_ForAccountDefineCardReader_DeleteImpossible => GetValue("برای حساب مورد نظر کارت خوان {0} تعریف شده است امکان حذف این حساب وجود ندارد");
        /// <summary>
        /// {0} holds the article numbers of treasury documents used in instalment settlement,
        /// passed as a single value.
        /// </summary>
        public string Format_TrsDocumentUsedInSettlement => GetValue("اسناد خزانه مورد نظر در تسویه اقساط برای آرتیکل های شماره {0} استفاده شده اند. امکان حذف وجود ندارد");
        public string Format_DocumentTypeCode_HasDocument_DeleteImpossible => GetValue("کد نوع سند {0} دارای سند می باشد. امکان حذف وجود ندارد");
        public string Format_DocumentTypeCode_UsedInAddedValueDefinition_DeleteImpossible => GetValue("کد نوع سند {0} در تعریف ارزش افزوده استفاده شده. امکان حذف وجود ندارد");
        public string Format_DocumentType_HasDocument_ChangeEquivalentCodeImpossible => GetValue("نوع سند {0} دارای سند می باشد. امکان تغییر کد معادل وجود ندارد");
        public string Format_DocumentType_NotEfficientInStockPleaseCorrectItInSettings => GetValue("نوع سند {0} موثر در موجودی نیست لطفا از قسمت تنظیمات نسبت به اصلاح آن اقدام نمایید");
        public string Format_DocumentType_HasDocument_ChangeInventoryEffectiveStateImpossible => GetValue("نوع سند {0} دارای سند می باشد. امکان تغییر در وضعیت موثر در موجودی وجود ندارد");
        public string Format_DocumentType_HasDocument_ChangeSubmitDocumentStatusImpossible => GetValue("نوع سند {0} دارای سند می باشد. امکان تغییر در وضعیت ثبت سند حسابداری وجود ندارد");
        public string Format_DocumentType_HasDocument_ChangeEntryAndExitTypeStatusImpossible => GetValue("نوع سند {0} دارای سند می باشد. امکان تغییر در وضعیت نوع ورود و خروج وجود ندارد");
        public string Format_ForDocumentType_CustomerMoainCodeNotEntered_PleaseEnterCustomerMoainInSetting => GetValue("برای نوع سند {0} کد معین طرف حساب وارد نشده. در قسمت تنظیمات لطفا معین طرف حساب را وارد کنید");
        public string Format_CustomerMoainForDocumentType_NotDefinedDefineItInSetting => GetValue("معین طرف مقابل برای نوع سند {0} تعریف نشده است از قسمت تنظیمات انواع سند تعریف کنید");
        public string Format_MoainInventoryForDocumentType_NotDefinedDefineItInSetting => GetValue("معین موجودی برای نوع سند {0} تعریف نشده است از قسمت تنظیمات انواع سند تعریف کنید");
        public string Format_DocumentsNumber_NotFinalized => GetValue("اسناد شماره {0} قطعی نشده است");
        public string Format_ErrorInFetchingDocument_FromDatabase => GetValue("خطا در واکشی سند {0} از دیتابیس");
        /// <summary>
        /// This text has a {0} for the closing document number despite the Cant prefix. It explains
        /// the block by an opening document in the next fiscal year.
        /// </summary>
        public string CantDeleteEndDocument => GetValue("به دلیل وجود سند افتتاحیه در سال مالی بعد، امکان حذف یا ویرایش سند اختتامیه شماره {0} وجود ندارد");
        /// <summary>
        /// This text has no placeholder, so arguments are ignored. It refers to articles used in
        /// bank reconciliation.
        /// </summary>
        public string CantDeleteLinkedDocument => GetValue("تعدادی از آرتیکل های سند در رابطه مغایرت بانکی شرکت کرده اند. امکان حذف یا ویرایش وجود ندارد");
        /// <summary>
        /// Definitive-state and ownership messages take one number: a document number, a factor
        /// serial, or an accounting document number.
        /// </summary>
        public string Format_DocumentNumber_IsDefinitive_EditImpossible => GetValue("سند شماره {0} در وضعیت قطعی قرار دارد، امکان ویرایش وجود ندارد");
        public string Format_FactorSerial_IsDefinitive_EditImpossible => GetValue("سند با شماره سریال {0} در وضعیت قطعی قرار دارد، امکان ویرایش وجود ندارد");
        public string Format_DocumentNumber_UsedInReferenceDocuments_EditOrDeleteImpossible => GetValue("سند شماره {0} در اسناد مرجع استفاده شده امکان حذف یا ویرایش آن وجود ندارد");
        public string Format_DocumentNumber_BelongsToAnotherSystem_DeleteOrEditImpossibleFromThisSection => GetValue("سند شماره {0} متعلق به سیستم دیگری می باشد امکان حذف و یا ویرایش سند از این قسمت وجود ندارد");
        public string Format_AccountingDocumentNumber_IsDefinitive_DeleteOrEditImpossible => GetValue("سند حسابداری شماره {0} در وضعیت قطعی قرار دارد امکان حذف و یا ویرایش آن وجود ندارد");
        public string Format_AccountingDocumentNumber_BelongsToAnotherSystem_DeleteOrEditImpossibleFromThisSection => GetValue("سند حسابداری شماره {0} متعلق به سیستم دیگری می باشد امکان حذف و یا ویرایش سند از این قسمت وجود ندارد");
        /// <summary>
        /// {0} is a count of selected documents that already have an accounting document issued.
        /// </summary>
        public string Format_For_OfSelectedDocumentAccountingDocumentIssued => GetValue("برای {0} تا از اسناد انتخاب شده سند حسابداری صادر شده است");
        /// <summary>
        /// {0} is the store that has more than one opening document.
        /// </summary>
        public string Format_MoreThanOneFactor_EditImpossible => GetValue("سند افتتاحیه برای انبار {0} بیش از یک مورد است. امکان ویرایش سند وجود ندارد");
        /// <summary>
        /// {0} is the user currently editing the document. The text also covers the case of an open
        /// tab for it.
        /// </summary>
        public string Format_ThisDocumentByUser_IsBeingEdited => GetValue("این سند توسط کاربر {0} در حال ویرایش می باشد، یا یک تب باز برای این سند وجود دارد");
        public string Format_User_HasOpenCashRegister_CloseCashRegisterImpossible => GetValue("کاربر {0} دارای صندوق باز است امکان برگشت از بستن صندوق فروشگاهی وجود ندارد");
        public string Format_NumberOf_DocumentsInSelectedRangeNotFinalized => GetValue("تعداد {0} فقره سند در بازه انتخاب شده قطعی نشده است");
        public string Format_NumberOf_DocumentsHaveNotBeenConfirmedBeforTheseDocument => GetValue("تعداد {0} از اسناد قبل از این اسناد تائید نشده اند");
        public string Format_NumberOf_DocumentFinalizedAfterDate_EditImpossible => GetValue("تعداد {0} سند بعداز تاریخ {1} نهایی شده اند امکان ثبت سند وجود ندارد");
        /// <summary>
        /// Only the count is used. The date is described in words rather than passed, so a second
        /// argument would be ignored.
        /// </summary>
        public string Format_NumberOf_DocumentFinalizedAfterDate_InsertImpossible => GetValue("تعداد {0} سند بعد از تاریخ سند ثبت نهایی شده است امکان درج سند وجود ندارد");
        public string Format_NumberOf_DocumentsFinalized_ReturnOfDefinitiveImpossible => GetValue("تعداد {0} سند از اسناد انتخاب شده ثبت نهایی شده است امکان برگشت از قطعی وجود ندارد");
        public string Format_NumberOf_ReferenceDocumentsConfirm_DeleteImpossible => GetValue("تعداد {0} سند مرجع تایید شده است امکان حذف وجود ندارد");
        public string Format_NumberOf_DocumentsUsedInReferenceDocuments_ReturnOfDefinitiveImpossible => GetValue("تعداد {0} سند از اسناد انتخاب شده در اسناد مرجع استفاده شده است امکان برگشت از قطعی وجود ندارد");
        public string Format_NumberOf_DocumentAfterDate_RegisteredNumericalControl_InsertImpossible => GetValue("تعداد {0} اسناد بعد از تاریخ {1} ثبت کنترل تعدادی  شده اند امکان ثبت سند در این تاریخ وجود ندارد");
        public string Format_NumberOf_DocumentIsRialControle_ReturnOperationImpossible => GetValue("تعداد {0} سند کنترل ریال انبار شده است امکان انجام عملیات برگشت وجود ندارد");
        /// <summary>
        /// The text concerns combining documents that are not in temporary status, and {0} is how
        /// many of them there are.
        /// </summary>
        public string Format_NumberOf_SelectedDocumentsNotInTemporaryStatus_DeleteImpossible => GetValue("تعداد {0} سند انتخاب شده در وضعیت موقت قرار ندارد امکان ترکیب سند وجود ندارد");
        /// <summary>
        /// Two arguments give the start and end of the range that overlaps an existing fiscal year,
        /// in that order.
        /// </summary>
        public string Format_InRangeOf_To_FiscalYearAlreadyDefined => GetValue("در محدوده {0} تا {1} قبلا سال مالی تعریف شده است");
        /// <summary>
        /// No placeholder: the source fiscal year is described, not named.
        /// </summary>
        public string Format_InFiscalYear_ClosingDocumentNotRegidterPleaseRegisterClosingDocument => GetValue("در سال مالی مبدا سند اختتامیه ثبت نشده است لطفا سند اختتامیه سال مالی مبدا را ثبت کنید");
        /// <summary>
        /// {0} is the fiscal year without a closing document. The text suggests registering the
        /// opening document manually from the store system.
        /// </summary>
        public string Format_Year_UnregisteredClosingDocument_CouldManuallyRegisterOpeningDocument => GetValue("برای سال مالی {0} سند اختتامیه ثبت نشده در صورت تمایل می توانید از سیستم انبار سند افتتاحیه را به صورت دستی ثبت نمایید");
        public string Format_Inventory_Stock_NotEnoughPos => GetValue("موجودی کالای {0} در انبار {1} کافی نمی باشد");
        public string Format_Inventory_Stock_Date_NotEnoughIfYouWantNegativeInventoryActivateNegativeInventoryOption => GetValue("موجودی کالای {0} درانبار {1} درتاریخ {2} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید");
        /// <summary>
        /// {0} comes first in the sentence, before the word for serial, and {1} is the serial
        /// number. With X and 12 the text starts with X followed by serial 12.
        /// </summary>
        public string Format_SerialNumber_IsDefinitive_EditDeleteImpossible => GetValue("{0} سریال شماره {1} در وضعیت قطعی قرار دارد امکان حذف یا ویرایش وجود ندارد");
        public string Format_SerialNumber_IssuedFromStoreSystem_DeleteImpossible => GetValue("{0} سریال شماره {1} از سیستم فروشگاهی صادر شده امکان حذف سند فروشگاهی وجود ندارد");
        /// <summary>
        /// Takes two serials: {0} is the factor serial that serves as the basis of the factor
        /// serial in {1}.
        /// </summary>
        public string Format_SerialFactore_BaseOfSerialFactore_EditDeleteImpossible => GetValue("سریال فاکتور {0} مبنای سریال فاکتور {1} است. امکان حذف یا ویرایش وجود ندارد");
        public string Format_InSelectedRangeNumberOf_DocumentArtikleNotControlled_MakeRialImpossible => GetValue("در محدوده انتخاب شده تعداد {0} آرتیکل سند کنترل نشده است امکان ریالی کردن وجود ندارد");
        public string Format_InSelectedRangeNumberOf_DocumentHasAccStoreDocument_DeleteRialImpossible => GetValue("در محدوده انتخاب شده تعداد {0} سند دارای سند حسابداری انبار هستند امکان حذف ریالی آنها وجود ندارد");
        public string Format_InSelectedRangeNumberOf_DocumentHasAccDocument_DeleteRialImpossible => GetValue("در محدوده انتخاب شده تعداد {0} سند تولید در سیستم تولید دارای سند حسابداری است امکان حذف ریالی وجود ندارد");
        public string Format_ForProduct_ProductServiceMoianAccountNotSetCorrectly_FromServicesSectionSetRelevantAccount => GetValue("برای کالای {0} حساب معین خدمات کالا درست تنظیم نشده از قسمت خرید و فروش خدمات حساب مربوطه را تنظیم کنید");
        /// <summary>
        /// This text needs seven arguments, {0} through {6}, in this order: document number,
        /// document type, product, store, negative amount, document serial and document date.
        /// Passing fewer makes string.Format throw.
        /// </summary>
        public string Format_CantConfirmDocNegativeBalance => GetValue("عدم امکان تائید سند شماره {0} نوع سند: {1}. مانده منفی برای کالای {2} در انبار {3} به میزان {4} سریال سند {5} تاریخ سند {6}");
        public string Format_SaleProductHeadingOfDocumentType_NotIntroducedCorrectly_ToRegisterDocumentIntroduceItFromRemittancesSection => GetValue("سرفصل فروش کالا برای نوع سند {0} درست معرفی نشده است برای ثبت سند از قسمت انواع حواله نسبت به معرفی آن اقدام نمایید");
        /// <summary>
        /// Takes three arguments: the tafsil number, its name, and the balance including this
        /// document that exceeds the debt ceiling.
        /// </summary>
        public string Format_TafsilNumber_WithName_ByRegisteringDocumentBalanceCalculatedMoreThanCreditLimit_BalanceOfDocument => GetValue("تفصیل شماره {0} به نام {1} با ثبت این سند مانده بیشتر از سقف بدهی حساب میشود. مانده با احتساب این سند {2}");
        /// <summary>
        /// One argument, the row whose base-document article code does not exist.
        /// </summary>
        public string Format_Row_BaseDocumentExists => GetValue("ردیف {0} کد آرتیکل سند مبنا وجود ندارد");
        public string TrsArticleLink_Change_Summery => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر شرح آرتیکل وجود ندارد");
        public string TrsArticleLink_Change_CashDesk => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر صندوق خزانه وجود ندارد");
        public string TrsArticleLink_Change_Bank => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر بانک وجود ندارد");
        public string TrsArticleLink_Change_Customer => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر طرف حساب وجود ندارد");
        public string TrsArticleLink_Change_Price => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر مبلغ وجود ندارد");
        public string TrsArticleLink_Change_ChequeBook => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر دسته چک وجود ندارد");
        public string TrsArticleLink_Change_Currency => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر نوع ارز وجود ندارد");
        public string TrsArticleLink_Change_ChequeNo => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر شماره چک وجود ندارد");
        public string TrsArticleLink_Change_ChequeDate => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر تاریخ سررسید وجود ندارد");
        public string TrsArticleLink_Change_FromMoain => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر حساب معین وجود ندارد");
    }
}
