/*
 * Fetches one user for the given database through the repository's GetCloudFirstUserAsync and
 * returns it in a BaseCommandResponse; DatabaseName is passed on as given, null included.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Queries
{
    public class GetCloudFirstUserQuery: IRequest<BaseCommandResponse<UserDto?>>
    {
        public string? DatabaseName { get; set; }
    }

    internal sealed class GetCloudFirstUserQueryHandler : IRequestHandler<GetCloudFirstUserQuery, BaseCommandResponse<UserDto?>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;


        public GetCloudFirstUserQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        
        public async Task<BaseCommandResponse<UserDto?>>
            Handle(GetCloudFirstUserQuery request, CancellationToken cancellationToken)
        {
            // Data is null when the repository returns no user, and the handler sets nothing else
            // on the response to signal that case.
            var result = await _unitOfWorkContext.GetUnitOfWork().UserRepository.GetCloudFirstUserAsync(request.DatabaseName);
            return new BaseCommandResponse<UserDto?> { Data = result };
        }
    }
}
