/*
 * Looks up correspondents by birth date through the correspondent repository and hands the
 * repository's result set to the caller unchanged in BaseCommandResponse.Data.
 */
using System.Text.Json.Serialization;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{

    internal sealed class GetCorrespondentByBirthDateQueryHandler : IRequestHandler<GetCorrespondentByBirthDateQuery, BaseCommandResponse<ResultSet<DTOs.General.Correspondent.CorrespondentItemDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;


        public GetCorrespondentByBirthDateQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;

        }

        public async Task<BaseCommandResponse<ResultSet<DTOs.General.Correspondent.CorrespondentItemDto>>> Handle(GetCorrespondentByBirthDateQuery request,
            CancellationToken cancellationToken)
        {
            // BirthDateLocal is passed to the repository as raw text, with no parsing here.
            // FinancialType is not passed on by this handler.
            var items = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAllByBirthDate(request.BirthDateLocal);

            // There is no try/catch here, unlike the web-session count handlers, so a repository
            // exception propagates to the MediatR caller instead of becoming an error response.
            // Error is never set, and a null or empty result set is passed on as it is.
            return new BaseCommandResponse<ResultSet<DTOs.General.Correspondent.CorrespondentItemDto>>
            {
                Data = items
            };
        }
    }
}
