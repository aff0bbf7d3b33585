/*
 * Supplies the error and validation messages of the Translate class as read-only string
 * properties. Each getter passes a fixed Persian literal to GetValue and returns whatever GetValue
 * gives back. There are no backing fields, so GetValue runs again on every read and no call order
 * matters. Literals containing {0} or {1} are composite format templates that a caller fills in,
 * usually with a row number or an entity code. The others are complete sentences that can be shown
 * as returned. The properties are grouped by area: bank reconciliation, accounting and treasury
 * documents, warehouse, product, sales, contracts and payroll, and row-by-row import checks.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Infrastructure.Helper;
public partial class Translate:ITranslate
{
    /// <summary>
    /// Texts for failed edit and delete of a standard description. Like every property here, the
    /// getter calls GetValue on each access instead of caching. A caller that stores the returned
    /// string keeps the value from the moment it was read.
    /// </summary>
    public string ErrorEditStandardSummery { get { return this.GetValue("خطا در ویرایش شرح استاندارد"); } }
    public string ErrorDeleteStandardSummery { get { return this.GetValue("خطا در حذف شرح استاندارد"); } }
    /// <summary>
    /// Messages for creating relations between bank discrepancies (مغایرت بانکی) and for inserting,
    /// editing and deleting the discrepancies themselves. None has a placeholder.
    /// </summary>
    public string ErrorInsertBankConflictRelation { get { return this.GetValue("خطا در ایجاد رابطه"); } }
    public string ErrorDeleteBankConflictRelation { get { return this.GetValue("خطا در ایجاد رابطه"); } }
    /// <summary>
    /// Whole-operation message for registering a bank turnover list; it names no row. This differs
    /// from the templates that follow, which expect the row index as {0}.
    /// </summary>
    public string ErrorInserManualBankTurnoverList { get { return this.GetValue("خطا در ثبت لیست گردش بانک"); } }
    public string ErrorInsertBankConflict { get { return this.GetValue("خطا در ایجاد مغایرت بانکی"); } }
    public string ErrorEditBankConflict { get { return this.GetValue("خطا در ویرایش مغایرت بانکی"); } }
    public string ErrorDeleteBankConflict { get { return this.GetValue("خطا در حذف مغایرت بانکی"); } }
    public string ErrorTransferringAccounts { get { return this.GetValue("خطا در انتقال حساب ها"); } }


    /// <summary>
    /// First row templates: each literal begins with ردیف {0}. For example,
    /// string.Format(ErrorTrackingDateNotEntered, 7) puts 7 in the slot and reports row 7. These
    /// names lack the Format_ prefix used further down, so check the literal itself, not the
    /// prefix, to know whether an argument is needed.
    /// </summary>
    public string ErrorTrackingDateNotEntered { get { return this.GetValue("ردیف {0} تاریخ تراکنش وارد نشده است"); } }
    /// <summary>
    /// Separates an invalid transaction date from a missing one (the previous property), so a
    /// validator can report the two cases apart.
    /// </summary>
    public string ErrorTrackingDateInvalid { get { return this.GetValue("ردیف {0} تاریخ تراکنش نامعتبر است"); } }
    /// <summary>
    /// Covers the case where both amounts are blank. The next property covers both being filled,
    /// because its text requires exactly one of deposit or withdrawal per row.
    /// </summary>
    public string ErrorDebitOrCreditNotEntered { get { return this.GetValue("ردیف {0} مبلغ واریز یا مبلغ برداشت وارد نشده است"); } }
    public string ErrorOnlyDebitOrCreditEntered { get { return this.GetValue("ردیف {0} فقط یکی از مبالغ واریز یا برداشت می بایست وارد شوند"); } }
    /// <summary>
    /// Row template for a missing remaining balance (مانده). It still takes the row number as {0}.
    /// </summary>
    public string ErrorRemainedNotEntered { get { return this.GetValue("ردیف {0} مبلغ مانده وارد نشده است"); } }
    /// <summary>
    /// The Credit property's text speaks of the deposit (واریز) amount, and the Debit property on
    /// the next line speaks of the withdrawal (برداشت) amount. Keep that pairing if either literal
    /// or name is changed.
    /// </summary>
    public string ErrorCreditInvalidDecimalCount { get { return this.GetValue("ردیف {0} تعداد ارقام اعشار مبلغ واریز نامعتبر است"); } }
    public string ErrorDebitInvalidDecimalCount { get { return this.GetValue("ردیف {0} تعداد ارقام اعشار مبلغ برداشت نامعتبر است"); } }



    /// <summary>
    /// Operation-level messages for reference, split, merge, finalize and accounting documents.
    /// Each is a fixed "error in …" sentence with no placeholder.
    /// </summary>
    public string ErrorInsertReferenceDocument { get { return this.GetValue("خطا در ثبت سند مرجع"); } }
    public string ErrorDeleteReferenceDocument { get { return this.GetValue("خطا در حذف سند مرجع"); } }
    public string ErrorConfirmReferenceDocument { get { return this.GetValue("خطا در تایید سند مرجع"); } }
    public string ErrorSplitDocument { get { return this.GetValue("خطا در عملیات تجزیه سند"); } }
    public string ErrorMergeDocument { get { return this.GetValue("خطا در عملیات ترکیب سند"); } }
    public string ErrorFinilizeDocument { get { return this.GetValue("خطا در نهایی کردن اسناد"); } }
    public string ErrorInsertAccountingDocument { get { return this.GetValue("خطا در ثبت سند حسابداری"); } }
    /// <summary>
    /// Conversion to definitive and conversion to temporary are separate messages, so each
    /// direction of a document state change reports its own failure.
    /// </summary>
    public string ErrorConvertDocumentToDefinitive { get { return this.GetValue("خطا در عملیات تبدیل سند به قطعی"); } }
    public string ErrorConvertDocumentToTemporary { get { return this.GetValue("خطا در عملیات تبدیل سند به موقت"); } }
    /// <summary>
    /// Cash desk (صندوق خزانه) messages for delete, insert and edit. They are declared in that
    /// order, unlike the insert/edit/delete order used elsewhere.
    /// </summary>
    public string ErrorDeleteCashDesk { get { return this.GetValue("خطا در حذف صندوق خزانه"); } }
    public string ErrorInsertCashDesk { get { return this.GetValue("خطا در ثبت صندوق خزانه"); } }
    public string ErrorEditCashDesk { get { return this.GetValue("خطا در ویرایش صندوق خزانه"); } }

    /// <summary>
    /// Two distinct delete messages: one for treasury transfer documents (plural in the text) and
    /// one for a single treasury document.
    /// </summary>
    public string ErrorDeleteTransferDocument { get { return this.GetValue("خطا در حذف اسناد انتقال خزانه"); } }
    public string ErrorDeleteTreasuryDocument { get { return this.GetValue("خطا در حذف سند خزانه"); } }

    //خزانه داری
    public string ErrorInsertBank { get { return this.GetValue("خطا در ثبت بانک"); } }
    /// <summary>
    /// Edit and delete texts for a bank, matching the insert message declared just above.
    /// </summary>
    public string ErrorEditBank { get { return this.GetValue("خطا در ویرایش بانک"); } }
    public string ErrorDeleteBank { get { return this.GetValue("خطا در حذف بانک"); } }

    /// <summary>
    /// The literals for this group and the next speak of a petty-cash holder (تنخواه دار) and of a
    /// type of that holder.
    /// </summary>
    public string ErrorInsertFunder { get { return this.GetValue("خطا در ثبت تنخواه دار"); } }
    public string ErrorEditFunder { get { return this.GetValue("خطا در ویرایش تنخواه دار"); } }
    public string ErrorDeleteFunder { get { return this.GetValue("خطا در حذف تنخواه دار"); } }

    public string ErrorInsertFunderType { get { return this.GetValue("خطا در ثبت نوع تنخواه دار"); } }
    public string ErrorEditFunderType { get { return this.GetValue("خطا در ویرایش نوع تنخواه دار"); } }
    public string ErrorDeleteFunderType { get { return this.GetValue("خطا در حذف نوع تنخواه دار"); } }

    /// <summary>
    /// Fund document messages cover a state change, insert and delete. The Acc variants cover the
    /// accounting document generated for a fund, which has its own text.
    /// </summary>
    public string ErrorChangeFundDocumentState { get { return this.GetValue("خطا در تغییر وضعیت سند تنخواه"); } }
    public string ErrorInsertFundDocument { get { return this.GetValue("خطا در ثبت سند تنخواه"); } }
    public string ErrorDeleteFundDocument { get { return this.GetValue("خطا در حذف سند تنخواه"); } }
    public string ErrorInsertAccFundDocument { get { return this.GetValue("خطا در ثبت سند حسابداری تنخواه"); } }
    public string ErrorDeleteAccFundDocument { get { return this.GetValue("خطا در حذف سند حسابداری تنخواه"); } }

    /// <summary>
    /// Cheque book insert/edit/delete. The cheque operation message that follows speaks of running
    /// an operation on a cheque.
    /// </summary>
    public string ErrorInsertChequeBook { get { return this.GetValue("خطا در ثبت دسته چک"); } }
    public string ErrorEditChequeBook { get { return this.GetValue("خطا در ویرایش دسته چک"); } }
    public string ErrorDeleteChequeBook { get { return this.GetValue("خطا در حذف دسته چک"); } }

    public string ErrorInsertChequeOperation { get { return this.GetValue("خطا در اجرای عملیات چک"); } }


    /// <summary>
    /// Cost and income each have their own insert and edit messages. A single delete message below
    /// covers both, with both nouns in its text separated by a slash.
    /// </summary>
    public string ErrorInsertCost { get { return this.GetValue("خطا در ثبت هزینه"); } }
    public string ErrorEditCost { get { return this.GetValue("خطا در ویرایش هزینه"); } }

    public string ErrorInsertIncome { get { return this.GetValue("خطا در ثبت درامد"); } }
    public string ErrorEditIncome { get { return this.GetValue("خطا در ویرایش درامد"); } }

    public string ErrorDeleteIncomeCost { get { return this.GetValue("خطا در حذف درامد/هزینه"); } }

    /// <summary>
    /// Text mentions only "document state", with no document kind. ErrorChangeDocumentState further
    /// down has a narrower text about converting to a definitive document.
    /// </summary>
    public string ErrorChangePayReceiveState { get { return this.GetValue("خطا در تغییر وضعیت سند"); } }

    public string ErrorEditTransferCash { get { return this.GetValue("خطا در ویرایش سند انتقال"); } }
    public string ErrorInsertTransferCash { get { return this.GetValue("خطا در ثبت انتقال وجه"); } }

    /// <summary>
    /// Reports failure when reversing a cash desk closing. The store cash desk closing message
    /// follows under its own section.
    /// </summary>
    public string ErrorReturnClosingCashDesk { get { return this.GetValue("خطا در عملیات برگشت بستن صندوق"); } }

    //مرکز پشتیبانی فروشگاه
    public string ErrorClosingStoreCashDesk { get { return this.GetValue("خطا در بستن صندوق فروشگاهی"); } }

    //Warehouse
    public string ErrorInsertStore { get { return this.GetValue("خطا در ایجاد انبار"); } }
    /// <summary>
    /// Warehouse edit and delete texts, paired with ErrorInsertStore above.
    /// </summary>
    public string ErrorEditStore { get { return this.GetValue("خطا در ویرایش انبار"); } }
    public string ErrorDeleteStore { get { return this.GetValue("خطا در حذف انبار"); } }
    /// <summary>
    /// Not an "error in …" text: it states a lookup result, that the requested warehouse was not
    /// found. ErrorNotFoundUnit follows the same pattern for units.
    /// </summary>
    public string ErrorNotFoundStore { get { return this.GetValue("انبار مورد نظر یافت نشد"); } }

    /// <summary>
    /// Messages for registering and removing a product's validity in a warehouse.
    /// </summary>
    public string ErrorInsertProductsValidInStore { get { return this.GetValue("خطا در ثبت اعتبار کالا در انبار"); } }
    public string ErrorDeleteProductsValidInStore { get { return this.GetValue("خطا در حذف اعتبار کالا در انبار"); } }

    /// <summary>
    /// Warehouse accounting document messages. The confirm and return-from-confirm texts use the
    /// plural "documents", so they suit batch operations as worded.
    /// </summary>
    public string ErrorInsertStoreDocument { get { return this.GetValue("خطا در ایجاد سند حسابداری انبار"); } }
    public string ErrorDeleteStoreDocument { get { return this.GetValue("خطا در حذف سند حسابداری انبار"); } }
    public string ErrorConfirmStoreDocument { get { return this.GetValue("خطا در تایید اسناد انبار"); } }
    public string ErrorReturnConfirmStoreDocument { get { return this.GetValue("خطا در برگشت از تایید اسناد انبار"); } }

    /// <summary>
    /// Messages for assigning rial values to warehouse documents and for deleting that valuation.
    /// </summary>
    public string ErrorRialWarehouseDocuments { get { return this.GetValue("خطا در ریالی کردن اسناد انبار"); } }
    public string ErrorDeleteRialWarehouseDocuments { get { return this.GetValue("خطا در حذف ریالی کردن اسناد انبار"); } }



    //Product
    public string ErrorInsertValueAdded { get { return this.GetValue("خطا در ایجاد ارزش افزوده"); } }
    /// <summary>
    /// Value-added (ارزش افزوده) edit and delete, next to the insert text above.
    /// </summary>
    public string ErrorEditValueAdded { get { return this.GetValue("خطا در ویرایش ارزش افزوده"); } }
    public string ErrorDeleteValueAdded { get { return this.GetValue("خطا در حذف ارزش افزوده"); } }

    /// <summary>
    /// Product group, product and unit of measure each get insert, edit and delete texts. The unit
    /// group adds a not-found message.
    /// </summary>
    public string ErrorInsertProductGroup { get { return this.GetValue("خطا در ایجاد گروه کالا"); } }
    public string ErrorEditProductGroup { get { return this.GetValue("خطا در ویرایش گروه کالا"); } }
    public string ErrorDeleteProductGroup { get { return this.GetValue("خطا در حذف گروه کالا"); } }

    public string ErrorInsertProduct { get { return this.GetValue("خطا در ایجاد کالا"); } }
    public string ErrorEditProduct { get { return this.GetValue("خطا در ویرایش کالا"); } }
    public string ErrorDeleteProduct { get { return this.GetValue("خطا در حذف کالا"); } }

    public string ErrorInsertUnit { get { return this.GetValue("خطا در ایجاد واحد سنجش"); } }
    public string ErrorEditUnit { get { return this.GetValue("خطا در ویرایش واحد سنجش"); } }
    public string ErrorDeleteUnit { get { return this.GetValue("خطا در حذف واحد سنجش"); } }
    public string ErrorNotFoundUnit { get { return this.GetValue("واحد سنجش مورد نظر یافت نشد"); } }

    //ShoppingCenter
    public string ErrorInsertShoppingCenter { get { return this.GetValue("خطا در ایجاد مرکز خرید و فروش"); } }
    /// <summary>
    /// Shopping center (مرکز خرید و فروش) edit and delete texts.
    /// </summary>
    public string ErrorEditShoppingCenter { get { return this.GetValue("خطا در ویرایش مرکز خرید و فروش"); } }
    public string ErrorDeleteShoppingCenter { get { return this.GetValue("خطا در حذف مرکز خرید و فروش"); } }



    /// <summary>
    /// Despite the general name, the text names only conversion to a definitive document.
    /// </summary>
    public string ErrorChangeDocumentState { get { return this.GetValue("خطا در تبدیل سند قطعی"); } }


    /// <summary>
    /// Document type insert, edit and delete. The next two lines cover deleting a receive/payment
    /// document and an accounting document.
    /// </summary>
    public string ErrorInsertDocumentType { get { return this.GetValue("خطا در ایجاد نوع سند"); } }
    public string ErrorEditDocumentType { get { return this.GetValue("خطا در ویرایش نوع سند"); } }
    public string ErrorDeleteDocumentType { get { return this.GetValue("خطا در حذف نوع سند"); } }
    public string ErrorDeleteDocumentReceivePayment { get { return this.GetValue("خطا در حذف سند دریافت پرداخت"); } }
    public string ErrorDeleteAccountingDocument { get { return this.GetValue("خطا در حذف سند حسابداری"); } }




    //SaleOffer
    public string ErrorInsertDiscountList { get { return this.GetValue("خطا در ثبت لیست تخفیف"); } }
    /// <summary>
    /// Discount list delete text, paired with the insert message declared above.
    /// </summary>
    public string ErrorDeleteDiscountList { get { return this.GetValue("خطا در حذف لیست تخفیف"); } }

    public string ErrorInsertPriceList { get { return this.GetValue("خطا در ثبت لیست قیمت"); } }
    public string ErrorDeletePriceList { get { return this.GetValue("خطا در حذف نوع سند"); } }
    /// <summary>
    /// Price list rename has its own message, separate from insert and delete.
    /// </summary>
    public string ErrorRenamePriceList { get { return this.GetValue("خطا در ثبت تغییر نام لیست قیمت"); } }




    /// <summary>
    /// Carries no object noun, so it reads as a bare registration failure.
    /// </summary>
    public string ErrorInsert { get { return this.GetValue("خطا در ثبت"); } }

    //factor
    public string ErrorInsertFactor { get { return this.GetValue("خطا در ثبت فاکتور"); } }
    /// <summary>
    /// Invoice (فاکتور) delete message. The following line's text is about deleting a receipt (فیش)
    /// and has no placeholder.
    /// </summary>
    public string ErrorDeleteFactor { get { return this.GetValue("خطا در حذف فاکتور"); } }
    public string ErrorDeletingNumberReceipt { get { return this.GetValue("خطا در حذف فیش شماره"); } }

    /// <summary>
    /// Treasury document insert, plus separate texts for registering received and paid cheques.
    /// </summary>
    public string ErrorInsertTreasuryDocument { get { return this.GetValue("خطا در ثبت سند خزانه"); } }
    public string ErrorRegisterReceivedCheck { get { return this.GetValue("خطا در ثبت چک دریافتی"); } }
    public string ErrorRegisterPaymentCheck { get { return this.GetValue("خطا در ثبت چک پرداختی"); } }

    //contract
    public string ErrorRegisterSaleSettlement { get { return this.GetValue("خطا در ثبت تسویه فروش"); } }
    /// <summary>
    /// Contract type insert, edit and delete. The texts say "contract" only.
    /// </summary>
    public string ErrorInsertContractType { get { return this.GetValue("خطا در ثبت قرارداد"); } }
    public string ErrorEditContractType { get { return this.GetValue("خطا در ویرایش قرارداد"); } }
    public string ErrorDeleteContractType { get { return this.GetValue("خطا در حذف قرارداد"); } }


    /// <summary>
    /// From here on, "NotEnteredCorrectly" properties are field-validation texts ("… was not
    /// entered correctly"), as opposed to the operation-failure texts above. None of them has a
    /// placeholder.
    /// </summary>
    public string ContractTypeCodeNotEnteredCorrectly { get { return this.GetValue("کد قرارداد درست وارد نشده است"); } }
    public string ContractTypeNameNotEnteredCorrectly { get { return this.GetValue("نام قرارداد درست وارد نشده است"); } }
    public string RevenueCodeNotEnteredCorrectly { get { return this.GetValue("کد کارکرد درست وارد نشده است"); } }
    /// <summary>
    /// Duplicate check message: this function (کارکرد) is already registered for this person in
    /// this year-month. It has no slots, so neither the person nor the period appears in it.
    /// </summary>
    public string RevenueCodeNotEnteredDuplicate { get { return this.GetValue("این کارکرد قبلا برای این شخص در این سال ماه ثبت شده است"); } }
    /// <summary>
    /// Takes the contract code as {0}. For example, with code 12 it says contract 12 has details in
    /// the system and cannot be deleted.
    /// </summary>
    public string Format_ContractTypeCode_HasInsurRate_DeleteImpossible { get { return this.GetValue("کد قرارداد شماره {0} در سیستم دارای جزئیات است امکان حذف وجود ندارد"); } }

    /// <summary>
    /// Insurance rate insert, edit and delete, plus a code validation text.
    /// </summary>
    public string ErrorInsertInsurRate { get { return this.GetValue("خطا در ثبت ضریب بیمه"); } }
    public string ErrorEditInsurRate { get { return this.GetValue("خطا در ویرایش ضریب بیمه"); } }
    public string ErrorDeleteInsurRate { get { return this.GetValue("خطا در حذف ضریب بیمه"); } }
    public string InsurRateCodeNotEnteredCorrectly { get { return this.GetValue("کد ضریب بیمه درست وارد نشده است"); } }

    public string ErrorInsertTaxRate { get { return this.GetValue("خطا در ثبت ضریب مالیات"); } }
    public string ErrorEditTaxRate { get { return this.GetValue("خطا در ویرایش ضریب مالیات"); } }
    public string ErrorDeleteTaxRate { get { return this.GetValue("خطا در حذف ضریب مالیات"); } }


    /// <summary>
    /// Tax validation checks start and end periods field by field, with separate texts for year and
    /// month at each end.
    /// </summary>
    public string TaxStartYearNotEnteredCorrectly { get { return this.GetValue("سال شروع مالیات درست وارد نشده است"); } }
    public string TaxStartMonthNotEnteredCorrectly { get { return this.GetValue("ماه شروع مالیات درست وارد نشده است"); } }

    public string TaxEndYearNotEnteredCorrectly { get { return this.GetValue("سال پایان مالیات درست وارد نشده است"); } }
    public string TaxEndMonthNotEnteredCorrectly { get { return this.GetValue("ماه پایان مالیات درست وارد نشده است"); } }


    public string TaxCodeNotEnteredCorrectly { get { return this.GetValue("کد مالیات درست وارد نشده است"); } }


    /// <summary>
    /// Insurance rate periods have separate year and month texts, plus combined "year or month"
    /// variants for when the pair is checked as one. A final text reports a start/end year-month
    /// range that is a duplicate.
    /// </summary>
    public string InsurRateStartYearNotEnteredCorrectly { get { return this.GetValue("سال شروع بیمه درست وارد نشده است"); } }
    public string InsurRateStartYearMonthNotEnteredCorrectly { get { return this.GetValue("سال یا ماه شروع بیمه درست وارد نشده است"); } }
    public string InsurRateStartMonthNotEnteredCorrectly { get { return this.GetValue("ماه شروع بیمه درست وارد نشده است"); } }
    public string InsurRateEndYearNotEnteredCorrectly { get { return this.GetValue("سال پایان بیمه درست وارد نشده است"); } }
    public string InsurRateEndYearMonthNotEnteredCorrectly { get { return this.GetValue("سال یا ماه پایان بیمه درست وارد نشده است"); } }
    public string InsurRateEndMonthNotEnteredCorrectly { get { return this.GetValue("ماه پایان بیمه درست وارد نشده است"); } }
    public string InsurRateDuplicateYearMonth { get { return this.GetValue("محدوده سال ماه شروع و پایان تکراری می باشد"); } }


    /// <summary>
    /// Insurance job texts: three operation failures and three field checks for job code, insurance
    /// code and job name.
    /// </summary>
    public string ErrorInsertInsuranceJob { get { return this.GetValue("خطا در ثبت شغل بیمه"); } }
    public string ErrorEditInsuranceJob { get { return this.GetValue("خطا در ویرایش شغل بیمه"); } }
    public string ErrorDeleteInsuranceJob { get { return this.GetValue("خطا در حذف شغل بیمه"); } }
    public string InsuranceJobCodeNotEnteredCorrectly { get { return this.GetValue("کد شغل بیمه درست وارد نشده است"); } }
    public string InsuranceCodeNotEnteredCorrectly { get { return this.GetValue("کد بیمه درست وارد نشده است"); } }
    public string InsuranceJobNameNotEnteredCorrectly { get { return this.GetValue("نام شغل بیمه درست وارد نشده است"); } }

    /// <summary>
    /// Education messages. EducationTaxCodeNotEnteredCorrectly's text refers to the tax equivalent
    /// of the education level.
    /// </summary>
    public string ErrorInsertEducation { get { return this.GetValue("خطا در ثبت تحصیلات"); } }
    public string ErrorEditEducation { get { return this.GetValue("خطا در ویرایش تحصیلات"); } }
    public string ErrorDeleteEducation { get { return this.GetValue("خطا در حذف تحصیلات"); } }
    public string EducationCodeNotEnteredCorrectly { get { return this.GetValue("کد تحصیلات درست وارد نشده است"); } }
    public string EducationTaxCodeNotEnteredCorrectly { get { return this.GetValue("معادل مالیاتی تحصیلات درست وارد نشده است"); } }
    public string EducationNameNotEnteredCorrectly { get { return this.GetValue("نام تحصیلات درست وارد نشده است"); } }

    /// <summary>
    /// Workshop messages, including a duplicate-code check and field checks for code, name and
    /// responsible person.
    /// </summary>
    public string ErrorInsertWorkshop { get { return this.GetValue("خطا در ثبت کارگاه"); } }
    public string ErrorEditWorkshop { get { return this.GetValue("خطا در ویرایش کارگاه"); } }
    public string ErrorDeleteWorkshop { get { return this.GetValue("خطا در حذف کارگاه"); } }
    public string WorkshopCodeIsDuplicate { get { return this.GetValue("کد کارگاه تکراری است"); } }
    public string WorkshopCodeNotEnteredCorrectly { get { return this.GetValue("کد کارگاه درست وارد نشده است"); } }
    public string WorkshopNameNotEnteredCorrectly { get { return this.GetValue("نام کارگاه درست وارد نشده است"); } }
    public string WorkshopResponsibleNotEnteredCorrectly { get { return this.GetValue("مسئول کارگاه درست وارد نشده است"); } }
    /// <summary>
    /// The last three workshop checks concern accounting codes. The texts name the workshop's
    /// detail code and the insurance company's subsidiary (معین) and detail (تفصیل) accounts.
    /// </summary>
    public string WorkshopAccDlCodeNotEnteredCorrectly { get { return this.GetValue("کد تفصیل کارگاه درست وارد نشده است"); } }
    public string WorkshopCodeMoainNotEnteredCorrectly { get { return this.GetValue("حساب معین شرکت بیمه درست وارد نشده است"); } }
    public string WorkshopTafsilCodeNotEnteredCorrectly { get { return this.GetValue("حساب تفصیل شرکت بیمه درست وارد نشده است"); } }


    /// <summary>
    /// Cost center operation texts and field checks for name and code.
    /// </summary>
    public string ErrorInsertCostCenter { get { return this.GetValue("خطا در ثبت مرکز هزینه"); } }
    public string ErrorEditCostCenter { get { return this.GetValue("خطا در ویرایش مرکز هزینه"); } }
    public string ErrorDeleteCostCenter { get { return this.GetValue("خطا در حذف مرکز هزینه"); } }
    public string CostCenterNameNotEnteredCorrectly { get { return this.GetValue("نام مرکز هزینه درست وارد نشده است"); } }
    public string CostCenterCodeNotEnteredCorrectly { get { return this.GetValue("کد مرکز هزینه درست وارد نشده است"); } }


    /// <summary>
    /// Personnel operation texts, followed by one field check and three uniqueness checks:
    /// personnel number, equivalent code and insurance number.
    /// </summary>
    public string ErrorIsertPersonnel { get { return this.GetValue("خطا در ثبت کارکنان"); } }
    public string ErrorEditPersonnel { get { return this.GetValue("خطا در ویرایش کارکنان"); } }
    public string ErrorDeletePersonnel { get { return this.GetValue("خطا در حذف کارکنان"); } }
    public string CorrespondenceCodeNotEnteredCorrectly { get { return this.GetValue("کد طرف حساب درست وارد نشده است"); } }
    public string PersonnelNumberIsDuplicate { get { return this.GetValue("شماره کارمندی تکراری است"); } }
    public string EquivalentCodeIsDuplicate { get { return this.GetValue("کد معادل تکراری است"); } }
    public string InsureNoIsDuplicate { get { return this.GetValue("شماره بیمه تکراری است"); } }


    /// <summary>
    /// Salary factor insert, edit and delete.
    /// </summary>
    public string ErrorIsertSalaryFactor { get { return this.GetValue("خطا در ثبت عامل حقوق"); } }
    public string ErrorEditSalaryFactor { get { return this.GetValue("خطا در عامل حقوق"); } }
    public string ErrorDeleteSalaryFactor { get { return this.GetValue("خطا در حذف عامل حقوق"); } }


    /// <summary>
    /// Organization position operation texts, plus code and name checks.
    /// </summary>
    public string ErrorInsertOrganizationPosition { get { return this.GetValue("خطا در ثبت پست سازمانی"); } }
    public string ErrorEditOrganizationPosition { get { return this.GetValue("خطا در ویرایش پست سازمانی"); } }
    public string ErrorDeleteOrganizationPosition { get { return this.GetValue("خطا در حذف پست سازمانی"); } }
    public string OrganizationPositionCodeNotEnteredCorrectly { get { return this.GetValue("کد پست سازمانی درست وارد نشده است"); } }
    public string OrganizationPositionNameNotEnteredCorrectly { get { return this.GetValue("نام پست سازمانی درست وارد نشده است"); } }

    /// <summary>
    /// Employee ruling (حکم کارمند) operation texts and field checks.
    /// </summary>
    public string ErrorInsertRuling { get { return this.GetValue("خطا در ثبت حکم کارمند"); } }
    public string ErrorEditRuling { get { return this.GetValue("خطا در ویرایش حکم کارمند"); } }
    public string ErrorDeleteRuling { get { return this.GetValue("خطا در حذف حکم کارمند"); } }
    public string RulingCodeNotEnteredCorrectly { get { return this.GetValue("کد حکم کارمند درست وارد نشده است"); } }
    public string RulingNameNotEnteredCorrectly { get { return this.GetValue("نام حکم کارمند درست وارد نشده است"); } }
    /// <summary>
    /// One message blocks both edit and delete, because its text says a payslip has already been
    /// issued for this ruling.
    /// </summary>
    public string CantEditDeleteRuling { get { return this.GetValue("برای این حکم، فیش حقوقی صادر شده است. امکان حذف یا ویرایش وجود ندارد"); } }



    /// <summary>
    /// The unit is written into the text, so the caller must pass kilobytes. For example,
    /// string.Format(Format_UploadSize, 512) says the file must be smaller than 512 kilobytes.
    /// Passing a byte count would show a number 1024 times larger.
    /// </summary>
    public string Format_UploadSize { get { return this.GetValue("حجم فایل بایستی کمتر از {0} کیلوبایت باشد"); } }

    /// <summary>
    /// Single failure texts for file import and parameter insert.
    /// </summary>
    public string ErrorImportFile { get { return this.GetValue("خطا در درج فایل"); } }

    public string ErrorInsertParameter { get { return this.GetValue("خطا در درج پارامتر"); } }

    /// <summary>
    /// Project insert, edit and delete, then an edit failure for detail (تفصیل) information.
    /// </summary>
    public string ErrorInsertProject { get { return this.GetValue("خطا در درج پروژه"); } }
    public string ErrorEditProject { get { return this.GetValue("خطا در ویرایش پروژه"); } }
    public string ErrorDeleteProject { get { return this.GetValue("خطا در حذف پروژه"); } }

    public string ErrorEditTafsilInfo { get { return this.GetValue("خطا در ویرایش اطلاعات تفصیل"); } }

    /// <summary>
    /// Document and document-row edit, delete and add messages.
    /// </summary>
    public string ErrorEditDocument { get { return this.GetValue("خطا در ویرایش سند"); } }
    public string ErrorEditDocumentRow { get { return this.GetValue("خطا در ویرایش ردیف سند"); } }
    public string ErrorDeleteDocument { get { return this.GetValue("خطا در حذف سند"); } }
    public string ErrorDeleteDocumentRow { get { return this.GetValue("خطا در حذف ردیف سند"); } }

    public string ErrorAddDocumentRow { get { return this.GetValue("خطا در درج ردیف سند"); } }

    /// <summary>
    /// File texts: one for a document's file and one for a bare file.
    /// </summary>
    public string ErrorEditDocumentFile { get { return this.GetValue("خطا در ویرایش فایل سند"); } }
    public string ErrorDeleteDocumentFile { get { return this.GetValue("خطا در حذف فایل سند"); } }
    public string ErrorDeleteFile { get { return this.GetValue("خطا در حذف فایل"); } }
    /// <summary>
    /// These two reuse the exact literals of ErrorDeleteReferenceDocument and
    /// ErrorConfirmReferenceDocument, so both property pairs pass identical arguments to GetValue.
    /// </summary>
    public string ErrorDeleteDocumentRef { get { return this.GetValue("خطا در حذف سند مرجع"); } }
    public string ErrorConfirmDocumentRef { get { return this.GetValue("خطا در تایید سند مرجع"); } }
    


    /// <summary>
    /// {0} is the login limit. With 5, it says more than 5 people are logged in and asks the user
    /// to contact the administrator.
    /// </summary>
    public string Format_MoreThan_PeopleLoggingInPleaseContactAdmin { get { return this.GetValue("تعداد افراد ورود به سیستم از {0} نفر بیشتر است لطفا با مدیر سیستم تماس بگیرید"); } }
    /// <summary>
    /// Import row templates. Up to the province and city checks, the literals put a colon after the
    /// row slot, so row 3 reads ردیف 3 : …. Later templates drop the colon.
    /// </summary>
    public string Format_Row_IdNotEntered { get { return this.GetValue("ردیف {0} : شناسه وارد نشده است"); } }
    public string Format_Row_PeopleGroupCodeNotEntered { get { return this.GetValue("ردیف {0} : کد گروه اشخاص وارد نشده است"); } }
    public string Format_Row_PeopleGroupCodeIncorrect { get { return this.GetValue("ردیف {0} : کد گروه اشخاص اشتباه است"); } }
    public string Format_Row_PersonNameNotEntered { get { return this.GetValue("ردیف {0} : نام شخص وارد نشده است"); } }
    public string Format_Row_ProvinceCodeIncorrect { get { return this.GetValue("ردیف {0} : کد استان اشتباه است"); } }
    public string Format_Row_CityCodeIncorrect { get { return this.GetValue("ردیف {0} : کد شهر اشتباه است"); } }
    public string Format_Row_TafsilGroupCodeNotEntered { get { return this.GetValue("ردیف {0} : کد گروه تفصیل وارد نشده است"); } }
    public string Format_Row_TafsilGroupCodeIncorrect { get { return this.GetValue("ردیف {0} : کد گروه تفصیل اشتباه است"); } }
    /// <summary>
    /// From here the row templates have no colon after {0}. Keep that in mind if messages from both
    /// groups are shown together.
    /// </summary>
    public string Format_Row_TafsilCode_Invalid { get { return this.GetValue("ردیف {0} کد تفصیل نامعتبر است"); } }
    public string Format_Row_TafsilIdIncorrect { get { return this.GetValue("ردیف {0} : شناسه تفصیل اشتباه است"); } }
    public string Format_Row_TafsilNameNotValid { get { return this.GetValue("ردیف {0} : نام تفصیلی معتبر نیست"); } }
    /// <summary>
    /// Product, tag and unit row checks. The "NotEntered" texts mean missing, while "NotValid",
    /// "Invalid" and "Incorrect" mean a value was given but rejected.
    /// </summary>
    public string Format_Row_ProductCodeNotEntered { get { return this.GetValue("ردیف {0} : کد کالا وارد نشده است"); } }
    public string Format_Row_TagIdNotEntered { get { return this.GetValue("ردیف {0} : شناسه تگ وارد نشده است"); } }
    public string Format_Row_ProductIdNotEnteredCorrectly { get { return this.GetValue("ردیف {0} شناسه کالا درست وارد نشده است"); } }
    public string Format_Row_ProductUnitNotEnteredCorrectly { get { return this.GetValue("ردیف {0} واحد کالا درست وارد نشده است"); } }
    public string Format_Row_ProductUnitNotValid { get { return this.GetValue("ردیف {0} واحد کالا نامعتبر است"); } }
    public string Format_Row_UnitNameNotValid { get { return this.GetValue("ردیف {0} : نام واحد معتبر نیست"); } }
    public string Format_Row_UnitCodeNotEntered { get { return this.GetValue("ردیف {0} : کد واحد وارد نشده است"); } }
    public string Format_Row_WarehouseCodeInvalid { get { return this.GetValue("ردیف {0} کد انبار نامعتبر است"); } }
    public string Format_Row_MoinCode_Invalid { get { return this.GetValue("ردیف {0} کد معین نامعتبر") ;} }
    public string Format_Row_CostCeterCode_Invalid { get { return this.GetValue("ردیف {0} کد مرکز هزینه نامعتبر است"); } }
    public string Format_Row_CostCenterIdIncorrect { get { return this.GetValue("ردیف {0} شناسه مرکز هزینه اشتباه است"); } }
    public string Format_Row_ProjectCode_Invalid { get { return this.GetValue("ردیف {0} کد پروژه نامعتبر است"); } }
    public string Format_Row_ProjectIdIncorrect { get { return this.GetValue("ردیف {0} شناسه پروژه اشتباه است"); } }
    /// <summary>
    /// Tracking-code and tracking-date (تاریخ پیگیری) row checks. These differ from
    /// ErrorTrackingDateNotEntered, whose text names the transaction date instead.
    /// </summary>
    public string Format_Row_TrakingCodeNotEnteredCorrectly { get { return this.GetValue("ردیف {0} کد پیگیری درست وارد نشده است"); } }
    public string Format_Row_TrackingDateNotEntered { get { return this.GetValue("ردیف {0} تاریخ پیگیری وارد نشده است"); } }
    public string Format_Row_TrakingDateNotEnteredCorrectly { get { return this.GetValue("ردیف {0} تاریخ پیگیری درست وارد نشده است"); } }
    public string Format_Row_DateInvalid { get { return this.GetValue("ردیف {0} تاریخ نامعتبر است"); } }

    /// <summary>
    /// Row checks for missing descriptions: a general description, and a separate text for the
    /// article description.
    /// </summary>
    public string Format_Row_DescriptionNotEntered { get { return this.GetValue("ردیف {0} شرح وارد نشده است"); } }
    public string Format_Row_ArtikleSummeryNotEntered { get { return this.GetValue("ردیف {0} شرح آرتیکل وارد نشده است"); } }
    public string Format_Row_ValueNotEnteredCorrectly { get { return this.GetValue("ردیف {0} مقدار درست وارد نشده است"); } }
    public string Format_Row_PriceNotEnteredCorrectly { get { return this.GetValue("ردیف {0} مبلغ درست وارد نشده است"); } }
    /// <summary>
    /// Row template for a remaining balance that is not correct, as opposed to
    /// ErrorRemainedNotEntered for a missing one.
    /// </summary>
    public string Format_Row_RemainedIncorrect { get { return this.GetValue("ردیف {0} دارای مانده صحیح نمی باشد"); } }
    /// <summary>
    /// Row template for a discount larger than the product price.
    /// </summary>
    public string Format_Row_DiscountIsMoreThenProductPrice { get { return this.GetValue("ردیف {0} مقدار تخفیف بیشتر از قیمت کالا است"); } }
    /// <summary>
    /// The 1 in this literal is plain text, not a slot. Only {0}, the row number, is filled.
    /// </summary>
    public string Format_Row_Product_ValueEnteredForSerialProductMustBe1 { get { return this.GetValue("ردیف {0} مقدار وارد شده برای کالای سریالی باید 1 باشد"); } }
    /// <summary>
    /// This template and the four after it need two arguments: row and product. For example,
    /// string.Format(text, 4, "A100") names row 4 and product A100. Passing only the row makes
    /// string.Format throw FormatException, because index 1 has no argument.
    /// </summary>
    public string Format_Row_Product_RequiredProductSerial_RegisterImpossible { get { return this.GetValue("ردیف {0} کالای {1} الزام ورود سریال کالا دارد امکان ثبت بدون سریال وجود ندارد"); } }
    public string Format_Row_Product_RequiredProductPart_RegisterImpossible { get { return this.GetValue("ردیف {0} کالای {1} الزام ورود پارت کالا دارد امکان ثبت بدون پارت وجود ندارد"); } }
    public string Format_Row_Product_RequiredProductExpireDate_RegisterImpossible { get { return this.GetValue("ردیف {0} کالای {1} الزام ورود تاریخ انقضای کالا دارد امکان ثبت بدون تاریخ انقضا وجود ندارد"); } }
    public string Format_Row_Product_RequiredProductTrackingDate_RegisterImpossible { get { return this.GetValue("ردیف {0} کالای {1} الزام ورود تاریخ پیگیری کالا دارد امکان ثبت بدون تاریخ پیگیری وجود ندارد"); } }
    public string Format_Row_Product_RequiredProductTrackingCode_RegisterImpossible { get { return this.GetValue("ردیف {0} کالای {1} الزام ورود کد پیگیری کالا دارد امکان ثبت بدون کد پیگیری وجود ندارد"); } }
    /// <summary>
    /// One text covers two causes: a wrong product id, or a product deleted by another user. It
    /// suits a lookup that cannot tell them apart.
    /// </summary>
    public string Format_Row_ProductIdNotEnteredCorrectlyOrProductDeleteByAnotherUser { get { return this.GetValue("ردیف {0} شناسه کالا درست وارد نشده است یا کالای مورد نظر توسط کاربر دیگری حذف شده است"); } }
    /// <summary>
    /// The text directs the user along a UI menu path: warehouse, goods and services definition,
    /// edit the product, tick the sellable option. Update the literal if those labels change.
    /// </summary>
    public string Format_Row_ProductCantSale { get { return this.GetValue("ردیف {0} کالا قابل خرید و فروش نمی باشد. لطفا از منوی انبار، تعریف کالا و خدمات، کالا را ویرایش نمایید و آیتم قابل فروش را تیک بزنید"); } }
    public string Format_Row_ProductCantReturn { get { return this.GetValue("ردیف {0} کالا قابل مرجوع نمی باشد"); } }
    
    /// <summary>
    /// Row template that rejects a base document whose date and time are later than the document's
    /// own date.
    /// </summary>
    public string Format_Row_BaseDocumentDateCouldNotLargerThanDocumentDate { get { return this.GetValue("ردیف {0} تاریخ و زمان سند مبنا از تاریخ سند نمی تواند بزرگتر باشد"); } }
}
