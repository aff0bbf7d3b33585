/*
 * Deletes accounting documents of one fiscal year in a fixed order. When Recycle is set, each
 * document is first saved to the recycle store as a JSON snapshot. Then, for each number, its
 * attachments are deleted if requested, followed by the document itself. Finally SetAutoCodeAsync
 * runs once for that fiscal year. Recycling has to finish before any delete, because RecycleAsync
 * reads the document that DeleteAsync removes.
 */
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums;
using System.Text;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{
	internal sealed class DeleteDocumentCommandHandler : IRequestHandler<DeleteDocumentCommand, BaseCommandResponse<bool>>
	{
		#region Variables
		private readonly IUnitOfWorkContext _unitOfWorkContext;
		private readonly ITranslate _translate;
		private readonly ITokenHelper _tokenHelper;
		#endregion
		public DeleteDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
		{
			_unitOfWorkContext = unitOfWorkContext;
			_translate = translate;
			_tokenHelper = tokenHelper;
		}

		public async Task<BaseCommandResponse<bool>> Handle(DeleteDocumentCommand request, CancellationToken cancellationToken)
		{
			var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

			// This copy only feeds the result message; both loops below enumerate request.Numbers
			// directly.
			var numbers = request.Numbers.ToList();
			// Snapshots are taken for every number before the first delete, so each GetAsync still
			// finds its document.
			if (request.Recycle)
			{
				foreach (var number in request.Numbers)
					await RecycleAsync(number, false, request.RequesterSystem, request.FiscalYear);
			}

			foreach (var item in request.Numbers)
			{
				if (request.DeleteAttachment)
					await unitOfWork.AttachmentRepository.DeleteByKeyAsync(SystemModule.Acc, [item + ";" + request.FiscalYear], false);
				await unitOfWork.DocumentRepository.DeleteAsync(item, request.FiscalYear);
			}
			// Runs once after all deletions rather than once per document.
			await unitOfWork.DocumentRepository.SetAutoCodeAsync(request.FiscalYear);

			return new BaseCommandResponse<bool>
			{
				Message = string.Format(_translate.GetValue("اسناد حسابداری به شماره های {0} حذف شد"), numbers.Join(",")),
				Data = true
			};

		}
		/// <summary>
		/// ایجاد فایل بازیابی سند
		/// </summary>
		private async Task RecycleAsync(long documentNumber, bool isNote, SystemModule requesterSystem, short fiscalYear)
		{
			var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
			var documentBeforeDelete = await unitOfWork.DocumentRepository.GetAsync(fiscalYear, documentNumber, isNote);
			string documentId = documentNumber.ToString() + ";" + fiscalYear;
			// The recycle source is the enum name of the requester system, with "Note" appended
			// for note documents, so Acc gives "Acc" here because isNote is passed as false. The
			// payload is the document serialized to JSON and encoded as UTF-8 bytes, stamped with
			// the current user and branch.
			var recycle = new Recycle(System.Enum.GetName(typeof(SystemModule), requesterSystem) + (isNote ? "Note" : ""), documentId,
				documentBeforeDelete.Date, _tokenHelper.LoginInfo.UserName, Encoding.UTF8.GetBytes(JsonSerializer.Serialize(documentBeforeDelete)), _tokenHelper.LoginInfo.BranchCode);
			await unitOfWork.RecycleRepository.InsertAsync(recycle);
		}


	}
}
