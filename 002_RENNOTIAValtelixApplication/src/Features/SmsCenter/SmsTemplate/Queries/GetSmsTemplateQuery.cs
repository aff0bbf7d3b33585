using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries
{
    public class GetSmsTemplateQuery : IRequest<BaseCommandResponse<SmsTemplateDto>>
    {
        public long Code { get; set; }
        public string Database { get; set; }
    }

    /// <summary>
    /// This is the same lookup as GetSmsTemplateByDatabaseQuery, but it always uses the current
    /// unit of work. Database is only forwarded to the repository.
    /// </summary>
    internal sealed class GetSmsTemplateQueryHandler : IRequestHandler<GetSmsTemplateQuery, BaseCommandResponse<SmsTemplateDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetSmsTemplateQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<SmsTemplateDto>> Handle(GetSmsTemplateQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var response = await unitOfWork.SmsTemplateRepository.GetAsync(request.Code, request.Database);
            return new BaseCommandResponse<SmsTemplateDto>() { Data = response };
        }

    }
}
