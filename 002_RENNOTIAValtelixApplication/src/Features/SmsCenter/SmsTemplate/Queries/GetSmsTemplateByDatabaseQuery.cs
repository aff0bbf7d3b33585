using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries
{
    /// <summary>
    /// Database is passed to the repository along with Code. DatabaseName instead chooses which
    /// unit of work runs the query.
    /// </summary>
    public class GetSmsTemplateByDatabaseQuery : IRequest<BaseCommandResponse<SmsTemplateDto>>
    {
        public long Code { get; set; }
        public string Database { get; set; }
        public string DatabaseName { get; set; }

    }
    internal sealed class GetSmsTemplateByDatabaseQueryHandler : IRequestHandler<GetSmsTemplateByDatabaseQuery, BaseCommandResponse<SmsTemplateDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetSmsTemplateByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<SmsTemplateDto>> Handle(GetSmsTemplateByDatabaseQuery request, CancellationToken cancellationToken)
        {
            // A null or empty DatabaseName uses the current unit of work. Any other value opens
            // one through Create for that name, so the same code can be read from another
            // database.
            var unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() :
                 _unitOfWorkContext.Create(request.DatabaseName);

            var response = await unitOfWork.SmsTemplateRepository.GetAsync(request.Code, request.Database);

            return new BaseCommandResponse<SmsTemplateDto>() { Data = response };
        }

    }
}
