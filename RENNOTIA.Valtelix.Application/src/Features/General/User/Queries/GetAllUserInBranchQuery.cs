/*
 * Answers a request for the users of the caller's own branch as code-and-name pairs. The handler
 * takes the branch code from the login info held by ITokenHelper, asks the user repository of the
 * current unit of work for that branch, and wraps the result set in a BaseCommandResponse. The
 * request carries no fields, so the branch comes only from the login.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Queries
{
    public class GetAllUserInBranchQuery: IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }

    internal sealed class GetAllUserInBranchQueryHandler : IRequestHandler<GetAllUserInBranchQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;


        public GetAllUserInBranchQueryHandler(IUnitOfWorkContext unitOfWorkContext,
            ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }
        
        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>>
            Handle(GetAllUserInBranchQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The branch code is converted to long, with -1 passed to ToLong as the fallback
            // value.
            var branchCode = _tokenHelper.LoginInfo.BranchCode.ToLong(-1);
            var result = await unitOfWork.UserRepository.GetAllInBranchAsync(branchCode);
            return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = result };
        }
    }
}
