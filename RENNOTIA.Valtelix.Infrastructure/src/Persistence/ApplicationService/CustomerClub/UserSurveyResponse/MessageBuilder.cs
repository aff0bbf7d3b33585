/*
 * Fills an SMS template's placeholders from an ordering invoice by building a name-to-value map
 * and handing it to ReplaceMessage. CurrentDateTime is always put in the map. The invoice and
 * fiscal-year keys are added only when an invoice is supplied.
 */
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.UserSurveyResponse;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Utils;
using System.Collections.Generic;
using Utils;


namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.UserSurveyResponse
{
    public class MessageBuilder : IMessageBuilder
    {
        public string BuildMessage(SmsTemplateDto smsTemplate, OrderingInvoiceDto invoice, long fiscalYear)
        {
            // With no template there is no message text to fill, so an empty string is returned
            // instead of throwing on smsTemplate.Message.
            if (smsTemplate == null)
            {
                return string.Empty;
            }

            var map = new Dictionary<string, object?>
            {
                { "CurrentDateTime", DateExtensions.GetSystemDate(DateTime.Now)}
            };

            // Without an invoice, only the CurrentDateTime placeholder can be filled.
            if (invoice == null)
            {
                return smsTemplate.Message.ReplaceMessage(map);
            }

            // All keys here are distinct, so each TryAdd succeeds. The nameof keys resolve to
            // "Serial", "Summary" and "CorrespondentCode", while CorrespondentName,
            // CorrespondentMobileNo, Amount and DocumentDateLocal come from differently named
            // invoice properties.
            map.TryAdd("FiscalYear", fiscalYear);
            map.TryAdd(nameof(invoice.Serial), invoice.Serial);
            map.TryAdd("CorrespondentName", invoice.CorrespondentTitle);
            map.TryAdd(nameof(invoice.Summary), invoice.Summary);
            map.TryAdd(nameof(invoice.CorrespondentCode), invoice.CorrespondentCode);
            map.TryAdd("CorrespondentMobileNo", invoice.CorrespondentTel);
            map.TryAdd("Amount", invoice.SumNetPrice);
            map.TryAdd("DocumentDateLocal", invoice.DateLocal);
            return smsTemplate.Message.ReplaceMessage(map);
        }
    }
}
