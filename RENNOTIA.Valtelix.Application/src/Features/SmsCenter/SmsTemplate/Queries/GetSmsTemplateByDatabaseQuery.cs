/*
 * MediatR query for one SMS template, identified by its long Code together with the Database and
 * DatabaseName strings, and answered with a single SmsTemplateDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries
{
    public class GetSmsTemplateByDatabaseQuery : IRequest<BaseCommandResponse<SmsTemplateDto>>
    {
        public long Code { get; set; }
        public string Database { get; set; }
        public string DatabaseName { get; set; }

    }
}
