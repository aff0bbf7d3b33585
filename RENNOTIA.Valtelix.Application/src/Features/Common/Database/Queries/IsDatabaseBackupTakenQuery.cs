/*
 * Reports whether a backup of the logged-in database has been taken. When Configuration:IsCloud or
 * Configuration:IsFinss equals "true", ignoring case, the handler answers true at once and never
 * touches the repository. Otherwise it asks the master repository about the database named in the
 * login token and returns that answer.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Database.Queries
{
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
            var isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
            // Both flags are read before the check, so the IsFinss setting is read even when
            // IsCloud is already true.
            var isFinss = _configuration.GetSection("Configuration").GetSection("IsFinss").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);

            // In either mode the result is always true, whether or not any backup exists.
            if (isCloud || isFinss)
            {
                return new BaseCommandResponse<bool> { Data = true };
            }

            // Obtained only after the short-circuit, so cloud and IsFinss calls never create a
            // unit of work.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var data = await unitOfWork.MasterRepository.IsBackupTakenAsync(_tokenHelper.LoginInfo.Database);

            return new BaseCommandResponse<bool> { Data = data };
        }
    }
}
