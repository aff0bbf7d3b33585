/*
 * Lists SMS templates for GetAllSmsTemplateQuery. It hands the request's filter, sort and event
 * code to the template repository of the current unit of work and wraps the ResultSet it returns
 * as the response data.
 */
namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;

using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

internal sealed class GetAllSmsTemplateQueryHandler : IRequestHandler<GetAllSmsTemplateQuery, BaseCommandResponse<ResultSet<SmsTemplateDto>>>
{
    #region Fields...

    /// <summary>
    /// Not readonly; it is set only in the constructor.
    /// </summary>
    private IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructor...

    public GetAllSmsTemplateQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Actions...

    /// <summary>
    /// Filter and sort come from FilterModel; a null EventCode is passed on as is.
    /// </summary>
    public async Task<BaseCommandResponse<ResultSet<SmsTemplateDto>>> Handle(GetAllSmsTemplateQuery request, CancellationToken cancellationToken)
    {
        // Named arguments tie each value to its repository parameter regardless of parameter
        // order.
        ResultSet<SmsTemplateDto> list = await _unitOfWorkContext.GetUnitOfWork().SmsTemplateRepository.GetAllAsync(filter: request.Filter,
                                                                                                                    sort: request.Sort,
                                                                                                                    eventCode: request.EventCode
                                                                                                                    );
        
        // The ResultSet is returned as is; no message is set.
        return new BaseCommandResponse<ResultSet<SmsTemplateDto>> { Data = list };
    }

    #endregion
}
