/*
 * Takes no parameters and returns the long from the repository's GetMaxCodeAsync as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetMaxCorrespondentCodeQuery : IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class GetMaxCorrespondentCodeQueryHandler : IRequestHandler<GetMaxCorrespondentCodeQuery, BaseCommandResponse<long>>
    {
        IUnitOfWorkContext _unitOfWorkContext;

        public GetMaxCorrespondentCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// The request carries no fields, so the result depends only on what the repository holds.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(GetMaxCorrespondentCodeQuery request, CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetMaxCodeAsync();

            return new BaseCommandResponse<long>()
            {
                Data = result
            };
        }
    }
}
