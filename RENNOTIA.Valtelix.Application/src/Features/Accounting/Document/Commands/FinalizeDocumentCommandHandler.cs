/*
 * Finalizes every document dated up to a given local date. The handler converts the date and loads
 * a lite list of the documents. Any that are not yet certained are moved from Temp to Certain
 * through a ChangeDocumentStateCommand sent via the mediator. Then the final state is written for
 * all listed numbers in batches. The state change is sent before any final-state write.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{
	public class FinalizeDocumentCommand : IRequest<BaseCommandResponse<bool>>
	{
		public string ToDateLocal { get; set; }
		public bool AutoCertain { get; set; }
	}
	internal sealed class FinalizeDocumentCommandHandler : IRequestHandler<FinalizeDocumentCommand, BaseCommandResponse<bool>>
	{
		#region Variables
		private readonly IUnitOfWorkContext _unitOfWorkContext;
		private readonly ITranslate _translate;
		private readonly IMediator _mediator;
		#endregion

		public FinalizeDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
		{
			_unitOfWorkContext = unitOfWorkContext;
			_translate = translate;
			_mediator = mediator;
		}
		public async Task<BaseCommandResponse<bool>> Handle(FinalizeDocumentCommand request, CancellationToken cancellationToken)
		{
			var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
			var toDate = request.ToDateLocal.GetSystemDate().Value;

			var list = await unitOfWork.DocumentRepository.GetLiteListAsync(null, null, false, toDate);
			// This query is deferred, so it is evaluated against list both by Any and by the
			// Select below.
			var certainNeededDocuments = list.Where(x => !x.IsCertained);
			if (certainNeededDocuments.Any())
			{
				var certainNeedList = certainNeededDocuments.Select(x => x.Number);
				await _mediator.Send(new ChangeDocumentStateCommand
				{
					FromState = DocumentState.Temp,
					ToState = DocumentState.Certain,
					Numbers = certainNeedList
				});
			}

			// Includes documents that were just certained above, since list is not reloaded.
			var documentNumbers = list.Select(x => x.Number).ToList();
			List<long> temp = new();
			for (int i = 0; i < documentNumbers.Count; i++)
			{
				temp.Add(documentNumbers[i]);
				// A batch is flushed whenever the index is a multiple of 5000 or is the last
				// index. With 12,000 numbers this gives batches of indices [0], [1..5000],
				// [5001..10000] and [10001..11999], and with zero numbers no call is made.
				if (i % 5000 == 0 || i == documentNumbers.Count - 1)
				{
					await unitOfWork.DocumentRepository.UpdateFinalStateAsync(temp);
					// The list is cleared so that each number is sent in exactly one batch.
					temp.Clear();
				}
			}

			return new BaseCommandResponse<bool>() { Data = true, Message = _translate.FinalizeDocumentWasSuccessful };
		}

	}
}
