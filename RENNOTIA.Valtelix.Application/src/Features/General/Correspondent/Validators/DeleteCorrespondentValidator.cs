/*
 * Decides whether a correspondent may be deleted. Code must be present first; only then does one
 * custom rule query several repositories for records that still refer to the correspondent. It
 * also checks the default customer setting and confirms the correspondent exists, adding one
 * failure per reason so the caller sees every blocker at once.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
using System;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Validators
{
	public class DeleteCorrespondentValidator : AbstractValidator<DeleteCorrespondentCommand>
	{
		public DeleteCorrespondentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
		{
			var unitOfWork = unitOfWorkContext.GetUnitOfWork();

			// Cascade Stop combined with DependentRules means the repository checks never run when
			// Code is empty, so no lookups are made for it.
			RuleFor(p => p.Code).Cascade(CascadeMode.Stop).NotEmpty().WithMessage(translate.CustomerCodeNotEnteredCorrectly).DependentRules(() =>
			{
				RuleFor(p => p).CustomAsync(async (command, context, token) =>
				{
					if(await unitOfWork.CapitalistRepository.HasLinkCorrespondentAsync(command.Code))
						context.AddFailure(translate.CustomerUsedInFunderSystem_DeleteImpossible);

					if (await unitOfWork.WareHouseDocumentRepository.HasLinkCorrespondentAsync(command.Code))
						context.AddFailure(translate.CustomerCodeUsedInInvoices_DeleteImpossible);

					if (await unitOfWork.TreasuryDocumentRepository.HasLinkCorrespondentAsync(command.Code))
						context.AddFailure(translate.CustomerItCirculatesInReceivePaymentSystem_DeleteImpossible);

					if (await unitOfWork.TreasuryDocumentRepository.HasLinkCorrespondentWithChequeAsync(command.Code))
						context.AddFailure(translate.CustomerCodeUsedInIssuedChecks_DeleteImpossible);

					if (await unitOfWork.UserRepository.HasLinkCorrespondentAsync(command.Code))
						context.AddFailure(translate.CustomerUsedInUserDefinition_DeleteImpossible);

					if (await unitOfWork.PersonnelRepository.HasLinkCorrespondentAsync(command.Code))
						context.AddFailure(translate.GetValue("برای طرف حساب پرسنل تعریف شده امکان حذف وجود ندارد"));

					// The default customer code is read from key DefaultCustomer in section Public
					// and converted with ToLong(-1); deleting the correspondent it names is
					// refused.
					var DefaultCustomerCode = (await unitOfWork.KeyValueRepository.GetValueAsync("DefaultCustomer", "Public")).ToLong(-1);
					if (DefaultCustomerCode == command.Code)
						context.AddFailure(translate.CustomerSetAsDefaultClient_DeleteImpossible);
					
					// Existence is checked after the link checks, so a missing code can still be
					// reported together with other failures.
					if(!await unitOfWork.CorrespondentRepository.IsEntityExistsAsync(command.Code))
						context.AddFailure(translate.GetValue("طرف حساب وجود ندارد"));

					if (await unitOfWork.CorrespondentRepository.IsEntityUseInCourierAsync(command.Code))
						context.AddFailure(translate.GetValue("مخاطب در تعریف پیک بکار رفته است و امکان حذف وجود ندارد"));
				});
			});
		}
	}
}
