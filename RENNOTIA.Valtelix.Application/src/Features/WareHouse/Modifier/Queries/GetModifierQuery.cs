/*
 * Fetches a single modifier by its short code. The handler reads it from the modifier repository
 * of the current unit of work and returns it as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries
{
    public class GetModifierQuery : IRequest<BaseCommandResponse<ModifierDto>>
    {
        public short Code { get; set; }
    }

    internal sealed class GetModifierQueryHandler : IRequestHandler<GetModifierQuery, BaseCommandResponse<ModifierDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetModifierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ModifierDto>> Handle(GetModifierQuery request, CancellationToken cancellationToken)
        {
            var Modifier = await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetAsync(request.Code);
            var response = new BaseCommandResponse<ModifierDto>();
            // The result is not checked, so a missing modifier shows up only through whatever
            // GetAsync returns; the handler raises no error of its own.
            response.Data = Modifier;
            return response;
        }
    }
}
