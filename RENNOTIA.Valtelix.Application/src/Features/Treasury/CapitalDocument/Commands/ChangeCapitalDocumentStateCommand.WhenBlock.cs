/*
 * Confirms or un-confirms a batch of capital documents, chosen by serial, in one call. The handler
 * updates their state, writes one log entry and returns a message listing the serials. The
 * validator requires at least one serial. When the request un-confirms, it also rejects the batch
 * if any of those documents already have accounting document numbers. The validator reads the
 * repository inside an async rule, so its checks use live data rather than the command alone.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class ChangeCapitalDocumentStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; }
    public bool IsConfirmed { get; set; }
}
internal sealed class ChangeCapitalDocumentStateCommandHandler : IRequestHandler<ChangeCapitalDocumentStateCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;

    public ChangeCapitalDocumentStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ChangeCapitalDocumentStateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The state change is written before the log. The log key is the single serial when
        // exactly one is given and "-" otherwise. For example, [42] logs "42" and [42, 43] logs
        // "-".
        await unitOfWork.CapitalDocumentRepository.UpdateStateAsync(request.Serials, request.IsConfirmed);
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(request.IsConfirmed ? _translate.GetValue("تایید اسناد تنخواه") : _translate.GetValue("برگشت از تایید اسناد تنخواه"),
            "Edit", request.Serials.Count() > 1 ? "-" : request.Serials.First().ToString());

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = string.Format(request.IsConfirmed ? _translate.Format_DocumentsWithSerials_ConfirmSuccessfully : _translate.Format_DocumentsWithSerials_ReturnConfirmSuccessfully, request.Serials.Join(","))
        };
    }
}

public sealed class ChangeCapitalDocumentStateCommandValidator : AbstractValidator<ChangeCapitalDocumentStateCommand>
{
    public ChangeCapitalDocumentStateCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once, when the validator is built, and reused later by the
        // async rule.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Serials).NotEmpty().WithMessage(translate.NoDocumentSelectedForOperation);

        // Only un-confirming runs this check. Confirming a batch skips the repository lookup.
        When(c => c.IsConfirmed.Not(), () =>
        {
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // Any accounting number found among the serials blocks the batch. The failure
                // message carries how many were found, not which ones.
                var accountingNumbers = await unitOfWork.CapitalDocumentRepository.GetAccDocumentNumbersAsync(command.Serials);
                if (accountingNumbers.Any())
                    context.AddFailure(string.Format(translate.Format_NumberOf_FundDocumentsHaveAccountDocument_ReturnConfirmImpossible, accountingNumbers.Count()));
            });
        });
    }
}
