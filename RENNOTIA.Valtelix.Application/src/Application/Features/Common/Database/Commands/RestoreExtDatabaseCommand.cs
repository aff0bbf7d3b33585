/*
 * Restores the extension system from a given path. It uses the same cloud guard and
 * trailing-backslash trim as the database restore, but the restore needs no login database. The
 * log entry names a fixed target, and the restore call receives only the path.
 */
using Application.Contracts.IRepositories;
using Application.Responses;
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Configuration;
using Utils;

namespace Application.Features.Common.Database.Commands;

public class RestoreExtDatabaseCommand : IRequest<BaseCommandResponse<bool>>
{
    public string Path { get; set; }
}

internal sealed class RestoreExtDatabaseCommandHandler : IRequestHandler<RestoreExtDatabaseCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IConfiguration _configuration;
    private readonly Contracts.IHelpers.ITranslate _translate;

    public RestoreExtDatabaseCommandHandler(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration, Contracts.IHelpers.ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _configuration = configuration;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(RestoreExtDatabaseCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // A case-insensitive "true" in Configuration:IsCloud blocks the restore with a translated
        // exception.
        var IsCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);

        if (IsCloud)
        {
            throw new ApplicationException(_translate.GetValue("بازیابی سیستم امکان پذیر نیست"));
        }


        // For example, "E:\Ext\" becomes "E:\Ext" before the path reaches RestoreExtAsync.
        request.Path = request.Path.Right(1) == "\\" ?
            request.Path.RemoveRight(1) : request.Path;

        // The log target is the fixed name "ValtelixPlusExtDbApp", not the login database, because
        // this restore is not tied to the user's database.
        await unitOfWork.MasterRepository.InsertLogAsync("بازیابی سیستم", "Edit", "ValtelixPlusExtDbApp");
        await unitOfWork.MasterRepository.RestoreExtAsync(request.Path);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("بروز رسانی سیستم با موفقیت انجام شد")
        };
    }
}
