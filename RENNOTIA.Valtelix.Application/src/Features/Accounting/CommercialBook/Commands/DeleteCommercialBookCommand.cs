/*
 * Deletes one commercial book by its code. The handler passes Code to the repository's DeleteAsync
 * and answers true with a translated success message once that call returns.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

/// <summary>
/// Identifies the book to delete by Code alone.
/// </summary>
public class DeleteCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Code is passed on unchecked, so 0 or an unknown code goes straight to the repository.
    /// </summary>
    public int Code { get; set; }
}

internal sealed class DeleteCommercialBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteCommercialBookCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCommercialBookCommand request, CancellationToken cancellationToken)
    {
        // The repository refuses a confirmed book.
        await unitOfWorkContext.GetUnitOfWork().CommercialBookRepository.DeleteAsync(request.Code);

        // Data is set to true unconditionally. The handler has no path that reports false, so a
        // failed delete reaches the caller only if DeleteAsync throws.
        return new BaseCommandResponse<bool> { Data = true, Message = translate.DeleteCommercialBookWasSuccessful };
    }
}
