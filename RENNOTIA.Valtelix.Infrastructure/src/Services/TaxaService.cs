/*
 * Converts sales invoice headers into the request shape of a third-party tax API and exchanges
 * them with that API over HTTP. SendAsync maps the invoices with GetTaxaInvoices and authenticates
 * once through GetTokenAsync. For each invoice it then fetches a tax id, stores it on the invoice
 * and posts the invoice, stopping at the first response that carries errors. InquiryAsync
 * authenticates the same way, queries each reference number and turns the numeric status into a
 * text state with its errors or warnings. The bearer token is the only value passed between calls,
 * and the nested classes describe the JSON sent and received.
 */
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Taxa;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;

using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Services;

/// <summary>
/// Declares no fields, so every call builds its own token and result and calls do not share state.
/// </summary>
internal class TaxaService : ITaxTaxaService
{
    // -------------------------
    // Public methods
    // -------------------------
    public async Task<BaseCommandResponse<List<SendInvoiceResultDto>>> SendAsync(
        IEnumerable<TaxHeader> invoices,
        string taxMemoryId,
        string taxApi,
        string username,
        string password)
    {
        // Mapping runs before authentication, so a header whose date and time give no value throws
        // here before any request is made.
        var model = GetTaxaInvoices(invoices);
        var result = new BaseCommandResponse<List<SendInvoiceResultDto>>();
        result.Data = new List<SendInvoiceResultDto>();

        // authenticate
        var tokenResult = await GetTokenAsync(taxApi, username, password);
        // An empty token returns at once with Error set and Data still an empty list, so no
        // invoice is sent.
        if (tokenResult.id_token.IsEmpty())
        {
            result.Error = true;
            result.Message = tokenResult.id_token;
            return result;
        }

        foreach (var invoice in model)
        {
            // get tax id
            var mresult = await GetTaxIdAsync(taxApi, taxMemoryId, invoice.invoiceDateTime, tokenResult.id_token);
            // The tax id is fetched from the memory id and the already formatted invoice date, and
            // it is assigned to the invoice before that invoice is posted.
            invoice.id = mresult.taxId;

            var sresult = await TeamTools.ExecuteWebApiAsync<TaxaResultRoot>(
                $"{taxApi}/api/third_party/send_invoice",
                invoice, null, null, null, "Bearer", tokenResult.id_token, true);

            // The response is recorded before its errors are checked, so a failing invoice still
            // appears in Data. With id "X" and invoiceSerial 42, ReferenceNumber becomes "X:42",
            // the form that InquiryAsync later splits on ':'.
            result.Data.Add(new SendInvoiceResultDto()
            {
                TaxId = sresult.id,
                Description = sresult.errors.ToStringEmpty(),
                ReferenceNumber = sresult.id + ":" + (sresult.invoiceSerial).ToStringEmpty(),
                FactorType = TaxSendType.Taxa.ToInt(),// enum
                Title = "",
                FactorSerial = invoice.innerSerial.ToLong()
            });

            // The first invoice with errors ends the loop. Invoices after it are never sent, while
            // those before it stay sent and listed.
            if (sresult.errors.IsNotEmpty())
            {
                result.Error = true;
                result.Message = "";
                return result;
            }

        }
        return result;
    }


  
    /// <summary>
    /// Posts the username and password as a TaxaTokenDto body to the authenticate endpoint without
    /// a bearer header; callers read only id_token from the result.
    /// </summary>
    private async Task<TaxaTokenResult> GetTokenAsync( string taxApi, string username, string password)
    {
      
        var model = new TaxaTokenDto
        {
            username = username,
            password = password
        };
       
        return await TeamTools.ExecuteWebApiAsync<TaxaTokenResult>(
            $"{taxApi}/api/authenticate",
            model, null, null, null, null, null, true);
    }

