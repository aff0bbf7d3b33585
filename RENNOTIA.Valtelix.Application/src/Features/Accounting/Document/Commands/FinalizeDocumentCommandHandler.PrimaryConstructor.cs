/*
 * Finalizes the non-note documents dated up to the requested date. It first sends one
 * ChangeDocumentStateCommand that moves the not-yet-certain ones from Temp to Certain. It then
 * writes the final state for the whole fetched list in batches.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

internal sealed class FinalizeDocumentCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    IMediator mediator) : IRequestHandler<FinalizeDocumentCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(FinalizeDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The null-forgiving Value relies on FinalizeDocumentCommandValidator having already
        // rejected dates that GetSystemDate cannot convert.
        var toDate = request.ToDateLocal.GetSystemDate()!.Value;
        var documentList = await unitOfWork.DocumentRepository.GetLiteListAsync(fiscalYear: null, isNote: false, toDate: toDate);
        var filtered  = documentList.Where(x => !x.IsCertained);
        if (filtered.Any())
        {

            var numbers = filtered.Select(x => x.Number);
            await mediator.Send(new ChangeDocumentStateCommand
            {
                FromState = DocumentState.Temp,
                ToState = DocumentState.Certain,
                Numbers = numbers,
            });
        }

            
        var finalState = documentList.Select(x => x.Number).ToList();
        List<long> batch = new List<long>();
        for (int i = 0; i < finalState.Count; i++)
        {
            batch.Add(finalState[i]);
            // A batch is flushed at index 0, at each multiple of 5000 and at the last index; with
            // 12000 numbers the calls carry 1, 5000, 5000 and 1999 numbers.
            if (i % 5000 == 0 || i == finalState.Count - 1)
            {
                await unitOfWork.DocumentRepository.UpdateFinalStateAsync(batch);
                batch.Clear();
            }
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.FinalizeDocumentWasSuccessful
        };
    }
}
