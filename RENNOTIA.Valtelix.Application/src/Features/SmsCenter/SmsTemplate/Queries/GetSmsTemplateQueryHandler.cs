/*
 * Fetches one SMS template for GetSmsTemplateQuery from the repository and returns it unchanged as
 * the response data.
 */
namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;

using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

/// <summary>
/// Reads one SMS template by code from the current unit of work, passing Database through to the
/// repository.
/// </summary>
internal sealed class GetSmsTemplateQueryHandler : IRequestHandler<GetSmsTemplateQuery, BaseCommandResponse<SmsTemplateDto>>
{
    #region Fields...

    /// <summary>
    /// Set once in the constructor, though not readonly.
    /// </summary>
    private IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructor...

    public GetSmsTemplateQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<SmsTemplateDto>> Handle(GetSmsTemplateQuery request, CancellationToken cancellationToken)
    {
        // Code selects the template and Database is forwarded with it. Whatever the repository
        // returns, null included, becomes Data.
        var dto = await _unitOfWorkContext.GetUnitOfWork().SmsTemplateRepository.GetAsync(request.Code, request.Database);
                        
        return new BaseCommandResponse<SmsTemplateDto> { Data = dto };
    }

    #endregion
}
