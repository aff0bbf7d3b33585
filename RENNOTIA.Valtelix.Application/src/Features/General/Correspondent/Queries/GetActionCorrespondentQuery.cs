/*
 * Answers a correspondent action query by handing the ActionFooter and Filter inherited from
 * ActionFooterModel to the correspondent repository's GetActionAsync, then wrapping the resulting
 * CorrespondentActionDto in a BaseCommandResponse. The query type adds no members of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public sealed class GetActionCorrespondentQuery : ActionFooterModel, IRequest<BaseCommandResponse<CorrespondentActionDto>>
    {
    }
    internal sealed class GetActionCorrespondentQueryHandler : IRequestHandler<GetActionCorrespondentQuery, BaseCommandResponse<CorrespondentActionDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetActionCorrespondentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<CorrespondentActionDto>> Handle(GetActionCorrespondentQuery request, CancellationToken cancellationToken)
        {
            // A unit of work is fetched from the context on every call, so the handler holds no
            // repository between requests.
            var res = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetActionAsync(request.ActionFooter, request.Filter);
            return new BaseCommandResponse<CorrespondentActionDto>() { Data = res };
        }
    }
}
