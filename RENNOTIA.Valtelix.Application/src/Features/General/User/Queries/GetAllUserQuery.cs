/*
 * Lists users that match optional name, mobile number, active flag and database filters, plus the
 * filter, sort and page fields inherited from FilterModel. The handler passes all of these to the
 * user repository in one call. It then walks the returned page, filling each user's local
 * registration date and, when a login is present, rewriting each access key. The set is wrapped in
 * a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Queries
{
    public class GetAllUserQuery: FilterModel, IRequest<BaseCommandResponse<ResultSet<UserDto>>>
    {
        public string? DatabaseName { get; set; }
        public string? MobileNo { get; set; }
        public string? Name { get; set; }
        public bool? IsActive { get; set; }
    }

    internal sealed class GetAllUserQueryHandler : IRequestHandler<GetAllUserQuery, BaseCommandResponse<ResultSet<UserDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;


        public GetAllUserQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }
        
        public async Task<BaseCommandResponse<ResultSet<UserDto>>>
            Handle(GetAllUserQuery request, CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork().UserRepository.GetAllAsync(request.Name,
                request.MobileNo, request.IsActive, request.DatabaseName, request.Filter, 
                request.Sort, request.PageNo);
            var info = _tokenHelper.LoginInfo;
            foreach(var user in result.Result)
            {
                // RegDateLocal stays null when RegDate is null; otherwise it is derived from
                // RegDate through GetSystemDate.
                user.RegDateLocal = user.RegDate?.GetSystemDate();
                // The key is rewritten only when login info is present and the key is non-empty,
                // so other keys go back as stored. For key abc and login database Db1, the text
                // abc|Db1 is what CodeStringDotNet receives.
                if (info != null)
                    if (user.AccessKey.IsNotEmpty())
                        user.AccessKey = (user.AccessKey + "|" + info.Database).CodeStringDotNet();
            }
            return new BaseCommandResponse<ResultSet<UserDto>> { Data = result };
        }
    }
}
