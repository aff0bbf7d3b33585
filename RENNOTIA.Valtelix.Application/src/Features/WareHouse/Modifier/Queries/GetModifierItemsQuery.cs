/*
 * Returns a paged list of modifier codes and names. The query inherits its search text, selected
 * code and page number from PagingComboItemParamDto. The handler passes all three to GetItemsAsync
 * on the modifier repository of the current unit of work and wraps the ResultSet in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries
{
    public class GetModifierItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }

    internal sealed class GetModifierItemsQueryHandler : IRequestHandler<GetModifierItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetModifierItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetModifierItemsQuery request, CancellationToken cancellationToken)
        {
            // All three values go through unchanged; the handler does no filtering or validation
            // itself.
            var Modifiers = await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetItemsAsync(request.Search, request.SelectedCode, request.PageNo);
            BaseCommandResponse<ResultSet<CodeNameModel>> response = new BaseCommandResponse<ResultSet<CodeNameModel>>();
            response.Data = Modifiers;
            return response;
        }
    }
}
