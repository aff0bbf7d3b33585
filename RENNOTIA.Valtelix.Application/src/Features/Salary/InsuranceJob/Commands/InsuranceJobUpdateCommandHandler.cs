/*
 * Updates an existing insurance job with a new name and insurance code. The validator checks that
 * a positive code exists in the repository and includes the shared name and insurance code rules.
 * A code of 0 or less skips the existence check. The handler builds a new domain entity from the
 * request and passes it to UpdateAsync on the current unit of work, returning true with a
 * translated message.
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







public class UpdateInsuranceJobCommand : InsuranceJobCommandDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// کد سطر
    /// </summary>
    public int Code { get; set; } = 0;
}

internal sealed class UpdateInsuranceJobCommandHandler : IRequestHandler<UpdateInsuranceJobCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateInsuranceJobCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateInsuranceJobCommand request, CancellationToken cancellationToken)
    {
        var _unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The entity is built from the request values rather than loaded from the repository
        // first.
        var insuranceJob = new Domain.Entities.Salary.InsuranceJob(request.Name, request.InsuranceCode, request.Code);

        await _unitOfWork.InsuranceJobRepository.UpdateAsync(insuranceJob);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("شغل بیمه با موفقیت ویرایش شد")
        };
    }
}

public sealed class UpdateInsuranceJobCommandValidator : AbstractValidator<UpdateInsuranceJobCommand>
{
    public UpdateInsuranceJobCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // A Code of 0, the default, passes without an existence check, so the handler then calls
        // UpdateAsync with code 0.
        When(c => c.Code > 0, () =>
        {
            RuleFor(c => c.Code)
              .CustomAsync(async (code, context, token) =>
              {
                  if (!await unitOfWork.InsuranceJobRepository.IsEntityExistsAsync(code))
                      context.AddFailure(translate.GetValue("کد شغل بیمه وجود ندارد"));
              });
        });

        Include(new InsuranceJobCommandValidator(translate));
    }
}
