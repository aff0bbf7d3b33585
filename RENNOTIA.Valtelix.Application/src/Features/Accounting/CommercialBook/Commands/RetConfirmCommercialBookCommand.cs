/*
 * Hands one commercial book's Code to the repository's RetConfirmAsync and answers true with a
 * translated message after that call completes.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

/// <summary>
/// Identifies the book by Code alone.
/// </summary>
public class RetConfirmCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

internal sealed class RetConfirmCommercialBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<RetConfirmCommercialBookCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(RetConfirmCommercialBookCommand request, CancellationToken cancellationToken)
    {
        await unitOfWorkContext.GetUnitOfWork().CommercialBookRepository.RetConfirmAsync(request.Code);

        // True is returned whenever RetConfirmAsync completes. The handler does not check the
        // book's state itself.
        return new BaseCommandResponse<bool> { Data = true, Message = translate.RetConfirmCommercialBookWasSuccessful };
    }
}
