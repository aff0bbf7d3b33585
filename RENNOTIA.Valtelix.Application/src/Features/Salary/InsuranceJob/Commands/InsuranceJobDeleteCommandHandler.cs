/*
 * Deletes an insurance job by its code. The validator first requires a non-zero code, and only if
 * that passes does it ask the wage ruling repository whether any salary ruling links to this job.
 * It adds a failure when such a link exists. The handler then calls DeleteAsync on the current
 * unit of work's repository and returns true with a translated message.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;




public class DeleteInsuranceJobCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// کد شغل بیمه
    /// </summary>
    public int Code { get; set; } = 0;
}

internal sealed class DeleteInsuranceJobCommandHandler : IRequestHandler<DeleteInsuranceJobCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteInsuranceJobCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteInsuranceJobCommand request, CancellationToken cancellationToken)
    {
        // The result of DeleteAsync is not inspected, so Data is true whenever the call completes
        // without throwing.
        await _unitOfWorkContext.GetUnitOfWork().InsuranceJobRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("شغل بیمه با موفقیت حذف شد"),
        };
    }
}


public sealed class DeleteInsuranceJobCommandValidator : AbstractValidator<DeleteInsuranceJobCommand>
{
    public DeleteInsuranceJobCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code)
            .Cascade(CascadeMode.Stop)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد شغل بیمه وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code)
                    .CustomAsync(async (code, context, token) =>
                    {
                        // A job still referenced by a wage ruling is reported as not deletable
                        // rather than being removed.
                        if (await unitOfWork.WageRulingRepository.HasLinkInsuranceJobAsync(code))
                            context.AddFailure(translate.GetValue("برای شغل بیمه حکم حقوقی ثبت شده امکان حذف وجود ندارد"));
                    });
            });

    }
}
