/*
 * Defines two confirmation requests and their handlers. One confirms a single commercial book by
 * code, and the other confirms documents for a fiscal year and date range. Each handler gets the
 * unit of work from the context and passes the request fields straight to the commercial book
 * repository, with no checks of its own.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

public class ConfirmCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

public class ConfirmDocCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
    public int FiscalYear { get; set; }
    public string FromDate { get; set; }
    public string ToDate { get; set; }
}

internal sealed class ConfirmCommercialBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<ConfirmCommercialBookCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ConfirmCommercialBookCommand request, CancellationToken cancellationToken)
    {
        await unitOfWorkContext.GetUnitOfWork().CommercialBookRepository.ConfirmAsync(request.Code);

        // Success is returned once ConfirmAsync finishes without throwing, and the message comes
        // from the translation helper.
        return new BaseCommandResponse<bool> { Data = true, Message = translate.ConfirmCommercialBookWasSuccessful };
    }
}

internal sealed class ConfirmDocCommercialBookCommandHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<ConfirmDocCommercialBookCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ConfirmDocCommercialBookCommand request, CancellationToken cancellationToken)
    {
        // Every document of the fiscal year dated within the range becomes certain.
        var result = await unitOfWorkContext.GetUnitOfWork().CommercialBookRepository.ConfirmedDocsAsync(request.FiscalYear, request.FromDate, request.ToDate);

        // Data carries the repository's boolean result as is, and unlike the single-book handler
        // no message is set.
        return new BaseCommandResponse<bool> { Data = result };
    }
}