    /// <summary>
    /// Queries the status of previously sent invoices one reference number at a time, using a fresh
    /// token, and builds one InquiryResultDto per successful response in input order.
    /// </summary>
    public async Task<BaseCommandResponse<List<InquiryResultDto>>> InquiryAsync(List<string> referenceNumbers, string memoryId, string privateKey, string taxApi, string username, string password)
    {
        var result = new BaseCommandResponse<List<InquiryResultDto>>();

        // authenticate
        var tokenResult = await GetTokenAsync( taxApi, username, password);

        // Data is created only when the first response arrives, so an empty referenceNumbers list
        // returns with Data still null.
        foreach (var item in referenceNumbers)
        {
            try
            {
                // The taxId query value is GetFirstPart(':') of the reference, matching the
                // "id:serial" form written by SendAsync.
                var sresult = await TeamTools.ExecuteWebApiAsync<TaxaResultRoot>(
                $"{taxApi}/api/third_party/invoice?taxId=" + item.GetFirstPart(':'),
                null, null, null, null, "Bearer", tokenResult.id_token, false);

                if (result.Data == null)
                {
                    result.Data = new List<InquiryResultDto>();
                }
                var inquiry = new InquiryResultDto();
                result.Data.Add(inquiry);
                // The reference is rebuilt from the response's id and invoiceSerial, not copied
                // from the input string.
                inquiry.ReferenceNumber = sresult.id + ":" + (sresult.invoiceSerial).ToString();
                // For example, status 3 gives PENDING, 5 gives FAILED and 6 gives SUCCESS. A
                // status of 7 or more matches no branch and leaves Status as the object was
                // constructed.
                if (sresult.status < 5)
                {
                    inquiry.Status = "PENDING";
                }
                else if (sresult.status == 5)
                {
                    inquiry.Status = "FAILED";
                }
                if (sresult.status == 6)
                {
                    inquiry.Status = "SUCCESS";
                }
                // Error is set back to false after every response that is processed without an
                // exception.
                result.Error = false;

                // With no errors, a non-empty warnings string becomes a single warning entry.
                // success is true only at status 6, so a pending item without errors reports
                // success false.
                if (sresult.errors.IsEmpty())
                {
                    var warnings = new List<InquiryResultErrorDto>();
                    if (sresult.warnings.IsNotEmpty())
                    {
                        warnings.Add(new InquiryResultErrorDto()
                        {
                            message = sresult.warnings,
                            msg = sresult.warnings
                        });
                    }
                    inquiry.Result = new InquiryResultDetailDto()
                    {
                        confirmationReferenceId = sresult.id + ":" + (sresult.invoiceSerial).ToString(),
                        success = sresult.status == 6,
                        error = new List<InquiryResultErrorDto>(),
                        warning = warnings
                    };
                }
                else
                {
                    // A non-empty errors string is wrapped into one error entry with errorType
                    // "error" and an empty code. success is false whatever the status.
                    inquiry.Result = new InquiryResultDetailDto()
                    {
                        confirmationReferenceId = sresult.id + ":" + (sresult.invoiceSerial).ToString(),
                        success = false,
                        error = new List<InquiryResultErrorDto>()
                        {
                            new InquiryResultErrorDto()
                            {
                                message = sresult.errors,
                                errorType = "error",
                                msg = sresult.errors,
                                code = ""
                            }
                        },
                        warning = new List<InquiryResultErrorDto>()
                    };
                }
            }
            catch (Exception ex)
            {
                // Any exception from the request or the mapping ends the loop. Items already added
                // stay in Data, and Message gets a fixed prefix followed by the exception text.
                result.Error = true;
                result.Message = "error:خطا در خواندن اطلاعات سرویس" + ex.Message;
                return result;
            }
        }

        return result;
    }

  
    // -------------------------
    // Private methods
    // -------------------------
    private async Task<TaxaTaxIdResult> GetTaxIdAsync(string taxApi, string uniqueId, string invoiceDateTime, string token)
    {
        var model = new TaxaTaxIdDto
        {
            uniqueId = uniqueId,
            invoiceDateTime = invoiceDateTime
        };

        // Sends uniqueId and invoiceDateTime in the query string, authorized with the bearer
        // token; SendAsync reads only taxId from the result.
        return await TeamTools.ExecuteWebApiAsync<TaxaTaxIdResult>(
            $"{taxApi}/api/third_party/tax_id?uniqueId={uniqueId}&invoiceDateTime={invoiceDateTime}",
            null, null, null, null, "Bearer", token, false);
    }

