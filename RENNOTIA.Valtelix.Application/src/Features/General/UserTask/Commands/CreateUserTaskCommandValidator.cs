/*
 * FluentValidation rules for creating a user task. The create validator includes a shared DTO
 * validator, which gates creation on cloud installs and checks the task name.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;

public sealed class CreateUserTaskCommandValidator : AbstractValidator<CreateUserTaskCommand>
{
    public CreateUserTaskCommandValidator(IConfiguration configuration, IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        // Include applies every rule of the shared UserTaskCommandValidator to this command.
        Include(new UserTaskCommandValidator(configuration,unitOfWorkContext, translate, tokenHelper));
    }
}

internal sealed class UserTaskCommandValidator : AbstractValidator<UserTaskCommandDto>
{
    public UserTaskCommandValidator(IConfiguration configuration, IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // On cloud installs, creation needs the public robot-access key to be "1". Customer club
        // and Melroria modules are exempt.
        RuleFor(c => c).CustomAsync(async (command, context, token) => {
            // The key value is read on every validation run and compared with the string "1".
            var localAccess = await unitOfWorkContext.GetUnitOfWork().KeyValueRepository.GetValueAsync("CloudValtelixRobotAccess","Public","");
            // Value must be present, since Equals is called on it directly. "true" in any letter
            // case marks a cloud install.
            var isCloud = configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase); 
            var module = tokenHelper.LoginInfo.ActiveModule;

            if (isCloud && localAccess != "1" && module != Application.Enums.ValtelixModule.CustomerClub && module != Application.Enums.ValtelixModule.Melroria)
            {
                context.AddFailure(translate.GetValue("برای استفاده از این قابلیت لطفا با واحد فروش تماس بگیرید"));
            }
        });

        // A name is required and may be at most 500 characters, each check with its own translated
        // message.
        RuleFor(p => p.Name).NotEmpty().WithMessage(translate.GetValue("عنوان فعالیت وارد نشده است"))
            .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان فعالیت بیش از حد مجاز است"));
    }
}
