/*
 * Sets the confirmation state of several treasury documents at once through the treasury document
 * repository. It then answers with a translated success message that names the serials passed in.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;

public class ChangeTrsDocumentStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; } = default!;
    public bool IsConfirmed { get; set; }
}

internal sealed class ChangeTrsDocumentStateCommandHandler
    : IRequestHandler<ChangeTrsDocumentStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public ChangeTrsDocumentStateCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ChangeTrsDocumentStateCommand request,
        CancellationToken cancellationToken)
    {
        // One call covers all serials: true confirms them and false returns them from
        // confirmation. An empty Serials list still reaches the repository and still reports
        // success.
        await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.UpdateStateAsync(request.Serials, request.IsConfirmed);

        // IsConfirmed picks the message format, and the serials fill it comma-joined, e.g. 12, 15
        // and 20 become "12,15,20".
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(request.IsConfirmed ? _translate.Format_DocumentsWithCodes_ConfirmSuccessfully : _translate.Format_DocumentsWithCodes_ReturnConfirmSuccessfully,
                request.Serials.Join(",")),
        };
    }
}
