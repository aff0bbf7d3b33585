/*
 * Paged SMS list request. Filter, sort and page come from FilterModel, and the optional State is
 * passed to the repository unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Enums.General.Sms;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Queries
{
    public class GetAllSmsQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SmsDto>>>
    {
        public SmsState? State { get; set; }
    }
}
