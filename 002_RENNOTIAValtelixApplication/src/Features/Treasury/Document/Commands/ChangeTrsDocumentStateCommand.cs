using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;

public class ChangeTrsDocumentStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; }

    public bool IsConfirmed { get; set; }
}

/// <summary>
/// Confirms or unconfirms every listed voucher in one repository call; all serials get the same
/// state.
/// </summary>
internal sealed class ChangeTrsDocumentStateCommandHandler : IRequestHandler<ChangeTrsDocumentStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    private readonly ITranslate _translate;

    public ChangeTrsDocumentStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ChangeTrsDocumentStateCommand request, CancellationToken cancellationToken)
    {
        await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.UpdateStateAsync(request.Serials, request.IsConfirmed);
        // Success is reported whenever the update returns without throwing; the message lists
        // serials, not voucher numbers, comma-separated, e.g. "12,15".
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(request.IsConfirmed ? _translate.Format_DocumentsWithCodes_ConfirmSuccessfully : _translate.Format_DocumentsWithCodes_ReturnConfirmSuccessfully, request.Serials.Join(","))
        };
    }
}

public sealed class ChangeTrsDocumentStateCommandValidator : AbstractValidator<ChangeTrsDocumentStateCommand>
{
    public ChangeTrsDocumentStateCommandValidator(ITranslate translate)
    {
        // Rejects a null or empty Serials list before the handler runs.
        DefaultValidatorOptions.WithMessage(DefaultValidatorExtensions.NotEmpty(base.RuleFor((ChangeTrsDocumentStateCommand c) => c.Serials)), translate.NoDocumentSelectedToDelete);
    }
}
