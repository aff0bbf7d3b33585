/*
 * Returns one accounting document, found by fiscal year, number and the note flag, with its
 * attachments filled in from the attachment repository.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

internal sealed class GetDocumentQueryHandler : IRequestHandler<GetDocumentQuery, BaseCommandResponse<DocumentDto>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<DocumentDto>> Handle(GetDocumentQuery request, CancellationToken cancellationToken)
	{
		IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		DocumentDto result = await unitOfWork.DocumentRepository.GetAsync(request.FiscalYear, request.Number, request.IsNote);
		DocumentDto documentDto = result;
		// Attachments are looked up under the Accounting module with a key made of the number, a
		// semicolon and the fiscal year, so number 15 in fiscal year 3 gives "15;3". The note flag
		// here comes from the loaded document's state, not from request.IsNote.
		documentDto.Attachments = await unitOfWork.AttachmentRepository.GetByKeyAsync(SystemModule.Accounting, result.Number + ";" + result.FiscalYear, result.State == DocumentState.Note);
		return new BaseCommandResponse<DocumentDto>
		{
			Data = result
		};
	}
}
