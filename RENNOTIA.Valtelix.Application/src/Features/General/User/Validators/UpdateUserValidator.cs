/*
 * Checks an UpdateUserCommand against stored users. The code must be given and must name an
 * existing user, only an admin login may change the user name, and the name and any mobile number
 * must not belong to another user. The unit of work is taken once when the validator is built and
 * is shared by both async rules. UserValidator's field rules are then added with Include.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Validators;

public class  UpdateUserValidator: AbstractValidator<UpdateUserCommand>
{
    public  UpdateUserValidator(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration, ITokenHelper tokenHelper, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد کاربر وارد نشده است")).
            CustomAsync(async (code, context, token) =>
            {
                if((await unitOfWork.UserRepository.IsEntityExistsAsync(code)).Not())
                    context.AddFailure(translate.GetValue("کاربر معتبر نمی باشد"));
            });
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // Loads the stored user by code so its current name can be compared with the requested
            // one.
            var user = await unitOfWork.UserRepository.GetAsync(command.Code);
            if (user.Name != command.Name  && tokenHelper.LoginInfo.IsAdminUser.Not())
                context.AddFailure(translate.GetValue("امکان تغییر نام کاربری وجود ندارد"));
            // Passing the command's code to the duplicate checks lets a user keep their own name
            // and mobile number.
            if(await unitOfWork.UserRepository.IsNameExistsAsync(command.Name, command.Code))
                context.AddFailure(translate.GetValue("نام کاربر تکراریست"));
            if (command.MobileNo.IsNotEmpty())
                if(await unitOfWork.UserRepository.IsMobileNoExistsAsync(command.MobileNo, command.Code))
                    context.AddFailure(translate.GetValue("شماره همراه قبلا برای کاربر دیگری تعریف شده است"));
        });
        
        Include(new UserValidator(configuration, translate));
    }
}
