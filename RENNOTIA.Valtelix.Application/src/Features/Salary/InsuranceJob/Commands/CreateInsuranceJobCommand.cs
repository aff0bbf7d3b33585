/*
 * Creates an insurance job record from a name, an insurance code and an optional row code.
 * CreateInsuranceJobCommandValidator rejects a positive code that already exists, then adds the
 * shared name and insurance code rules from InsuranceJobCommandValidator. The handler builds the
 * domain entity and inserts it through the repository of the current unit of work. It returns the
 * entity's code with a translated success message.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;








public class CreateInsuranceJobCommand : InsuranceJobCommandDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// کد سطر، در صورت خالی بودن خودکار محاسبه می شود
    /// </summary>
    public int? Code { get; set; } = null;
}

internal sealed class CreateInsuranceJobCommandHandler : IRequestHandler<CreateInsuranceJobCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public CreateInsuranceJobCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateInsuranceJobCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Code may be null here, which the summary above says means it is computed automatically.
        var insuranceJob = new Domain.Entities.Salary.InsuranceJob(request.Name, request.InsuranceCode, request.Code);

        await unitOfWork.InsuranceJobRepository.InsertAsync(insuranceJob);

        return new BaseCommandResponse<long>()
        {
            Data = insuranceJob.Code,
            Message = _translate.GetValue("شغل بیمه با موفقیت ثبت شد")
        };
    }
}

public sealed class CreateInsuranceJobCommandValidator : AbstractValidator<CreateInsuranceJobCommand>
{
    public CreateInsuranceJobCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The duplicate lookup runs only when Code converts to a positive number, which is what
        // makes reading code.Value inside it reliant on that guard; for example Code 7 is looked
        // up, while a null code is not.
        When(c => c.Code.ToInt() > 0, () =>
        {
            RuleFor(c => c.Code)
             .CustomAsync(async (code, context, token) =>
             {
                 if (await unitOfWork.InsuranceJobRepository.IsEntityExistsAsync(code.Value))
                     context.AddFailure(translate.GetValue("کد شغل بیمه تکراری است"));
             });
        });

        // Include pulls in the name and insurance code rules shared with the update command.
        Include(new InsuranceJobCommandValidator(translate));
    }
}


internal sealed class InsuranceJobCommandValidator : AbstractValidator<InsuranceJobCommandDto>
{
    public InsuranceJobCommandValidator(ITranslate translate)
    {
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام شغل بیمه وارد نشده است"))
            .MaximumLength(500)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام شغل بیمه بیش از حد مجاز است"));

        RuleFor(c => c.InsuranceCode)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد بیمه درست وارد نشده است"));
    }
}
