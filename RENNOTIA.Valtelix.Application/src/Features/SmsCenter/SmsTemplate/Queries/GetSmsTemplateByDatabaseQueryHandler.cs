/*
 * Fetches one SMS template by code and returns it as a SmsTemplateDto inside a
 * BaseCommandResponse. It queries the template repository of a unit of work chosen for each
 * request: the current one, or one created for a named database.
 */
namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;

using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

internal sealed class GetSmsTemplateByDatabaseQueryHandler : IRequestHandler<GetSmsTemplateByDatabaseQuery, BaseCommandResponse<SmsTemplateDto>>
{
    #region Fields...

    private IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructor...

    public GetSmsTemplateByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<SmsTemplateDto>> Handle(GetSmsTemplateByDatabaseQuery request, CancellationToken cancellationToken)
    {
        // A null or empty DatabaseName keeps the current unit of work. The repository call also
        // receives the request's Database value, which is separate from DatabaseName.
        var dto = await (String.IsNullOrEmpty(request.DatabaseName)
                            ? _unitOfWorkContext.GetUnitOfWork()
                            : _unitOfWorkContext.Create(request.DatabaseName, true)).SmsTemplateRepository.GetAsync(request.Code, request.Database);
                        
        return new BaseCommandResponse<SmsTemplateDto> { Data = dto };
    }

    #endregion
}
