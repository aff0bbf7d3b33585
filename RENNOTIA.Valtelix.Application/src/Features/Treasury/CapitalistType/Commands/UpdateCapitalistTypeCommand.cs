/*
 * Updates a capitalist type's name by code. The command combines the shared parameter DTO with a
 * code. The validator requires a non-empty code, then checks that the type exists, and also
 * applies the shared type rules. The handler builds a fresh entity from name and code and passes
 * it to the repository's UpdateAsync, returning true with a success message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalistType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

public class UpdateCapitalistTypeCommand : CapitalistTypeParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateCapitalistTypeCommandHandler : IRequestHandler<UpdateCapitalistTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateCapitalistTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCapitalistTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity is built from request values rather than loaded, so only what this
        // constructor takes, name and code, reaches UpdateAsync.
        var capitalistType = new RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistType(request.Name, request.Code);
        await unitOfWork.CapitalistTypeRepository.UpdateAsync(capitalistType);

        // Data is true whenever UpdateAsync returns without throwing, because nothing about the
        // outcome is inspected.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("نوع تنخواه دار با موفقیت ویرایش شد")
        };
    }
}

public sealed class UpdateCapitalistTypeCommandValidator:AbstractValidator<UpdateCapitalistTypeCommand>
{
    public UpdateCapitalistTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد نوع تنخواه دار وارد نشده است"))
            .DependentRules(() => RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                // A null from GetAsync is the only sign that no type has this code.
                if(await unitOfWork.CapitalistTypeRepository.GetAsync(code)==null)
                {
                    context.AddFailure(translate.GetValue("نوع تنخواه دار وجود ندارد"));
                }
            }));
        // The included CapitalistTypeCommandValidator rules run alongside these and do not wait on
        // the code check.
        Include(new CapitalistTypeCommandValidator(translate));
    }
}
