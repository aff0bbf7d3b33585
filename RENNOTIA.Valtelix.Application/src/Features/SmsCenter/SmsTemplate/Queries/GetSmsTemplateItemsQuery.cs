/*
 * Produces SMS templates as code/name pairs for a selection list. The query adds an optional event
 * code to ComboItemParamDto's Search and SelectedCode, and its handler passes all three to the
 * repository and wraps the result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries
{
    public class GetSmsTemplateItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
       
        public int? EventCode { get; set; }
        


    }
    internal sealed class GetSmsTemplateItemsQueryHandler : IRequestHandler<GetSmsTemplateItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetSmsTemplateItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext )
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        /// <summary>
        /// Gets the unit of work from the context on each call rather than keeping one in a field.
        /// </summary>
        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetSmsTemplateItemsQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The three filter values go to the repository by position as event code, search text
            // and selected code; the handler applies no filtering of its own.
            var response = await unitOfWork.SmsTemplateRepository.GetItemsAsync(request.EventCode,request.Search, request.SelectedCode);



            // Only Data is set; Message and any other response fields keep their defaults.
            return new BaseCommandResponse<ResultSet<CodeNameModel>>() { Data = response };
        }
    }
}
