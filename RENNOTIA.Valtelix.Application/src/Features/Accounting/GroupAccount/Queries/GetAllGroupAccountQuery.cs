/*
 * Returns one page of group accounts. The query inherits Filter, Sort and PageNo from FilterModel,
 * and the handler passes them to GetAllAsync, wrapping the ResultSet of GroupAccountDto in a
 * response that has no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries
{
    public class GetAllGroupAccountQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<GroupAccountDto>>>
    {
    }


    internal sealed class GetAllGroupAccountQueryHandler : IRequestHandler<GetAllGroupAccountQuery, BaseCommandResponse<ResultSet<GroupAccountDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllGroupAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<ResultSet<GroupAccountDto>>> Handle(GetAllGroupAccountQuery request, CancellationToken cancellationToken)
        {
            // No paging, sorting or filtering logic lives here; how the three values are applied
            // is up to GetAllAsync.
            var result = await _unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<GroupAccountDto>>()
            {
                Data = result
            };
        }
    }
}
