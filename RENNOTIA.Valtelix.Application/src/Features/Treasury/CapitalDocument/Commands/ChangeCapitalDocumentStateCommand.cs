/*
 * Confirms or un-confirms a batch of capital documents chosen by serial. The validator requires at
 * least one serial. Only when un-confirming, it also fails if any selected document already has an
 * accounting document. The handler then updates the state of every listed serial in one repository
 * call, writes a single log entry and returns a message naming all the serials.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using global::Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public sealed class ChangeCapitalDocumentStateCommandValidator : AbstractValidator<ChangeCapitalDocumentStateCommand>
{
    public ChangeCapitalDocumentStateCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once, when the validator is built, and the async rule below
        // captures it, so the check runs against that same unit of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Serials).NotEmpty().WithMessage(translate.NoDocumentSelectedForOperation);
        // The rule looks at the whole command, but the When clause limits it to un-confirm
        // requests, so a confirm request never runs the accounting-document lookup. If three
        // selected documents have accounting documents, the message is formatted with the count 3.
        RuleFor(c => c).CustomAsync(async (command, context, _) =>
        {
            var subjectsWithAccountDocument =
                                   await unitOfWork.CapitalDocumentRepository.GetAccDocumentNumbersAsync(command.Serials);
                            if (subjectsWithAccountDocument.Any())
                            {
                                context.AddFailure(string.Format(translate.Format_NumberOf_FundDocumentsHaveAccountDocument_ReturnConfirmImpossible,
                                    subjectsWithAccountDocument.Count()));
                            }

        }).When((c) => !c.IsConfirmed);
    }
}

public class ChangeCapitalDocumentStateCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Both the validator and the handler read this sequence. The handler calls Count, First and
    /// Join on it.
    /// </summary>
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
        await unitOfWork.CapitalDocumentRepository
               .UpdateStateAsync(request.Serials, request.IsConfirmed);

        // The record key column is the serial itself for a single document and "-" for several.
        // For example, [15] logs "15" and [15, 16] logs "-". First() needs at least one element,
        // which the NotEmpty rule demands.
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(
                   request.IsConfirmed ? _translate.GetValue("تایید اسناد تنخواه") : _translate.GetValue("برگشت از تایید اسناد تنخواه"), "Edit",
                   request.Serials.Count() > 1 ? "-" : request.Serials.First().ToString());


        // Data is always true here. The message joins the serials with commas, so [15, 16] gives
        // "15,16".
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(request.IsConfirmed ? _translate.Format_DocumentsWithSerials_ConfirmSuccessfully : _translate.Format_DocumentsWithSerials_ReturnConfirmSuccessfully, request.Serials.Join(","))
        };
    }
}
