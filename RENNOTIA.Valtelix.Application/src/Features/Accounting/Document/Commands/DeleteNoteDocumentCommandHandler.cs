/*
 * Deletes note documents of one fiscal year, following the same sequence as the main document
 * delete. The validator only requires a fiscal year and at least one number; it runs none of the
 * main validator's link, state or settlement checks. When Recycle is set, the handler saves every
 * snapshot before any delete, then deletes attachments (if requested) and each note through
 * NoteDocumentRepository. Unlike the main handler, it never calls SetAutoCodeAsync, and its
 * recycle source is always "AccNote".
 */
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums;
using System.Text;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{
	public class DeleteNoteDocumentCommand : IRequest<BaseCommandResponse<bool>>
	{
		/// <summary>
		/// Document numbers to delete, all in the single FiscalYear below.
		/// </summary>
		public IEnumerable<long> Numbers { get; set; }
		/// <summary>
		/// When true, each document's attachments are removed under the key "number;fiscalYear".
		/// </summary>
		public bool DeleteAttachment { get; set; }
		/// <summary>
		/// When true, a JSON snapshot of each document goes to the recycle store before deletion.
		/// </summary>
		public bool Recycle { get; set; }
		public short FiscalYear { get; set; }
	}
	public sealed class DeleteNoteDocumentCommandValidator : AbstractValidator<DeleteNoteDocumentCommand>
	{
		public DeleteNoteDocumentCommandValidator(ITranslate translate)
		{
			// NotEmpty on a short rejects zero, so fiscal year 0 fails validation.
			RuleFor(c => c.FiscalYear).NotEmpty().WithMessage(translate.GetValue("سال مالی وارد نشده است"));
			// Rejects a null list as well as an empty one.
			RuleFor(c => c.Numbers).NotEmpty().WithMessage(translate.GetValue("سند برای حذف انتخاب نشده است"));
		}
	}
	internal sealed class DeleteNoteDocumentCommandHandler : IRequestHandler<DeleteNoteDocumentCommand, BaseCommandResponse<bool>>
	{
		#region Variables
		private readonly IUnitOfWorkContext _unitOfWorkContext;
		private readonly ITranslate _translate;
		private readonly ITokenHelper _tokenHelper;
		#endregion
		public DeleteNoteDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
		{
			_unitOfWorkContext = unitOfWorkContext;
			_translate = translate;
			_tokenHelper = tokenHelper;
		}

		public async Task<BaseCommandResponse<bool>> Handle(DeleteNoteDocumentCommand request, CancellationToken cancellationToken)
		{
			var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
			// Every snapshot is taken before the first delete, so the read in RecycleAsync still
			// finds each note.
			if (request.Recycle)
			{
				foreach (var number in request.Numbers)
					await RecycleAsync(number, request.FiscalYear);
			}

			foreach (var item in request.Numbers)
			{
				if (request.DeleteAttachment)
					await unitOfWork.AttachmentRepository.DeleteByKeyAsync(SystemModule.Acc, [item + ";" + request.FiscalYear], true);
				await unitOfWork.NoteDocumentRepository.DeleteAsync(item, request.FiscalYear);
			}
			return new BaseCommandResponse<bool>
			{
				Message = string.Format(_translate.GetValue("اسناد حسابداری یادداشت به شماره های {0} حذف شد"), request.Numbers.Join(",")),
				Data = true
			};

		}
		private async Task RecycleAsync(long documentNumber, short fiscalYear)
		{
			var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

			// The note is read through DocumentRepository with the note flag set, while it is
			// deleted through NoteDocumentRepository.
			var documentBeforeDelete = await unitOfWork.DocumentRepository.GetAsync(fiscalYear, documentNumber, true);

			var documentId = documentNumber + ";" + fiscalYear;
			// The source name is always the Acc enum name plus "Note", and the id is
			// "number;fiscalYear", for example "5;3".
			var recycle = new Recycle(System.Enum.GetName(typeof(SystemModule), SystemModule.Acc) + "Note", documentId,
				documentBeforeDelete.Date, _tokenHelper.LoginInfo.UserName,
			Encoding.UTF8.GetBytes(JsonSerializer.Serialize(documentBeforeDelete)), _tokenHelper.LoginInfo.BranchCode);
			await unitOfWork.RecycleRepository.InsertAsync(recycle);
		}
	}
}