    /// <summary>
    /// Builds one taxainvoicedto per header in input order without any network call. Each detail
    /// becomes a stuff item and each payment a payment item, and every invoice total is summed from
    /// the stuff items.
    /// </summary>
    public List<taxainvoicedto> GetTaxaInvoices(IEnumerable<TaxHeader> tahHeaders)
    {
        var result = new List<taxainvoicedto>();
        foreach (var br in tahHeaders)
        {
            var staffLsit = new List<taxaStaffListdto>();
            foreach (var st in br.Details)
            {
                // brokerage is null unless bros is above zero, and the contract number is null
                // unless bsrn is numeric. totalStuffAmount is adis plus vam, so 1000 and 90 give
                // 1090. rialValue takes ssrv when sscv is above zero and otherwise adis.
                staffLsit.Add(new taxaStaffListdto
                {
                    govId = st.sstid,
                    quantity = st.am.ToString(),
                    measurementUnit = st.mu,
                    currencyType = st.cut,
                    fee = st.fee,
                    discount = st.dis,
                    vatRate = st.vra,
                    vatAmount = st.vam,
                    vatPaymentAmount = st.vop,
                    otherTaxAndFeesRate = st.odr,
                    otherTaxAndFeesAmount = st.odam,
                    currencyAmount = st.cfee,

                    otherLegalFundsTitle = st.olt,
                    otherLegalFundsRate = st.olr,
                    otherLegalFundsAmount = st.olam,

                    constructionFee = st.consfee.ToStringEmpty(),
                    sellerProfit = st.spro.ToStringEmpty(),
                    brokerage = st.bros > 0 ? st.bros.ToString() : null,
                    brokerageContractRegistrationNumber = st.bsrn.IsNumeric() == false ? null : st.bsrn.ToLong(),
                    cashPaymentAmount = st.cop,
                    amountAfterDiscount = st.adis,
                    amountBeforeDiscount = st.prdis,
                    totalStuffAmount = st.adis + st.vam,
                    netWeight = st.nw,
                    currencyValue = st.sscv,
                    currencyFee = st.exr,
                    rialValue = st.sscv > 0 ? st.ssrv : st.adis
                });
            }
            var paymentLsit = new List<taxaPaymentListDto>();
            foreach (var payement in br.Payments)
            {
                // Every optional payment field is set to null unless its source value is above
                // zero, so zero values are sent as null rather than 0.
                paymentLsit.Add(new taxaPaymentListDto
                {
                    paymentAmount = payement.pv,
                    paymentMethod = payement.pmt > 0 ? payement.pmt : null,
                    switchNumber = payement.iinn > 0 ? payement.iinn : null,
                    acceptorNumber = payement.acn > 0 ? payement.acn : null,
                    terminalNumber = payement.trmn > 0 ? payement.trmn : null,
                    traceNumber = payement.trn > 0 ? payement.trn : null,
                    payerId = payement.pid > 0 ? payement.pid : null,
                    panNumber = payement.pcn > 0 ? payement.pcn : null,
                });
            }
            // For example, currency amounts 10 and 15 give 25. If every amount is zero the value
            // stays null, and totalRialValue below also becomes null because comparing a null
            // long? with 0 is false.
            long? totalCurrencyValue = null;
            if (staffLsit.Sum(x => x.currencyAmount) > 0)
            {
                totalCurrencyValue = staffLsit.Sum(x => x.currencyAmount).ToLong(0);
            }

            result.Add(new taxainvoicedto()
            {
                innerSerial = br.inno,
                invoiceDateTime = (br.FC_Date + " " + br.FC_Time).GetSystemDate(null)!.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"),
                referenceTaxId = br.irtaxid,
                invoiceType = br.inty,
                invoicePattern = br.inp,
                invoiceSubject = br.ins,
                settlementMethod = br.setm,

                totalAmountBeforeDiscount = staffLsit.Sum(x => x.amountBeforeDiscount),
                totalDiscount = staffLsit.Sum(x => x.discount),
                totalAmountAfterDiscount = staffLsit.Sum(x => x.amountAfterDiscount),
                totalVatAmount = staffLsit.Sum(x => x.vatAmount),
                totalVatPayment = staffLsit.Sum(x => x.vatPaymentAmount),
                totalOtherTaxAndFees = staffLsit.Sum(x => x.otherTaxAndFeesAmount),
                totalInvoiceAmount = staffLsit.Sum(x => x.totalStuffAmount),
                tax17Amount = br.tax17 <= 0.0m ? null : br.tax17,
                totalRialValue = totalCurrencyValue > 0 ? staffLsit.Sum(x => x.rialValue).ToLong(0) : null,
                totalCurrencyValue = totalCurrencyValue,
                totalDitotalVatAmountsCount = staffLsit.Sum(x => x.vatAmount),
                totalNetWeight = staffLsit.Sum(x => x.netWeight),

                buyer = new taxaBuyerDto
                {
                    nationalCode = (br.bid.IsEmpty() ? null : br.bid),
                    economicCode = br.tinb.IsEmpty() ? null : br.tinb,
                    postalCode = br.bpc.IsEmpty() ? null : br.bpc,
                    taxPayerType = br.tob,
                },

                stuffList = staffLsit,

                customs_License_Number = br.scln.IsEmpty() ? null : br.scln,
                code_Customs = br.scc.IsEmpty() ? null : br.scc,
                contractRegistrationNumber = br.crn.IsEmpty() ? null : br.crn.ToLong(),
                cottageNumber = br.cdcn.IsEmpty() ? null : br.cdcn,
                cottageDate = br.cdcd.ToInt() <= 0 ? null : br.cdcd.ToStringEmpty(),
                loanAmount = br.insp <= 0.0m ? null : br.insp,
                cashAmount = br.cap,
                paymentList = paymentLsit,
            });
        }
        return result;
    }

