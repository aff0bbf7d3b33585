/*
 * Converts tax headers into invoice records for the Keysan tax endpoint, sends them in one
 * authenticated request, and turns the per-invoice replies into SendInvoiceResultDto entries.
 * SendAsync drives the flow: GetKeysanInvoices builds the request list, GetTokenAsync obtains a
 * bearer token, and the invoice post goes to the same base address. Each built invoice gets a
 * fresh Guid as its UniqueId, and that Guid is the only link used to pair a reply back to its
 * invoice number. The nested model classes describe the token request, the token reply and the
 * generic reply wrapper that both calls deserialize into.
 */
using System.Net.Http.Json;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Keysan;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Services
{
    internal class KeysanService : ITaxKeysanService
    {
        #region Keysan Result

        /// <summary>
        /// The result can carry Data and Error together. Entries are built for every reply item
        /// first, and only afterwards is the whole batch marked failed if any item came back
        /// without a tax serial number.
        /// </summary>
        public async Task<BaseCommandResponse<List<SendInvoiceResultDto>>> SendAsync(IEnumerable<TaxHeader> invoices, string taxApi, string username, string password)
        {
            // The invoices must be built before the request because their generated UniqueId
            // values are needed again to match the replies.
            var model = GetKeysanInvoices(invoices);
            var response = new BaseCommandResponse<List<SendInvoiceResultDto>>();

            var tokenResponse = await GetTokenAsync(taxApi, username, password);

            // A token failure is reported with the identity service's message and stops before the
            // invoice endpoint is called.
            if (tokenResponse.Error)
            {
                response.Error = true;
                response.Message = tokenResponse.Message;
                return response;
            }

            // The token call and the invoice call both append a fixed path to taxApi, so the
            // caller passes only the base address.
            var api = $"{taxApi}/taxpayer/api/InvoiceExternalService_v6";

            // The whole list goes in one request, authorized with the Bearer scheme and the token
            // just received. The reply is read as a list of per-invoice results.
            var res = await TeamTools.ExecuteWebApiAsync<KeysanResult<List<KeysanInvoiceResultDto>>>(api, model, null, null, null, "Bearer", tokenResponse.Data.Token, true);

            if (res.Error)
            {
                response.Error = true;
                response.Message = res.Message;
                return response;
            }

            response.Data = new List<SendInvoiceResultDto>();
            foreach (var item in res.Data)
            {
                // Replies are paired with sent invoices by the Guid each invoice got in
                // GetKeysanInvoices. The matched invoice number string is converted with ToLong to
                // become FactorSerial.
                var invoice = model.Find(x => x.UniqueId == item.UniqueId);
                response.Data.Add(new SendInvoiceResultDto
                {
                    CommodityCode = item.CommodityCode,
                    Description = item.Description,
                    ReferenceNumber = item.TaxSerialNumber,
                    FactorType = TaxSendType.Keysan.ToInt(),
                    Title = item.Title,
                    FactorSerial = invoice.InvoiceNumber.ToLong()
                });
            }

            if (res.Data is not null)
            {
                // A single reply with an empty TaxSerialNumber fails the whole batch. The message
                // joins the Description of every reply item, not only the failed ones, with HTML
                // line breaks, so two items give "descA<br />descB".
                if (res.Data.Any(x => x.TaxSerialNumber.IsEmpty()))
                {
                    response.Error = true;
                    response.Message = res.Data.Select(x => x.Description).Join("<br />");
                    return response;
                }
            }

            return response;
        }

        /// <summary>
        /// Posts the credentials as the body to the identity ServiceToken path with no auth header.
        /// It returns the wrapper as received, so callers read Error, Message and Data.Token from
        /// it.
        /// </summary>
        private async Task<KeysanResult<KeysanTokenResult>> GetTokenAsync(string baseUrl, string username, string password)
        {
            var data = new KeysanTokenDto
            {
                UserName = username,
                Password = password,
            };

            var api = $"{baseUrl}/identity/api/ServiceToken";
            return await TeamTools.ExecuteWebApiAsync<KeysanResult<KeysanTokenResult>>(api, data, null, null, null, null, null, true);
        }

        #endregion

        /// <summary>
        /// Maps each tax header to one KeysanInvoiceDto with its item lines and payments, keeping
        /// input order. Because it is public, the list can be built without sending it.
        /// </summary>
        public List<KeysanInvoiceDto> GetKeysanInvoices(IEnumerable<TaxHeader> tahHeaders)
        {
            var items = new List<KeysanInvoiceDto>();

            foreach (var item in tahHeaders)
            {
                // Optional text fields become null when empty, and numeric ones become null when
                // not above zero, so they are sent as null instead of as empty or zero values. For
                // example, a cottage date of "0" gives null. Date and time both come from FC_Date
                // via GetSystemDate, with FC_Time supplying the time part, and the ! operators
                // assume the conversion yields a value.
                var res = new KeysanInvoiceDto
                {
                    InvoiceNumber = item.inno,
                    InvoiceDate = item.FC_Date.GetSystemDate()!.Value.ToString(),
                    InvoiceTime = item.FC_Date.GetSystemDate(item.FC_Time)!.Value.TimeOfDay,

                    ReferenceTaxSerialNumber = item.irtaxid,
                    InvoiceType = item.inty,
                    InvoicePattern = item.inp,
                    InvoiceSubject = item.ins,

                    PaymentType = item.setm,

                    SellerBranch = item.sbc.IsEmpty() ? null : item.sbc.ToInt(-1),
                    BuyerNationalCode = item.bid.IsEmpty() ? null : item.bid,
                    BuyerEconomicCode = item.tinb.IsEmpty() ? null : item.tinb,

                    BuyerPassportNumber = item.bpn.IsEmpty() ? null : item.bpn,
                    BuyerPostalCode = item.bpc.IsEmpty() ? null : item.bpc,

                    SellerCustomsDeclarationNumber = item.scc.IsEmpty() ? null : item.scc,
                    SellerCustomsLicenseNumber = item.scln.IsEmpty() ? null : item.scln,
                    SellerContractRegistrationNumber = item.crn.IsEmpty() ? null : item.crn,

                    FlightType = item.ft > 0 ? item.ft : null,
                    PassengerNationalCode = null,

                    CreditPaymentAmount = item.insp > decimal.Zero ? item.insp : null,
                    BillId = item.billid.IsEmpty() ? null : item.billid,
                    Tax17 = item.tax17 > decimal.Zero ? item.tax17 : null,
                    CustomsDeclarationCottageNumber = item.cdcn.IsEmpty() ? null : item.cdcn,
                    CustomsDeclarationCottageDate = item.cdcd.ToInt(-1) > 0 ? item.cdcd : null,

                    BuyerType = item.tob,
                    UniqueId = Guid.NewGuid(),
                    SaleType = 1
                };

                // Both collections start empty, so every invoice carries non-null lists even when
                // it has no details or payments.
                res.InvoicePayments = new List<KeysanInvoicePeymentDto>();
                res.InvoiceItems = new List<KeysanInvoiceItemDto>();

                // The invoice is added to the result before its lines and payments are filled.
                // This works because the list holds the same object that is filled below.
                items.Add(res);


                //add Items
                foreach (var line in item.Details)
                {

                    var itemDto = new KeysanInvoiceItemDto();
                    // Every line gets the Keysan commodity type. The other fields are copied from
                    // the detail one to one, with ToInt falling back to 0 for the unit type and to
                    // -1 for the currency type.
                    itemDto.CommodityType = (int?)CommodityType.Keysan;
                    itemDto.CommodityCode = line.sstid;
                    itemDto.Amount = line.am;
                    itemDto.UnitType = line.mu.ToInt(0);
                    itemDto.MoneyType = line.cut.ToInt(-1);
                    itemDto.UnitPrice = line.fee;
                    itemDto.Discount = line.dis;
                    itemDto.TaxPercent = line.vra;
                    itemDto.TaxPrice = line.vam;
                    itemDto.DutyPercent = line.odr;
                    itemDto.DutyPrice = line.odam;
                    itemDto.DutyTitle = line.odt;
                    itemDto.CurrencyAmount = line.cfee;
                    itemDto.OtherLegalFundsTitle = line.olt;
                    itemDto.OtherLegalFundsPercent = line.olr;
                    itemDto.OtherLegalFundsPrice = line.olam;
                    itemDto.ConstructionWages = line.consfee;
                    itemDto.SaleProfit = line.spro;
                    itemDto.BrokerCommission = line.bros;
                    itemDto.BrokerContractNumber = line.bsrn;
                    itemDto.NetWeight = line.nw;
                    itemDto.StuffCurrencyValue = line.sscv;
                    itemDto.StuffIRRValue = line.ssrv;

                    res.InvoiceItems.Add(itemDto);
                }

                //Add Peyment
                if (item.Payments.Count > 0)
                {
                    foreach (var peyment in item.Payments)
                    {
                        // Each numeric payment field that is zero or negative becomes null;
                        // otherwise it becomes its text, so a terminal number of 0 gives null and
                        // 12345 gives "12345". The payment method follows the same rule but stays
                        // numeric.
                        res.InvoicePayments.Add(new KeysanInvoicePeymentDto
                        {
                            PaymentAmount = peyment.pv,
                            PaymentMethod = peyment.pmt > 0 ? peyment.pmt : null,
                            SwitchNumber = peyment.iinn <= 0 ? null : peyment.iinn.ToString(),
                            AcceptanceNumber = peyment.acn <= 0 ? null : peyment.acn.ToString(),
                            TerminalNumber = peyment.trmn <= 0 ? null : peyment.trmn.ToString(),
                            TraceNumber = peyment.trn <= 0 ? null : peyment.trn.ToString(),
                            PayerNationalCode = peyment.pid <= 0 ? null : peyment.pid.ToString(),
                            PayerCardNumber = peyment.pcn <= 0 ? null : peyment.pcn.ToString(),
                        });
                    }
                }
            }

            return items;
        }

        #region Keysan Model

        public class KeysanTokenDto
        {
            public string? UserName { get; set; }
            public string? Password { get; set; }
        }

        public class KeysanTokenResult
        {
            public string? Token { get; set; }
            public string? RefreshToken { get; set; }
        }

        /// <summary>
        /// Reply envelope shared by the token and invoice calls. Error defaults to false, so a body
        /// without that field counts as success.
        /// </summary>
        public class KeysanResult<T>
        {
            public T? Data { get; set; }
            public string? Message { get; set; }
            public bool Error { get; set; } = false;
            public object? Code { get; set; }
            public object? TraceId { get; set; }
        }


        #endregion
    }
}
