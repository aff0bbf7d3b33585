/*
 * Defines a query for code-and-name pairs of SMS templates, optionally narrowed to one event code,
 * and the handler that answers it. The query inherits its search and selected-code inputs from
 * ComboItemParamDto. The handler passes those inputs, with EventCode, to the template repository
 * of the current unit of work and wraps the ResultSet it gets back in a BaseCommandResponse.
 */
namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;

using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

public class GetSmsTemplateItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    /// <summary>
    /// A null value leaves the event filter unset, and the value goes to the repository unchanged.
    /// </summary>
    public int? EventCode { get; set; }

}

internal sealed class GetSmsTemplateItemsQueryHandler : IRequestHandler<GetSmsTemplateItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    #region Fields...

    private IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructor...

    public GetSmsTemplateItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetSmsTemplateItemsQuery request, CancellationToken cancellationToken)
    {
        var items = await _unitOfWorkContext.GetUnitOfWork().SmsTemplateRepository.GetItemsAsync(eventCode: request.EventCode, search: request.Search, selectedCode: request.SelectedCode);
                        
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = items };
    }

    #endregion
}