    // -------------------------
    // Helper classes
    // -------------------------
    public class TaxaTokenDto
    {
        /// <summary>
        /// Body posted to the authenticate endpoint by GetTokenAsync.
        /// </summary>
        public string username { get; set; }
        public string password { get; set; }
    }

    public class TaxaTaxIdDto
    {
        /// <summary>
        /// Holds the same two values that GetTaxIdAsync puts in its query string.
        /// </summary>
        public string uniqueId { get; set; }
        public string invoiceDateTime { get; set; }
    }

    public class TaxaTokenResult
    {
        /// <summary>
        /// Used as the bearer token for all later requests; SendAsync checks only its emptiness
        /// before sending.
        /// </summary>
        public string id_token { get; set; }
    }

    public class TaxaTaxIdResult
    {
        public long serialNumber { get; set; }
        /// <summary>
        /// The only member of this result that SendAsync reads; it is copied into the invoice's id.
        /// </summary>
        public string taxId { get; set; }
        public string dateTime { get; set; }
    }

    public class TaxaResult
    {
        public string Id { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public string LastModifiedDate { get; set; }
        public int Status { get; set; }
        public string InvoiceUid { get; set; }
        public string GovReferenceNumber { get; set; }
        public string Warnings { get; set; }
        public string Errors { get; set; }
    }

    public class Base
    {
        public string createdBy { get; set; }
        public DateTime createdDate { get; set; }
        public string lastModifiedBy { get; set; }
        public DateTime lastModifiedDate { get; set; }
         
        public string id { get; set; }
        public object taxpayerBuyerId { get; set; }
        public string invoiceType { get; set; }
        public string invoicePattern { get; set; }
        public int fileCode { get; set; }
        public string uniqueId { get; set; }
    }
    /// <summary>
    /// Declares no properties, so no buyer fields from a response are kept.
    /// </summary>
    public class Buyer
    {
    }

