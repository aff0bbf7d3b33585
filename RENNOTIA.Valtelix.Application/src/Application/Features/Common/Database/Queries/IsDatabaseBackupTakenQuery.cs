/*
 * Tells whether a backup of the logged-in database has been taken. When the IsCloud or IsFinss
 * setting is true, it always answers true without touching the database. Otherwise it asks the
 * master repository, by the login database name.
 */
using Application.Contracts.IHelpers;
using Application.Contracts.IRepositories;
using Application.Responses;
using MediatR;
using Microsoft.Extensions.Configuration;
using Utils;

namespace Application.Features.Common.Database.Queries;

public class IsDatabaseBackupTakenQuery : IRequest<BaseCommandResponse<bool>>
{
}

internal sealed class IsDatabaseBackupTakenQueryHandler : IRequestHandler<IsDatabaseBackupTakenQuery, BaseCommandResponse<bool>>
{
    private readonly IConfiguration _configuration;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public IsDatabaseBackupTakenQueryHandler(IConfiguration configuration, IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _configuration = configuration;
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(IsDatabaseBackupTakenQuery request, CancellationToken cancellationToken)
    {
        var IsCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        var IsFinss = _configuration.GetSection("Configuration").GetSection("IsFinss").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);


        // Either flag on its own is enough to short-circuit. In those modes the answer is fixed at
        // true.
        if (IsCloud || IsFinss)
        {
            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }

        // The unit of work is fetched only after the short-circuit, so cloud and IsFinss modes
        // never use it.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.MasterRepository.IsBackupTakenAsync(_tokenHelper.LoginInfo.Database);

        return new BaseCommandResponse<bool>
        {
            Data = result
        };
    }
}
