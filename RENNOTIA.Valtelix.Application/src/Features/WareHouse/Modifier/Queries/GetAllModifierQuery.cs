/*
 * Returns one filtered, sorted page of modifier headers. The query takes its filter, sort and page
 * number from FilterModel. The handler passes them unchanged to the modifier repository of the
 * current unit of work and wraps the ResultSet it gets back in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries
{
    /// <summary>
    /// Has no members of its own; Filter, Sort and PageNo all come from FilterModel.
    /// </summary>
    public class GetAllModifierQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ModifierHeaderDto>>>
    {
    }

    internal sealed class GetAllModifierQueryHandler : IRequestHandler<GetAllModifierQuery, BaseCommandResponse<ResultSet<ModifierHeaderDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllModifierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ModifierHeaderDto>>> Handle(GetAllModifierQuery request, CancellationToken cancellationToken)
        {
            // Filtering, sorting and paging all happen in the repository; the handler adds no
            // checks of its own.
            var Modifiers = await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            BaseCommandResponse<ResultSet<ModifierHeaderDto>> response = new BaseCommandResponse<ResultSet<ModifierHeaderDto>>();
            response.Data = Modifiers;
            return response;
        }
    }
}
