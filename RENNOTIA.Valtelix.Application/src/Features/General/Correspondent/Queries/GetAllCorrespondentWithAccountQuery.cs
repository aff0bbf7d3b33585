/*
 * Returns a page of correspondents together with account data. The query adds nothing to
 * FilterModel, and the handler passes its Filter, Sort and PageNo unchanged to the repository's
 * GetAllWithAccountAsync, then wraps the ResultSet in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public sealed class GetAllCorrespondentWithAccountQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CorrespondentWithAccountDto>>>
    {

    }

    internal sealed class GetAllCorrespondentWithAccountQueryHandler : IRequestHandler<GetAllCorrespondentWithAccountQuery, BaseCommandResponse<ResultSet<CorrespondentWithAccountDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetAllCorrespondentWithAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<CorrespondentWithAccountDto>>> Handle(GetAllCorrespondentWithAccountQuery request, CancellationToken cancellationToken)
        {
            // Unlike the plain correspondent list, Filter and Sort are not rewritten here;
            // whatever text the caller sends reaches GetAllWithAccountAsync as is.
            var res = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAllWithAccountAsync(request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<CorrespondentWithAccountDto>>() { Data = res };
        }
    }
}
