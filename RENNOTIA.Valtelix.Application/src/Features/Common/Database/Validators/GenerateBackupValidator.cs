/*
 * Rejects a backup request whose Path the master repository reports as missing. The check is
 * skipped in cloud mode, when Configuration:IsCloud equals "true", because the backup handler
 * replaces the path with a configured one there. The unit of work is obtained once, when the
 * validator is built, and reused on every run of the async rule.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Common.Database.Queries;
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Database.Validators;

public class GenerateBackupValidator : AbstractValidator<GenerateDatabaseBackupQuery>
{
    public GenerateBackupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IConfiguration configuration)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // The configuration is read on every validation, so a change to IsCloud affects later
            // runs of the same instance.
            if (configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase).Not())
            {
                if ((await unitOfWork.MasterRepository.IsPathExistsAsync(command.Path)).Not())
                {
                    context.AddFailure(translate.InvalidBackupPath);
                }
            }
        });

    }
}
