/*
 * Returns the value of the repository's GetMaxCodeAsync as a long in a response. The query itself
 * carries no inputs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetMaxCorrespondentCodeQuery : IRequest<BaseCommandResponse<long>>
    {
        /// <summary>
        /// The empty constructor adds nothing beyond the default one.
        /// </summary>
        public GetMaxCorrespondentCodeQuery()
        {

        }
    }

    internal sealed class GetMaxCorrespondentCodeQueryHandler : IRequestHandler<GetMaxCorrespondentCodeQuery,
        BaseCommandResponse<long>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetMaxCorrespondentCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this._unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<long>> Handle(GetMaxCorrespondentCodeQuery request,
            CancellationToken cancellationToken)
        {
            // The repository's value is returned unchanged, with no offset added.
            var data = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetMaxCodeAsync();

            return new BaseCommandResponse<long>()
            {
                Data = data
            };
        }
    }
}
