/*
 * Returns the modifiers attached to one product. The handler asks the modifier repository of the
 * current unit of work for the product code and wraps the resulting sequence in a response. It
 * runs the same repository call as the digital-menu query, but with no short-URL lookup.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries
{
    public class GetModifierByProductQuery : IRequest<BaseCommandResponse<IEnumerable<ModifierDto>>>
    {
        /// <summary>
        /// Passed straight to GetByProductAsync; the handler does not check that it is positive or
        /// that the product exists.
        /// </summary>
        public long ProductCode { get; set; }
    }

    internal sealed class GetModifierByProductQueryHandler : IRequestHandler<GetModifierByProductQuery, BaseCommandResponse<IEnumerable<ModifierDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetModifierByProductQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<ModifierDto>>> Handle(GetModifierByProductQuery request, CancellationToken cancellationToken)
        {
            IEnumerable<ModifierDto> Modifiers = await _unitOfWorkContext.GetUnitOfWork()
                                                                         .ModifierRepository.GetByProductAsync(request.ProductCode);

            BaseCommandResponse<IEnumerable<ModifierDto>> response = new BaseCommandResponse<IEnumerable<ModifierDto>>();
            response.Data = Modifiers;
            return response;
        }
    }
}
