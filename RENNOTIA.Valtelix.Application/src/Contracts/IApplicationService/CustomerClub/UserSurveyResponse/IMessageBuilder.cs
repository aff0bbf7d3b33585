/*
 * Builds message text from an SMS template and an ordering invoice for a fiscal year, returned
 * synchronously as a string.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.UserSurveyResponse;

public interface IMessageBuilder
{
    string BuildMessage(
        SmsTemplateDto smsTemplate,
        OrderingInvoiceDto invoice,
        long fiscalYear);
}