    public class MeasurementUnitDto
    {
        public string createdBy { get; set; }
        public DateTime createdDate { get; set; }
        public int id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// Parsed response of both the send and inquiry calls. This service reads only id,
    /// invoiceSerial, status, errors and warnings.
    /// </summary>
    public class TaxaResultRoot
    {
        public string createdBy { get; set; }
        public DateTime createdDate { get; set; }
        public string lastModifiedBy { get; set; }
        public DateTime lastModifiedDate { get; set; }
        public string id { get; set; }
        public TaxpayerFile taxpayerFile { get; set; }
        public Buyer buyer { get; set; }
        public string invoiceSubject { get; set; }
        public string invoiceType { get; set; }
        public string invoicePattern { get; set; }
        public DateTime invoiceDateTime { get; set; }
        public int invoiceSerial { get; set; }
        public int innerSerial { get; set; }
        public double totalAmountBeforeDiscount { get; set; }
        public double totalDiscount { get; set; }
        public double totalAmountAfterDiscount { get; set; }
        public double totalVatAmount { get; set; }
        public int totalOtherTaxAndFees { get; set; }
        public double totalInvoiceAmount { get; set; }
        public string settlementMethod { get; set; }
        public double cashAmount { get; set; }
        public double totalVatPayment { get; set; }
        public int totalNetWeight { get; set; }
        public int totalRialValue { get; set; }
        public int totalCurrencyValue { get; set; }
        public int status { get; set; }
        public string invoiceUid { get; set; }
        public string govReferenceNumber { get; set; }
        public string errors { get; set; }
        public string warnings { get; set; }
        public List<StuffList> stuffList { get; set; }
        public List<object> paymentList { get; set; }
        /// <summary>
        /// Prefixed with @ because base is a C# keyword.
        /// </summary>
        public Base @base { get; set; }
    }

    /// <summary>
    /// Element type of TaxaResultRoot.stuffList.
    /// </summary>
    public class StuffList
    {
        public string id { get; set; }
        public object govId { get; set; }
        public double quantity { get; set; }
        public int measurementUnit { get; set; }
        public MeasurementUnitDto measurementUnitDto { get; set; }
        public double fee { get; set; }
        public double amountBeforeDiscount { get; set; }
        public double discount { get; set; }
        public double amountAfterDiscount { get; set; }
        public double vatRate { get; set; }
        public double vatAmount { get; set; }
        public int otherTaxAndFeesRate { get; set; }
        public int otherTaxAndFeesAmount { get; set; }
        public int otherLegalFundsRate { get; set; }
        public int otherLegalFundsAmount { get; set; }
        public double cashPaymentAmount { get; set; }
        public double vatPaymentAmount { get; set; }
        public double totalStuffAmount { get; set; }
        public int netWeight { get; set; }
        public int currencyFee { get; set; }
        public int constructionFee { get; set; }
        public int sellerProfit { get; set; }
        public int brokerage { get; set; }
        public int brokerageContractRegistrationNumber { get; set; }
        public string currencyType { get; set; }
    }

    /// <summary>
    /// Type of TaxaResultRoot.taxpayerFile.
    /// </summary>
    public class TaxpayerFile
    {
        public string createdBy { get; set; }
        public DateTime createdDate { get; set; }
        public string lastModifiedBy { get; set; }
        public DateTime lastModifiedDate { get; set; }
        public int fileCode { get; set; }
        public string fileName { get; set; }
        public string taxpayerType { get; set; }
        public DateTime registerDate { get; set; }
        public string comName { get; set; }
        public string nationalLegalCode { get; set; }
        public string economicCode { get; set; }
        public string postalCode { get; set; }
        public string telephoneNumber { get; set; }
        public string cellPhoneNumber { get; set; }
        public string provinceId { get; set; }
        public string cityId { get; set; }
        public string address { get; set; }
        public string fileStatus { get; set; }
        public object subjectActivityId { get; set; }
        public string emailAddress { get; set; }
    }


}
