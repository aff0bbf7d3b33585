/*
 * Returns the last backup path that the master repository records for the logged-in user's
 * database. The database name comes from the login token rather than the request, so the query
 * carries no parameters. The repository's string is returned as-is.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Common.Database.Queries;

public class GetLastDatabaseBackupPathQuery : IRequest<BaseCommandResponse<string>>
{

}
internal sealed class GetLastDatabaseBackupPathQueryHandler : IRequestHandler<GetLastDatabaseBackupPathQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetLastDatabaseBackupPathQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetLastDatabaseBackupPathQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var databaseName = _tokenHelper.LoginInfo.Database;

        // The result is passed through without checks, so whatever the repository gives for a
        // database with no backup reaches the caller unchanged.
        var dto = await unitOfWork.MasterRepository.GetLastBackupPathAsync(databaseName);

        return new BaseCommandResponse<string> { Data = dto };
    }
}
