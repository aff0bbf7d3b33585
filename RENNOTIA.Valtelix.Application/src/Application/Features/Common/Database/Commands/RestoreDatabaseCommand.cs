/*
 * Restores the logged-in user's database from a backup path. The handler refuses when the
 * Configuration:IsCloud setting is true. Otherwise it trims a trailing backslash from the path,
 * writes a log entry and asks the master repository to restore the login database from that path.
 * It then returns true with a translated success message.
 */
using Application.Contracts.IHelpers;
using Application.Contracts.IRepositories;
using Application.Responses;
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Configuration;
using Utils;

namespace Application.Features.Common.Database.Commands;

public class RestoreDatabaseCommand : IRequest<BaseCommandResponse<bool>>
{
    public string Path { get; set; }
}

internal sealed class RestoreDatabaseCommandHandler : IRequestHandler<RestoreDatabaseCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IConfiguration _configuration;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public RestoreDatabaseCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        IConfiguration configuration,
        ITranslate translate,
        ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _configuration = configuration;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(RestoreDatabaseCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The comparison ignores case, so "True" or "TRUE" also counts as cloud mode.
        var IsCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);

        if (IsCloud)
        {
            // In cloud mode the handler throws before it writes the log or touches the database.
            throw new ApplicationException(_translate.GetValue("بازیابی پایگاه داده امکان پذیر نیست"));
        }

        var databaseName = _tokenHelper.LoginInfo.Database;

        // Only one trailing backslash is removed. For example, "D:\Backup\" becomes "D:\Backup",
        // and "D:\Backup" stays the same.
        request.Path = request.Path.Right(1) == "\\" ?
            request.Path.RemoveRight(1) : request.Path;

        // The log call is made before the restore call, so it has already run when the restore
        // throws.
        await unitOfWork.MasterRepository.InsertLogAsync("بازیابی پایگاه داده", "Edit", databaseName);
        await unitOfWork.MasterRepository.RestoreBackupAsync(request.Path, databaseName);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("اطلاعات پشتیبان با موفقیت بازیابی شد")
        };
    }
}
