using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Queries
{
    /// <summary>
    /// Lookup fields for a single user; LoadPicThumb asks for the picture thumbnail too, and Data
    /// may be null.
    /// </summary>
    public class GetUserQuery: IRequest<BaseCommandResponse<UserDto?>>
    {
        public int? Code { get; set; }
        public string? Name { get; set; }
        public string? MobileNo { get; set; }
        public bool LoadPicThumb { get; set; }
        public string? DatabaseName { get; set; }
    }

    /// <summary>
    /// Looks the user up by whichever of code, name and mobile number are given; an unknown user
    /// gives null Data rather than a failure, so callers can test whether the user exists.
    /// </summary>
    internal sealed class GetUserQueryHandler : IRequestHandler<GetUserQuery, BaseCommandResponse<UserDto?>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;


        public GetUserQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<UserDto?>>
            Handle(GetUserQuery request, CancellationToken cancellationToken)
        {
            // No database name means the login's own database.
            var result = await _unitOfWorkContext.GetUnitOfWork().UserRepository.GetAsync(request.Code, request.Name,
                request.MobileNo, request.LoadPicThumb, request.DatabaseName ?? "");
            return new BaseCommandResponse<UserDto?> { Data = result };
        }
    }
}
