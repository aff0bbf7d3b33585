using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries
{
    /// <summary>
    /// Filter and Sort come from FilterModel. EventCode is forwarded beside them, and null is
    /// forwarded as well.
    /// </summary>
    public class GetAllSmsTemplateQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SmsTemplateDto>>>
    {
       
        public int? EventCode { get; set; }
      

    }
    internal sealed class GetAllSmsTemplateQueryHandler : IRequestHandler<GetAllSmsTemplateQuery, BaseCommandResponse<ResultSet<SmsTemplateDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetAllSmsTemplateQueryHandler(IUnitOfWorkContext unitOfWorkContext )
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<SmsTemplateDto>>> Handle(GetAllSmsTemplateQuery request, CancellationToken cancellationToken)
        {
           
            var _unitOfWork = _unitOfWorkContext.GetUnitOfWork();

           

            // Only Filter and Sort are taken from FilterModel; no other member it has is passed
            // on.
            var response = await _unitOfWork.SmsTemplateRepository.GetAllAsync(request.Filter, request.Sort, request.EventCode);



            return new BaseCommandResponse<ResultSet<SmsTemplateDto>>() { Data = response };
        }
    }
}
