/*
 * Carries Code and Database like GetSmsTemplateByDatabaseQuery, but has no DatabaseName to pick
 * another unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries
{
    public class GetSmsTemplateQuery : IRequest<BaseCommandResponse<SmsTemplateDto>>
    {
        public long Code { get; set; }
        /// <summary>
        /// In the by-database variant, Database goes to the repository together with Code.
        /// </summary>
        public string Database { get; set; }
    }
}
