/*
 * Supplies user-facing Persian texts for treasury, personnel, formatted confirmations, reports,
 * alarms, user accounts and registration as read-only string properties of the partial Translate
 * class, which is declared as implementing ITranslate. Every property here passes one fixed
 * Persian literal to GetValue and returns whatever that call yields, so any lookup or
 * transformation happens in GetValue, not in this part. Nothing is stored here, and each read
 * calls GetValue again. Properties in the Format region contain composite-format placeholders such
 * as {0} and {1}, which a caller has to fill before the text is shown.
 */
namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    public partial class Translate : Application.Contracts.IHelpers.ITranslate
    {

        #region [-----Treasury-----]

        /// <summary>
        /// Label meaning 'delete reference document'. The literal is the only thing that differs
        /// between these properties, so editing it changes what GetValue receives, not just what is
        /// displayed.
        /// </summary>
        public string DeleteReferenceDocument { get => GetValue("حذف سند مرجع"); }
        /// <summary>
        /// Label meaning 'confirm reference document'. The property name is spelled as it stands,
        /// and because the class implements ITranslate, any rename has to match a declaration there
        /// if one exists.
        /// </summary>
        public string CofirmReferenceDocument { get => GetValue("تایید سند مرجع"); }

        public string InsertNewReferenceDocument { get => GetValue("ایجاد سند مرجع جدید"); }

        /// <summary>
        /// In this region, the properties ending in WasSuccessful hold a completed-action sentence
        /// built around the phrase for 'successfully'. The properties without that suffix hold
        /// short action labels, such as InsertNewReferenceDocument just above.
        /// </summary>
        public string InsertReferenceDocumentWasSuccessful { get => GetValue("سند مرجع با موفقیت ثبت شد"); }

        public string DeleteReferenceDocumentWasSuccessful { get => GetValue("سند مرجع با موفقیت حذف شد"); }

        /// <summary>
        /// Four phrases start with the same word that Behalf returns on its own. They name the
        /// reason for an entry: opening an account, opening the first period, closing an account,
        /// and closing a permanent account.
        /// </summary>
        public string ForOpeningAccount { get => GetValue("بابت افتتاحیه حساب"); }

        public string ForOpeningYear { get => GetValue("بابت افتتاحیه اول دوره"); }

        public string ForClosingAccount { get => GetValue("بابت بستن حساب"); }

        public string ForClosingPermanentAccount { get => GetValue("بابت بستن حساب دائم"); }

        /// <summary>
        /// Discount-list labels for insert, edit and delete. In this region, only the insert
        /// outcome has its own success sentence. A delete sentence that carries the list code is in
        /// the Format region.
        /// </summary>
        public string InsertDiscountList { get => GetValue("ایجاد لیست تخفیف"); }

        public string EditDiscountList { get => GetValue("ویرایش لیست تخفیف"); }

        public string DeleteDiscountList { get => GetValue("حذف لیست تخفیف"); }

        /// <summary>
        /// Price-list outcome sentences for registering and for renaming a list. No price-list
        /// action label appears in this region, only these two outcomes.
        /// </summary>
        public string InsertPriceListWasSuccessful { get => GetValue("لیست قیمت با موفقیت ثبت شد"); }

        public string RenamePriceListWasSuccessful { get => GetValue("تغییر نام لیست قیمت با موفقیت ثبت شد"); }

        public string InsertDiscountListWasSuccessful { get => GetValue("ثبت لیست تخفیف با موفقیت انجام شد"); }

        /// <summary>
        /// Store-document confirmation comes as an action and its reversal ('return from
        /// confirmation'). Each has its own success sentence in the two properties that follow.
        /// </summary>
        public string ConfirmStoreDocument { get => GetValue("تایید اسناد انبار"); }

        public string ReturnOfConfirmStoreDocument { get => GetValue("برگشت از تایید اسناد انبار"); }

        public string ConfirmStoreDocumentWasSuccessful { get => GetValue("اسناد انبار با موفقیت تایید شد"); }

        public string ReturnOfConfirmStoreDocumentWasSuccessful { get => GetValue("اسناد انبار با موفقیت برگشت از تایید شد"); }

        /// <summary>
        /// Labels and outcomes for giving store documents rial values and for removing them.
        /// DeleteRialStoreDocumentFromDate ends with the word for 'date' but has no placeholder, so
        /// any date shown with it must come from outside this text.
        /// </summary>
        public string MakeRialStoreDocument { get => GetValue("ریالی کردن اسناد انبار"); }

        public string MakeRialStoreDocumentWasSuccessful { get => GetValue("اسناد انبار با موفقیت ریالی شد"); }

        public string DeleteRialStoreDocumentWasSuccessful { get => GetValue("اسناد انبار با موفقیت حذف ریالی شد"); }

        public string DeleteRialStoreDocumentFromDate { get => GetValue("حذف ریالی کردن اسناد انبار از تاریخ"); }

        /// <summary>
        /// Value-added labels and outcomes follow the same insert, edit and delete triple used
        /// below for banks, funders, checkbooks, cost-income and cash desks.
        /// </summary>
        public string InsertValueAdded { get => GetValue("ایجاد ارزش افزوده"); }

        public string EditValueAdded { get => GetValue("ویرایش ارزش افزوده"); }

        public string DeleteValueAdded { get => GetValue("حذف ارزش افزوده"); }

        /// <summary>
        /// Short 'for ...' phrases for discount, tax, services, toll and rounding. Like
        /// ForOpeningAccount, they have no placeholder and no surrounding spaces, so anything
        /// joined to them needs its own separator.
        /// </summary>
        public string ForDiscount { get => GetValue("بابت تخفیف"); }

        public string ForTax { get => GetValue("بابت مالیات"); }

        public string ForServices { get => GetValue("بابت خدمات"); }

        public string ForToll { get => GetValue("بابت عوارض"); }

        public string ForRound { get => GetValue("بابت رند"); }

        public string InsertValueAddedWasSuccessful { get => GetValue("ارزش افزوده با موفقیت ثبت شد"); }

        public string EditValueAddedWasSuccessful { get => GetValue("ارزش افزوده با موفقیت ویرایش شد"); }

        public string DeleteValueAddedWasSuccessful { get => GetValue("ارزش افزوده با موفقیت حذف شد"); }

        /// <summary>
        /// Origin notes naming the store system and the salary system as the issuer.
        /// IssuedFromPaymentReceiptSystem below has the same form for the payment-receipt system.
        /// </summary>
        public string IssuedFromStoreSystem { get => GetValue("صادر شده از سیستم انبار"); }

        public string IssuedFromSalarySystem { get => GetValue("صادر شده از سیستم حقوق دستمزد"); }

        /// <summary>
        /// Single words for 'for', 'from', 'number', 'Iranian' and 'normal'. None of them holds a
        /// space or a placeholder, so text built from these words must add its own spacing and word
        /// order.
        /// </summary>
        public string Behalf { get => GetValue("بابت"); }

        public string From { get => GetValue("از"); }

        public string Number { get => GetValue("شماره"); }

        public string Irani { get => GetValue("ایرانی"); }

        public string Normal { get => GetValue("عادی"); }

        /// <summary>
        /// Label for deleting a treasury document. ChangeStateTrsDocument near the end of this
        /// region is the state-change label for treasury documents.
        /// </summary>
        public string DeleteTreasuryDocument { get => GetValue("حذف سند خزانه"); }

        public string IssuedFromPaymentReceiptSystem { get => GetValue("صادر شده از سیستم دریافت پرداخت"); }

        /// <summary>
        /// Six phrases pair cash, bank and cheque with receiving and paying. Each ends with the
        /// words for 'account side', the same phrase that AccountSide returns on its own.
        /// </summary>
        public string ReceiveCashToAccount { get => GetValue("دریافت نقد از طرف حساب"); }

        public string PaymentCashToAccount { get => GetValue("پرداخت نقد به طرف حساب"); }

        public string DepositToBankFromAccount { get => GetValue("واریز به بانک از طرف حساب"); }

        public string PaymentFromBankToAccount { get => GetValue("پرداخت از بانک به طرف حساب"); }

        public string ReceivedCheckFromAccount { get => GetValue("دریافت چک از طرف حساب"); }

        public string PaymentCheckToAccount { get => GetValue("پرداخت چک به طرف حساب"); }

        /// <summary>
        /// Label 'due date'. InDate below means 'on date' and, like DueDate, takes no placeholder.
        /// </summary>
        public string DueDate { get => GetValue("تاریخ سررسید"); }

        /// <summary>
        /// Catch-all phrases for received and paid 'other items', followed by phrases for recording
        /// a debit notice and a credit notice.
        /// </summary>
        public string ReceivedOtherItems { get => GetValue("دریافتی سایر موارد"); }

        public string PaymentOtherItems { get => GetValue("پرداختی سایر موارد"); }

        public string ForRegisterDebtDeclaration { get => GetValue("بابت ثبت اعلامیه بدهکاری"); }

        public string ForRegisterCreditDeclaration { get => GetValue("بابت ثبت اعلامیه بستانکاری"); }

        public string AccountSide { get => GetValue("طرف حساب"); }

        public string InDate { get => GetValue("به تاریخ"); }

        /// <summary>
        /// Label for 'card reader'. The card-reader insert, edit and delete outcomes, which name
        /// the reader through {0}, are in the Format region.
        /// </summary>
        public string CardReader { get => GetValue("کارتخوان"); }

        /// <summary>
        /// Bank labels. The insert label is named IsertBank as it stands, so code that reads it
        /// must use that exact name.
        /// </summary>
        public string IsertBank { get => GetValue("ایجاد بانک"); }

        public string EditBank { get => GetValue("ویرایش بانک"); }

        public string DeleteBank { get => GetValue("حذف بانک"); }

        /// <summary>
        /// Funder and funder-type labels, each an insert, edit and delete triple. Their text uses
        /// the phrase for a petty-cash holder.
        /// </summary>
        public string InsertFunder { get => GetValue("ایجاد تنخواه دار"); }

        public string EditFunder { get => GetValue("ویرایش تنخواه دار"); }

        public string DeleteFunder { get => GetValue("حذف تنخواه دار"); }

        public string InsertFunderType { get => GetValue("ایجاد نوع تنخواه دار"); }

        public string EditFunderType { get => GetValue("ویرایش نوع تنخواه دار"); }

        public string DeleteFunderType { get => GetValue("حذف نوع تنخواه دار"); }

        /// <summary>
        /// Fund-document labels. The text of ChangeFundDocumentState is plural ('documents'), so it
        /// reads as a state change across several documents.
        /// </summary>
        public string InsertFundDocument { get => GetValue("ایجاد سند تنخواه"); }

        public string DeleteFundDocument { get => GetValue("حذف سند تنخواه"); }

        public string ChangeFundDocumentState { get => GetValue("تغییر وضعیت اسناد تنخواه"); }

        public string DeleteAccountFundDocument { get => GetValue("حذف سند حسابداری تنخواه"); }

        /// <summary>
        /// Status pairs: confirmed and not confirmed here, and issued and not issued after the
        /// checkbook labels.
        /// </summary>
        public string Confirmed { get => GetValue("تایید شده"); }

        public string NotConfirmed { get => GetValue("تایید نشده"); }

        public string InsertCheckbook { get => GetValue("ایجاد دسته چک"); }

        public string EditCheckbook { get => GetValue("ویرایش دسته چک"); }

        public string DeleteCheckbook { get => GetValue("حذف دسته چک"); }

        public string Issued { get => GetValue("صادرشده"); }

        public string NotIssued { get => GetValue("صادرنشده"); }

        public string InsertCostIncome { get => GetValue("ایجاد درامد هزینه"); }

        public string EditCostIncome { get => GetValue("ویرایش درامد هزینه"); }

        public string DeleteCostIncome { get => GetValue("حذف درامد هزینه"); }

        /// <summary>
        /// Cash-desk labels. The insert text uses the word for 'register', while the edit and
        /// delete texts use the usual verbs.
        /// </summary>
        public string InsertCashDesk { get => GetValue("ثبت صندوق خزانه"); }

        public string EditCashDesk { get => GetValue("ویرایش صندوق خزانه"); }

        public string DeleteCashDesk { get => GetValue("حذف صندوق خزانه"); }

        public string NewCashDesk { get => GetValue("سند خزانه جدید"); }

        public string CashTransfer { get => GetValue("انتقال وجه"); }

        public string InsertAccountFundDocument { get => GetValue("ایجاد سند حسابداری تنخواه سریال"); }

        /// <summary>
        /// Generic outcome sentences for register, edit and delete. They name no entity, so they
        /// fit where no entity-specific text exists.
        /// </summary>
        public string RegisterOperationWasSuccessful { get => GetValue("عملیات ثبت با موفقیت انجام شد"); }

        public string EditOperationWasSuccessful { get => GetValue("عملیات ویرایش با موفقیت انجام شد"); }

        public string DeleteOperationWasSuccessful { get => GetValue("عملیات حذف با موفقیت انجام شد"); }

        /// <summary>
        /// Fund-document outcomes. The delete texts are phrased as 'the operation of deleting … was
        /// completed successfully', while the insert texts say the document was registered or
        /// created successfully.
        /// </summary>
        public string DeleteFundDocumentWasSuccessful { get => GetValue("عملیات حذف سند تنخواه با موفقیت انجام شد"); }

        public string DeleteAccountFundDocumentWasSuccessful { get => GetValue("عملیات حذف سند حسابداری تنخواه با موفقیت انجام شد"); }

        public string InsertAccountFundDocumentWasSuccessful { get => GetValue("سند حسابداری تنخواه با موفقیت ثبت شد"); }

        public string InsertFundDocumentWasSuccessful { get => GetValue("سند تنخواه با موفقیت ایجاد شد"); }

        public string InsertCheckbookWasSuccessful { get => GetValue("عملیات ثبت دسته چک با موفقیت انجام شد"); }

        public string EditCheckbookWasSuccessful { get => GetValue("عملیات ویرایش دسته چک با موفقیت انجام شد"); }

        public string DeleteCheckbookWasSuccessful { get => GetValue("عملیات حذف دسته چک با موفقیت انجام شد"); }

        /// <summary>
        /// Cash-transfer outcomes for performing a transfer and for editing one. The description
        /// that names the source and target of a transfer is Format_From_To_BehalfCashTransfer.
        /// </summary>
        public string CashTransferOperationWasSuccessful { get => GetValue("عملیات انتقال وجه با موفقیت انجام شد"); }

        public string EditCashTransferOperationWasSuccessful { get => GetValue("عملیات انتقال وجه با موفقیت ویرایش شد"); }

        public string ChangeStateTrsDocument { get => GetValue("تغییر وضعیت اسناد خزانه"); }

        /// <summary>
        /// One outcome text for any cheque operation. It names neither the operation nor the
        /// cheque.
        /// </summary>
        public string CheckOperationWasSuccessful { get => GetValue("عملیات چک با موفقیت انجام شد"); }

        #endregion [-----End of Treasury-----]

        #region [-----Personnel-----]

        /// <summary>
        /// Education levels from below diploma up to postdoctoral, listed in ascending order in
        /// this source. Nothing here ties them to stored values.
        /// </summary>
        public string NoDiploma { get => GetValue("زیر دیپلم"); }

        public string Diploma { get => GetValue("دیپلم"); }

        public string Associate { get => GetValue("فوق دیپلم"); }

        public string Bachelor { get => GetValue("کارشناس"); }

        public string Master { get => GetValue("کارشناس ارشد"); }

        public string Doctorate { get => GetValue("دکتر"); }

        public string Postdoctoral { get => GetValue("فوق دکتر"); }

        /// <summary>
        /// Labels meaning 'has' and 'does not have'.
        /// </summary>
        public string Have { get => GetValue("دارد"); }

        public string NotHave { get => GetValue("ندارد"); }

        /// <summary>
        /// Personnel outcomes come mostly as insert, edit and delete triples per entity: contract,
        /// contract detail, insurance job, education, workshop, cost center, employee, position,
        /// ruling, salary factor, and tax and insurance rates.
        /// </summary>
        public string InsertContractTypeWasSuccessful { get => GetValue("قرارداد با موفقیت ثبت شد"); }

        public string EditContractTypeWasSuccessful { get => GetValue("قرارداد با موفقیت ویرایش شد"); }

        public string DeleteContractTypeWasSuccessful { get => GetValue("قرارداد با موفقیت حذف شد"); }

        public string DeleteRevenueWasSuccessful { get => GetValue("کارکرد با موفقیت حذف شد"); }

        public string InsertContractDetailWasSuccessful { get => GetValue("جزئیات قرارداد با موفقیت ثبت شد"); }

        public string EditContractDetailWasSuccessful { get => GetValue("جزئیات قرارداد با موفقیت ویرایش شد"); }

        public string DeleteContractDetailWasSuccessful { get => GetValue("جزئیات قرارداد با موفقیت حذف شد"); }

        public string InsertInsuranceJobWasSuccessful { get => GetValue("شغل بیمه با موفقیت ثبت شد"); }

        public string EditInsuranceJobWasSuccessful { get => GetValue("شغل بیمه با موفقیت ویرایش شد"); }

        public string DeleteInsuranceJobWasSuccessful { get => GetValue("شغل بیمه با موفقیت حذف شد"); }

        public string InsertEducationWasSuccessful { get => GetValue("تحصیلات با موفقیت ثبت شد"); }

        public string EditEducationWasSuccessful { get => GetValue("تحصیلات با موفقیت ویرایش شد"); }

        public string DeleteEducationWasSuccessful { get => GetValue("تحصیلات با موفقیت حذف شد"); }

        public string InsertWorkshopWasSuccessful { get => GetValue("کارگاه با موفقیت ثبت شد"); }

        public string EditWorkshopWasSuccessful { get => GetValue("کارگاه با موفقیت ویرایش شد"); }

        public string DeleteWorkshopWasSuccessful { get => GetValue("کارگاه با موفقیت حذف شد"); }

        public string InsertCostCenterWasSuccessful { get => GetValue("مرکز هزینه با موفقیت ثبت شد"); }

        public string EditCostCenterWasSuccessful { get => GetValue("مرکز هزینه با موفقیت ویرایش شد"); }

        public string DeleteCostCenterWasSuccessful { get => GetValue("مرکز هزینه با موفقیت حذف شد"); }

        public string InsertPersonnelWasSuccessful { get => GetValue("کارمند با موفقیت ثبت شد"); }

        public string EditPersonnelWasSuccessful { get => GetValue("کارمند با موفقیت ویرایش شد"); }

        public string DeletePersonnelWasSuccessful { get => GetValue("کارمند با موفقیت حذف شد"); }

        public string InsertOrganizationPositionWasSuccessful { get => GetValue("پست سازمانی با موفقیت ثبت شد"); }

        public string EditOrganizationPositionWasSuccessful { get => GetValue("پست سازمانی با موفقیت ویرایش شد"); }

        public string DeleteOrganizationPositionWasSuccessful { get => GetValue("پست سازمانی با موفقیت حذف شد"); }

        public string InsertRulingWasSuccessful { get => GetValue("حکم کارمند با موفقیت ثبت شد"); }

        public string EditRulingWasSuccessful { get => GetValue("حکم کارمند با موفقیت ویرایش شد"); }

        public string DeleteRulingWasSuccessful { get => GetValue("حکم کارمند با موفقیت حذف شد"); }

        /// <summary>
        /// The tax-rate and insurance-rate texts use the word for a coefficient, matching the Rate
        /// in their names.
        /// </summary>
        public string InsertSalaryFactorWasSuccessful { get => GetValue("عامل حقوق با موفقیت ثبت شد"); }

        public string EditSalaryFactorWasSuccessful { get => GetValue("عامل حقوق با موفقیت ویرایش شد"); }

        public string DeleteSalaryFactorWasSuccessful { get => GetValue("عامل حقوق با موفقیت حذف شد"); }

        public string InsertTaxRateWasSuccessful { get => GetValue("ضریب مالیات با موفقیت ثبت شد"); }

        public string EditTaxRateWasSuccessful { get => GetValue("ضریب مالیات با موفقیت ویرایش شد"); }

        public string DeleteTaxRateWasSuccessful { get => GetValue("ضریب مالیات با موفقیت حذف شد"); }

        public string InsertInsurRateWasSuccessful { get => GetValue("ضریب بیمه با موفقیت ثبت شد"); }

        public string EditInsurRateWasSuccessful { get => GetValue("ضریب بیمه با موفقیت ویرایش شد"); }

        public string DeleteInsurRateWasSuccessful { get => GetValue("ضریب بیمه با موفقیت حذف شد"); }

        #endregion [-----End of Personnel-----]

        #region [-----Format-----]

        /// <summary>
        /// From here on, most texts contain composite-format placeholders. When filled with
        /// string.Format, {0} takes the first argument, and a call with fewer arguments than the
        /// highest index plus one throws FormatException. For example, formatting this text with
        /// 'Assets' puts 'Assets' where {0} stands in the account-group sentence.
        /// </summary>
        public string Format_AccountGroup_InsertSuccessfully { get => GetValue("گروه حساب {0} با موفقیت ثبت شد"); }

        public string Format_AccountGroup_EditSuccessfully { get => GetValue("گروه حساب {0} با موفقیت ویرایش شد"); }

        public string Format_AccountGroup_DeleteSuccessfully { get => GetValue("گروه حساب {0} با موفقیت حذف شد"); }

        public string Format_TotalAccount_InsertSuccessfully { get => GetValue("حساب کل {0} با موفقیت ثبت شد"); }

        public string Format_TotalAccount_EditSuccessfully { get => GetValue("حساب کل {0} با موفقیت ویرایش شد"); }

        public string Format_TotalAccount_DeleteSuccessfully { get => GetValue("حساب کل {0} با موفقیت حذف شد"); }

        public string Format_MoainAccount_InsertSuccessfully { get => GetValue("حساب معین {0} با موفقیت ثبت شد"); }

        public string Format_MoainAccount_EditSuccessfully { get => GetValue("حساب معین {0} با موفقیت ویرایش شد"); }

        public string Format_MoainAccount_DeleteSuccessfully { get => GetValue("حساب معین {0} با موفقیت حذف شد"); }

        /// <summary>
        /// The Tafsil texts identify the record by id in {0}, while Format_TafsilWithCode_Deleted
        /// identifies it by code. The caller must pass whichever value the chosen text names.
        /// </summary>
        public string Format_TafsilWithId_Inserted { get => GetValue("تفصیل با شناسه {0} ثبت شد"); }

        public string Format_TafsilWithId_Edited { get => GetValue("تفصیل با شناسه {0} ویرایش شد"); }

        public string Format_TafsilWithId_Deleted { get => GetValue("تفصیل با شناسه {0} حذف شد"); }

        public string Format_TafsilWithCode_Deleted { get => GetValue("تفصیل با کد {0} حذف شد"); }

        public string Format_DocumentNumber_DeleteSuccessfully { get => GetValue("سند شماره {0} با موفقیت حذف شد"); }

        public string Format_DocumentNumber_EditSuccessfully { get => GetValue("سند شماره {0} با موفقیت ویرایش شد"); }

        /// <summary>
        /// The single {0} stands for several reference-document numbers, since 'numbers' is plural
        /// in the text, so the caller joins them into one string first. For example, joining 12 and
        /// 15 with a comma gives the one argument '12,15'.
        /// </summary>
        public string Format_ReferenceDocumentWithNumbers_ConfirmSuccessfully { get => GetValue("اسناد مرجع به شماره های {0} با موفقیت تایید شد"); }

        public string Format_ReferenceDocumentWithNumbers_ReturnConfirmSuccessfully { get => GetValue("اسناد مرجع به شماره های {0} با موفقیت برگشت از تایید شد"); }

        public string Format_Bank_InsertSuccessfully { get => GetValue("بانک {0} با موفقیت ایجاد شد"); }

        public string Format_Bank_EditSuccessfully { get => GetValue("بانک {0} با موفقیت ویرایش شد"); }

        public string Format_Bank_DeleteSuccessfully { get => GetValue("بانک {0} با موفقیت حذف شد"); }

        public string Format_CardReader_InsertSuccessfully { get => GetValue("کارتخوان {0} با موفقیت ایجاد شد"); }

        public string Format_CardReader_EditSuccessfully { get => GetValue("کارتخوان {0} با موفقیت ویرایش شد"); }

        public string Format_CardReader_DeleteSuccessfully { get => GetValue("کارتخوان {0} با موفقیت حذف شد"); }

        /// <summary>
        /// Two slots in the text's order 'from {0} to {1}': {0} takes the transfer source and {1}
        /// the target.
        /// </summary>
        public string Format_From_To_BehalfCashTransfer { get => GetValue("بابت انتقال وجه نقد از {0} به {1}"); }

        /// <summary>
        /// {0} takes the serial and {1} the number of the payment summary form.
        /// Format_Serial_Number_OfFundDocument below uses the same serial-then-number order.
        /// </summary>
        public string Format_Serial_Number_BehalfPaymentSummaryForm { get => GetValue("بابت پرداخت صورت خلاصه سریال {0} شماره {1}"); }

        public string Format_Serial_Number_OfFundDocument { get => GetValue("سند تنخواه سریال {0} شماره {1}"); }

        /// <summary>
        /// Confirm and return-from-confirm outcomes for several documents, identified either by
        /// codes or by serials. Each text takes the whole list through one {0}.
        /// </summary>
        public string Format_DocumentsWithCodes_ConfirmSuccessfully { get => GetValue("اسناد با کدهای {0} با موفقیت تایید شد"); }

        public string Format_DocumentsWithCodes_ReturnConfirmSuccessfully { get => GetValue("اسناد با کدهای {0} با موفقیت برگشت از تایید شد"); }

        public string Format_DocumentsWithSerials_ConfirmSuccessfully { get => GetValue("اسناد به سریال های {0} با موفقیت تایید شد"); }

        public string Format_DocumentsWithSerials_ReturnConfirmSuccessfully { get => GetValue("اسناد به سریال های {0} با موفقیت برگشت از تایید شد"); }

        /// <summary>
        /// The customer texts call the record a 'person'. The insert text names it through {0},
        /// while the edit text identifies it by code.
        /// </summary>
        public string Format_Customer_InsertSuccessfully { get => GetValue("شخص {0} با موفقیت ایجاد شد"); }

        public string Format_CustomerWithCode_Edit { get => GetValue("شخص با کد {0} ویرایش شد"); }

        /// <summary>
        /// Sits among the formatted texts but has no placeholder, so it names nothing. Any subject
        /// has to be placed outside this text.
        /// </summary>
        public string DeleteSuccessfully { get => GetValue("با موفقیت حذف شد"); }

        /// <summary>
        /// Has a {0} slot for the product even though it lacks the Format_ prefix, so it still has
        /// to be formatted before display.
        /// </summary>
        public string ProductCreatedSuccessfully { get => GetValue("کالای {0} با موفقیت ایجاد شد"); }

        public string Format_Product_EditSuccessfully { get => GetValue("کالای {0} با موفقیت ویرایش شد"); }

        public string Format_ProductWithId_DeleteSuccessfully { get => GetValue("کالا با شناسه {0} با موفقیت حذف شد"); }

        public string Format_ProductGroupCode_DeleteSuccessfully { get => GetValue("کد گروه کالای {0} با موفقیت حذف شد"); }

        public string Format_ProductGroup_InsertSuccessfully { get => GetValue("گروه کالا {0} با موفقیت ایجاد شد"); }

        public string Format_ProductGroup_EditSuccessfully { get => GetValue("گروه کالا {0} با موفقیت ویرایش شد"); }

        public string Format_Store_InsertSuccessfully { get => GetValue("انبار {0} با موفقیت ثبت شد"); }

        public string Format_Store_EditSuccessfully { get => GetValue("انبار {0} با موفقیت ویرایش شد"); }

        public string Format_Store_DeleteSuccessfully { get => GetValue("انبار {0} با موفقیت حذف شد"); }

        public string Format_Unit_InsertSuccessfully { get => GetValue("واحد سنجش {0} با موفقیت ایجاد شد"); }

        public string Format_Unit_EditSuccessfully { get => GetValue("واحد سنجش {0} با موفقیت ویرایش شد"); }

        public string Format_Unit_DeleteSuccessfully { get => GetValue("واحد سنجش {0} با موفقیت حذف شد"); }

        public string Format_ShoppingCenter_InsertSuccessfully { get => GetValue("مرکز خرید و فروش {0} با موفقیت ایجاد شد"); }

        public string Format_ShoppingCenter_EditSuccessfully { get => GetValue("مرکز خرید و فروش {0} با موفقیت ویرایش شد"); }

        /// <summary>
        /// Unlike the insert and edit texts just above, the delete text puts the word 'code' before
        /// {0}, so it reads correctly with a code value.
        /// </summary>
        public string Format_ShoppingCenter_DeleteSuccessfully { get => GetValue("مرکز خرید و فروش کد {0} با موفقیت حذف شد"); }

        public string Format_DocumentType_InsertSuccessfully { get => GetValue("نوع سند {0} با موفقیت ثبت شد"); }

        public string Format_DocumentType_EditSuccessfully { get => GetValue("نوع سند {0} با موفقیت ویرایش شد"); }

        public string Format_DocumentTypeCode_DeleteSuccessfully { get => GetValue("کد نوع سند {0} با موفقیت حذف شد"); }

        public string Format_DiscountListCode_DeleteSuccessfully { get => GetValue("کد لیست تخفیف {0} با موفقیت حذف شد"); }

        /// <summary>
        /// Takes a subject in {0} and a number in {1} and forms a 'deleted successfully' sentence.
        /// The literal ends with a space, so the formatted result carries that trailing space.
        /// </summary>
        public string Format_Number_InsertSuccessfully { get => GetValue("{0} شماره {1} با موفقیت حذف شد "); }

        /// <summary>
        /// The placeholders appear out of order: {0}, then {2}, then {1}. With the arguments
        /// ('Invoice', 'A', 7), the text reads 'Invoice number 7 with serial A …'. Arguments
        /// therefore go in as subject, serial, number, while the number is shown before the serial.
        /// </summary>
        public string Format_Number_InsertSuccessfullyV2 { get => GetValue("{0} شماره {2} با سریال {1} با موفقیت حذف شد "); }

        public string Format_TreasuryDocumentNumber_RegisterSuccessfully { get => GetValue("سند خزانه به شماره {0} با موفقیت ثبت شد"); }

        public string Format_TreasuryDocumentNumber_EditSuccessfully { get => GetValue("سند خزانه به شماره {0} با موفقیت ویرایش شد"); }

        /// <summary>
        /// {0} takes the document kind and {1} its number.
        /// Format_Factor_WithNumber_EditSuccessfully below uses the same two-slot order for an
        /// invoice.
        /// </summary>
        public string Format_Document_WithNumber_InsertSuccessfully { get => GetValue("سند {0} به شماره {1} با موفقیت ایجاد شد"); }

        public string Format_Factor_WithNumber_EditSuccessfully { get => GetValue("فاکتور {0} به شماره {1} با موفقیت ویرایش شد"); }

        public string Format_DocumentsWithSerials_DefinitiveSuccessfully { get => GetValue("اسناد به سریال های {0} با موفقیت قطعی شد"); }

        public string Format_DocumentsWithSerials_ReturnDefinitiveSuccessfully { get => GetValue("اسناد به سریال های {0} با موفقیت برگشت از قطعی شد"); }

        /// <summary>
        /// Three slots in 'for calculating the full cost of {0} number {1} - {2}'. For example,
        /// ('receipt', 40, 'Bolt') yields the cost line for receipt 40, followed by a dash and
        /// 'Bolt'.
        /// </summary>
        public string Format_DocumentType_Serial_ProductName_ForCalculatingCostPrice { get => GetValue("بابت محاسبه بهای تمام شده {0} شماره {1} - {2}"); }

        /// <summary>
        /// Debit line for an installment: {0} is the subject, {1} the document number and {2} the
        /// installment number. The next two texts drop the installment slot and differ only in
        /// debit versus credit.
        /// </summary>
        public string Format_PaymentPartAccArticleDebitSummary { get => GetValue("ثبت بدهکاری {0} شماره سند {1} قسط شماره {2}"); }

        public string Format_DebitAccArticleSummary { get => GetValue("ثبت بدهکاری {0} شماره سند {1}"); }

        public string Format_CreditAccArticleSummary { get => GetValue("ثبت بستانکاری {0} شماره سند {1}"); }

        #endregion

        #region [-----Report-----]

        /// <summary>
        /// The only text in the Report region: the phrase 'for bank commission', with no
        /// placeholder.
        /// </summary>
        public string ForBankCommision { get => GetValue("بابت کارمزد بانکی"); }

        #endregion

        #region [-----Alarm-----]

        /// <summary>
        /// Label for a product reaching its order point. Unlike the cheque and ticket texts below,
        /// it has no placeholder.
        /// </summary>
        public string ProductOrderCountAlarm { get => GetValue("نقطه سفارش کالا"); }

        /// <summary>
        /// Payable-cheque summary: {0} is the cheque number, {1} the amount, and {2} a third value
        /// printed right after the amount. The receivable version below has the same three slots in
        /// the same order.
        /// </summary>
        public string AlarmChequeOutSummary { get => GetValue("چک پرداختنی به شماره {0} مبلغ {1} {2}"); }

        public string AlarmChequeInSummary { get => GetValue("چک دریافتنی به شماره {0} مبلغ {1} {2}"); }

        /// <summary>
        /// Ticket-reply summary, with the ticket number in {0}.
        /// </summary>
        public string AlarmTicketSummary { get => GetValue("پاسخ تیکت شماره {0}"); }

        #endregion [-----End of Alarm-----]

        #region [-----User Account-----]

        /// <summary>
        /// Account errors come in several close variants: not admin, not yours, not existing, not
        /// found and not valid. Each is a separate text, so a caller picks the one that matches its
        /// own check.
        /// </summary>
        public string UserNotAdmin { get => GetValue("کاربری جاری، کاربر ادمین نیست"); }

        public string UserNotYours { get => GetValue("کاربری جاری، کاربر شما نیست"); }

        public string UserNotExist { get => GetValue("چنین کاربری وجود ندارد"); }

        public string UserNotFound { get => GetValue("کاربری با این مشخصات یافت نشد"); }

        public string UserNotValid { get => GetValue("کاربر معتبر نمی باشد"); }

        /// <summary>
        /// States that the user has already been invited to the cloud system. It carries no
        /// placeholder for the user.
        /// </summary>
        public string UserAlreadyInvitedToCloud { get => GetValue("کاربر فوق قبلا به سامانه ابری آریسا دعوت شده است"); }

        /// <summary>
        /// Asks the user to log in again because their user id is not available.
        /// </summary>
        public string UserIdNotAvailablePleaseLoginAgain { get => GetValue("شناسه کاربری شما موجود نیست لطفا مجددا لاگین نمائید"); }

        public string PleaseEnterYourName { get => GetValue("لطفا نام خود را وارد نمایید"); }

        public string UserCodeNotEnter { get => GetValue("کد کاربر وارد نشده است"); }

        /// <summary>
        /// Three texts refuse a user deletion: for the current user, for a user with treasury
        /// documents, and for a user with invoices.
        /// </summary>
        public string CurrentUserCannotBeDeleted { get => GetValue("کاربر جاری قابل حذف نمی باشد"); }

        public string UserHasTreasuryDocumentDeleteImposible { get => GetValue("کاربر دارای سند خزانه میباشد. امکان حذف وجود ندارد"); }

        public string UserHasInvoiceDeleteImposible { get => GetValue("کاربر دارای فاکتور میباشد. امکان حذف وجود ندارد"); }

        public string UserNameIsRequired { get => GetValue("وارد کردن نام کاربری الزامی است"); }

        public string PasswordNotEntered { get => GetValue("کلمه عبور وارد نشده است"); }

        public string PasswordIncorrect { get => GetValue("کلمه عبور اشتباه است"); }

        /// <summary>
        /// The minimum length of 4 is written only into the message, and this property enforces
        /// nothing. If the rule that checks passwords changes, this literal has to change with it.
        /// </summary>
        public string PasswordPolicy { get => GetValue("کلمه عبور بایستی شامل حداقل 4 کاراکتر باشد"); }

        public string CurrentPasswordIncorrect { get => GetValue("کلمه عبور فعلی اشتباه است"); }

        public string PleaseEnterCurrentPassword { get => GetValue("لطفا کلمه عبور فعلی را وارد نمایید"); }

        public string PleaseEnterNewPassword { get => GetValue("لطفا کلمه عبور جدید را وارد نمایید"); }

        /// <summary>
        /// Two new-password checks: the new password and its repetition must be equal, and the new
        /// password must differ from the current one.
        /// </summary>
        public string NewPasswordAndItsRepetitionNotEqual { get => GetValue("کلمه عبور جدید و تکرار آن برابر نیستند"); }

        public string NewAndCurrentPasswordsShouldNotBeTheSame { get => GetValue("کلمه عبور جدید و فعلی نباید یکسان باشند"); }

        /// <summary>
        /// Reports that the forgotten-password code has not been sent yet. The next property is the
        /// general failure text for a password change.
        /// </summary>
        public string PasswordForgottenCodeNotSent { get => GetValue("کد فراموشی کلمه عبور هنوز ارسال نشده است"); }

        public string ThereIsProblemChangingThePassword { get => GetValue("تغییر کلمه عبور با مشکل مواجه گردید"); }

        /// <summary>
        /// Combined messages that do not say whether the user name or the password is the wrong or
        /// missing value.
        /// </summary>
        public string UserNameOrPasswordIncorrect { get => GetValue("نام کاربری یا کلمه عبور اشتباه است"); }

        public string UserNameOrPasswordNotEntered { get => GetValue("نام کاربری یا کلمه عبور وارد نشده است"); }

        #endregion [-----End of User Account-----]

        #region [-----Register-----]
        /// <summary>
        /// Asks the user to enter the password again during registration.
        /// </summary>
        public string ReEnterYourPassword { get => GetValue("رمز خود را دوباره وارد کنید"); }

        /// <summary>
        /// Required-field message for the mobile phone, worded like UserNameIsRequired.
        /// </summary>
        public string MobileIsRequired { get => GetValue("وارد کردن تلفن همراه الزامی است"); }
        #endregion [-----End of Register-----]

    }
}
