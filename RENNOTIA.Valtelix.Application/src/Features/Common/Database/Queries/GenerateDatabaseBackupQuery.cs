/*
 * Creates a database backup and returns the backup's file name. In cloud mode, when
 * Configuration:IsCloud equals "true" ignoring case, the database name is "G" followed by the
 * login's LockSerial. In that mode the client's Path is replaced by the configured
 * CloudBackUpPath, or "F:\Temp\" when that is empty, and the file gets a random name with
 * compression on. Otherwise the login database and client Path are used and the repository builds
 * the name from the ext version's AppBuild, without compression. GenerateBackupValidator checks
 * the path only outside cloud mode, which matches the cloud branch overwriting it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Shared.Common;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Common.Database.Queries;

public class GenerateDatabaseBackupQuery : IRequest<BaseCommandResponse<string>>
{
    public string Path { get; set; }
}

internal sealed class GenerateDatabaseBackupQueryHandler : IRequestHandler<GenerateDatabaseBackupQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IConfiguration _configuration;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public GenerateDatabaseBackupQueryHandler(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _configuration = configuration;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<string>> Handle(GenerateDatabaseBackupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);

        bool isCompress = false;
        // Both names are assigned on each branch before the shared GenerateBackupAsync call.
        string databaseName;
        string backupName;
        if (isCloud)
        {
            var cloudPath = "";
            if (_configuration.GetSection("Configuration").GetSection("CloudBackUpPath") is not null)
            {
                cloudPath = _configuration.GetSection("Configuration").GetSection("CloudBackUpPath").Value;


            }

            databaseName = "G" + _tokenHelper.LoginInfo.LockSerial;
            // The request's own Path is discarded in cloud mode.
            request.Path = (cloudPath.IsNotEmpty()) ? cloudPath : "F:\\Temp\\";
            // The default Guid text has hyphens and no braces, so the result is 32 uppercase hex
            // characters plus ".bak", for example "3F2A…9C.bak".
            backupName = Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", "").ToUpper() + ".bak";
            isCompress = true;
        }
        else
        {
            databaseName = _tokenHelper.LoginInfo.Database;
            var extVersion = await unitOfWork.ExtendedRepository.GetExtVersionAsync();
            // The same AppBuild value is what GetExtDatabaseVersionQuery returns.
            backupName = await unitOfWork.MasterRepository.GenerateBackupNameAsync(databaseName, extVersion.AppBuild);
        }

        await unitOfWork.MasterRepository.GenerateBackupAsync(request.Path, databaseName, backupName, isCompress);

        // The name is returned rather than a full path, so the caller must combine it with the
        // path itself.
        return new() { Data = backupName, Message = _translate.BackupingOperationWasSuccessful };
    }
}
