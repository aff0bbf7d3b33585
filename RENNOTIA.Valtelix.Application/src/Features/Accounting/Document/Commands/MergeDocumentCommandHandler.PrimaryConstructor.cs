/*
 * Merges documents. The smallest selected number becomes the destination, and UpdateNumbersAsync
 * is called with it and the other numbers. Those other numbers are then deleted in the current
 * fiscal year, and SetAutoCodeAsync is run for that year.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

internal sealed class MergeDocumentCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    ITokenHelper tokenHelper) : IRequestHandler<MergeDocumentCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(MergeDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        // For numbers 7, 3 and 5 the destination is 3, and 5 and 7 are passed to
        // UpdateNumbersAsync and then deleted.
        request.Numbers = request.Numbers!.OrderBy(x => x).ToList();
        var destinationNumber = request.Numbers!.First();
        var numbers = request.Numbers!.Where(x => x != destinationNumber);
        await unitOfWork.DocumentRepository.UpdateNumbersAsync(destinationNumber, numbers);
        foreach (var number in numbers)
        {
            await unitOfWork.DocumentRepository.DeleteAsync(number, fiscalYear);
        }

        await unitOfWork.DocumentRepository.SetAutoCodeAsync(fiscalYear);
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.CombineDocumentOperationWasSuccessful
        };
    }
}
