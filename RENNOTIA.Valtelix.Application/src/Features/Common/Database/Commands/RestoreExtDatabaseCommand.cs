/*
 * Restores the ext target from a backup at a client-supplied path. No database name is taken from
 * the login token, so unlike RestoreDatabaseCommand this handler needs no token helper. Cloud
 * mode, where Configuration:IsCloud equals "true" ignoring case, is refused with an
 * ApplicationException. Otherwise the handler trims one trailing backslash from the path and logs
 * against the fixed name "ValtelixPlusExtDbApp". It calls RestoreExtAsync after the log call
 * completes and reports success with Data true.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Database.Commands
{
    public class RestoreExtDatabaseCommand : IRequest<BaseCommandResponse<bool>>
    {
        public string Path { get; set; }
    }

    internal sealed class RestoreExtDatabaseCommandHandler : IRequestHandler<RestoreExtDatabaseCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IConfiguration _config;
        private readonly ITranslate _translate;

        public RestoreExtDatabaseCommandHandler(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _config = configuration;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(RestoreExtDatabaseCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            if (_config.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ApplicationException(_translate.GetValue("بازیابی سیستم امکان پذیر نیست"));
            }

            // "C:\Ext\" becomes "C:\Ext"; a path without a trailing backslash passes unchanged.
            request.Path = request.Path.Right(1) == "\\" ? request.Path.RemoveRight(1) : request.Path;

            await unitOfWork.MasterRepository.InsertLogAsync("بازیابی سیستم", "Edit", "ValtelixPlusExtDbApp");
            await unitOfWork.MasterRepository.RestoreExtAsync(request.Path);

            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("بروز رسانی سیستم با موفقیت انجام شد") };
        }
    }
}
