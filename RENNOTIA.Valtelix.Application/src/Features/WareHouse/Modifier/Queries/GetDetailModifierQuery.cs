/*
 * Loads the detail rows for a set of modifier codes. The handler hands the request's code list to
 * the repository of the current unit of work and returns whatever sequence it yields as the
 * response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries
{
    public class GetDetailModifierQuery : IRequest<BaseCommandResponse<IEnumerable<ModifierDetailDto>>>
    {
        /// <summary>
        /// Short codes of the modifiers whose details are wanted; the list goes to the repository
        /// as is, so null or empty input is left to GetDetailsByIdentityAsync.
        /// </summary>
        public List<short> Codes { get; set; }
    }

    internal sealed class GetDetailModifierQueryHandler : IRequestHandler<GetDetailModifierQuery, BaseCommandResponse<IEnumerable<ModifierDetailDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetDetailModifierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<ModifierDetailDto>>> Handle(GetDetailModifierQuery request, CancellationToken cancellationToken)
        {
            var Modifiers = await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetDetailsByIdentityAsync(request.Codes);
            BaseCommandResponse<IEnumerable<ModifierDetailDto>> response = new BaseCommandResponse<IEnumerable<ModifierDetailDto>>();
            // Only Data is set; the other response members keep their defaults.
            response.Data = Modifiers;
            return response;
        }
    }
}
