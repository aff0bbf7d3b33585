using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{
	public sealed class DeleteDocumentCommandValidator : AbstractValidator<DeleteDocumentCommand>
	{
		public DeleteDocumentCommandValidator(
			IUnitOfWorkContext unitOfWorkContext,
			ITranslate translate,
			ITokenHelper tokenHelper)
		{
			var unitOfWork = unitOfWorkContext.GetUnitOfWork();
			RuleFor(c => c.FiscalYear).NotEmpty().WithMessage(translate.GetValue("سال مالی وارد نشده است"));
			RuleFor(c => c.Numbers).NotEmpty().WithMessage(translate.DocumentNotSelectedForDelete);
			RuleFor(c => c.RequesterSystem).NotEmpty().WithMessage(translate.RequestingSystemInvalid).IsInEnum().WithMessage(translate.RequestingSystemInvalid);
			// Every number is checked and every failure is collected, so one response lists all
			// the blocking reasons for all selected documents.
			RuleFor(c => c).CustomAsync(async (command, context, token) =>
			{
				foreach (var item in command.Numbers)
				{
					// A document linked to a bank statement is reported, and the later checks on
					// it still run.
					if (await unitOfWork.BankStatementRepository.HasLinkDocumentAsync(item, command.FiscalYear))
					{
						context.AddFailure(string.Format(translate.CantDeleteLinkedDocument, item));
					}

					var header = await unitOfWork.DocumentRepository.GetHeaderAsync(command.FiscalYear, item, false);
					// A missing header or number zero means the document could not be read.
					// Outside the Meldevik module it is reported and the remaining checks for it are
					// skipped.
					if (header == null || header.Number == 0)
					{
						if (tokenHelper.LoginInfo.ActiveModule != ValtelixModule.Meldevik)
						{
							context.AddFailure(string.Format(translate.Format_ErrorInFetchingDocument_FromDatabase, item));
							continue;
						}
					}

					// Outside Meldevik, note documents are rejected here; they have their own delete
					// command.
					if (tokenHelper.LoginInfo.ActiveModule != ValtelixModule.Meldevik && (header.State == DocumentState.Note))
					{
						context.AddFailure(string.Format(translate.Format_ErrorInFetchingDocument_FromDatabase, item));
					}

					// Outside Meldevik, a document can only be deleted by the system that issued it.
					if (tokenHelper.LoginInfo.ActiveModule != ValtelixModule.Meldevik && (header.IssuerSystem != command.RequesterSystem))
					{
						context.AddFailure(string.Format(translate.Format_AccountingDocumentNumber_BelongsToAnotherSystem_DeleteOrEditImpossibleFromThisSection, item));
					}

					// Outside Meldevik, only note or temporary documents may be deleted; any later
					// state counts as definitive.
					if (tokenHelper.LoginInfo.ActiveModule != ValtelixModule.Meldevik && (header.State != DocumentState.Note && header.State != DocumentState.Temp))
					{
						context.AddFailure(string.Format(translate.Format_AccountingDocumentNumber_IsDefinitive_DeleteOrEditImpossible, item));
					}

					if (tokenHelper.LoginInfo.ActiveModule != ValtelixModule.Meldevik)
					{
						if (header.ReferenceDocumentCode.HasValue)
						{
							context.AddFailure(string.Format(translate.Format_DocumentNumber_UsedInReferenceDocuments_EditOrDeleteImpossible, item));
						}
					}

					// Outside Meldevik, a closing document is blocked once the fiscal year starting at
					// or after the current year's end already has an opening document.
					if (tokenHelper.LoginInfo.ActiveModule != ValtelixModule.Meldevik && header.Type is AccDocumentType.End)
					{
						var fiscalYears = (await unitOfWork.FiscalYearRepository.GetAllAsync()).Result;
						var curFiscalYear = fiscalYears.Where(x => x.FromDate >= tokenHelper.LoginInfo.EndSalMali).OrderBy(x => x.FromDate).FirstOrDefault();
						if (curFiscalYear?.Code > 0)
						{
							if (await unitOfWork.DocumentRepository.IsExistOpeningDocumentAsync(curFiscalYear.Code))
							{
								context.AddFailure(string.Format(translate.CantDeleteEndDocument, item));
							}
						}
					}

					// This check also applies in the Meldevik module: any article used in a settlement
					// blocks deletion, and all such article codes are listed.
					var settledArticleCodes = await unitOfWork.DocumentRepository.GetSettledArticleCodesAsync(item, command.FiscalYear);
					if (settledArticleCodes.Any())
					{
						context.AddFailure(string.Format(translate.GetValue("آرتیکل {0} در تسویه اسناد شرکت کرده. امکان حذف یا ویرایش سند وجود ندارد"), settledArticleCodes.Join(",")));
					}
				}
			});
		}
	}
}
