/*
 * MediatR query for a list of SMS templates. It inherits FilterModel's filter fields, adds an
 * optional event code, and expects a ResultSet of SmsTemplateDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries
{
    public class GetAllSmsTemplateQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SmsTemplateDto>>>
    {
       
        public int? EventCode { get; set; }
      

    }
}
