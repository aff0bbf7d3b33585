/*
 * Validates a create request with the shared PosValidator rules only, which require a non-empty
 * name and an existing bank account; no check is made on the optional Code.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Validators;

public class CreatePosValidator : AbstractValidator<CreatePosCommand>
{
    public CreatePosValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new PosValidator(translate, unitOfWorkContext));
    }
}
