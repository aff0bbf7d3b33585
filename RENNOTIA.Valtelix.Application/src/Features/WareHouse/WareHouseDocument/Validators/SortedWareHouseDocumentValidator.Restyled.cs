/*
 * Validates a sorted-document request. FromDate, StartNumber and DocumentTypeCodes must each be
 * non-empty. An async rule then loads the headers of the given document types from FromDate, with
 * a null serial list and 0 as the last argument. It adds one failure for each blocking state
 * found: certained, a non-empty TaxPayersId, a non-empty TaxPayersReference, controlled, or a
 * certained accounting document. So a single request can collect up to five state messages.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.DB;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Basic.VoucherTreasury;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseHandling.Params;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Entities.Basic;
using RENNOTIA.Valtelix.Domain.Entities.StoreWarehouse;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using Utils;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Validators
{
	public class SortedWareHouseDocumentValidator : AbstractValidator<SortedWareHouseDocumentParamDto>
	{
		public SortedWareHouseDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
		{
			// The unit of work is taken once, when the validator is built, and the async rule
			// captures it, so every run of this instance uses the same one.
			var unitOfWork = unitOfWorkContext.GetUnitOfWork();

			RuleFor(c => c.FromDate).NotEmpty().WithMessage(translate.GetValue("تاریخ شروع اسناد وارد نشده است"));
			RuleFor(c => c.StartNumber).NotEmpty().WithMessage(translate.GetValue("شماره شروع روش شماره گذاری وارد نشده است"));
			RuleFor(c => c.DocumentTypeCodes).NotEmpty().WithMessage(translate.GetValue("لیست نوع اسناد وارد نشده است"));

			// FluentValidation runs this object-level rule by default even when the required-field
			// rules above have already failed.
			RuleFor(c => c).CustomAsync(async (command, context, token) =>
			{
				var loadedDocuments = await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(null, command.DocumentTypeCodes, command.FromDate, 0);

				// Each state builds one message that lists every matching serial. For example,
				// certained headers 12 and 15 give one failure listing "12,15", and a header that
				// is both certained and controlled appears in two messages.
				if (loadedDocuments.Any(x => x.IsCertained))
					context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} قطعی شده اند. امکان تغییر شماره وجود ندارد"), loadedDocuments.Where(x => x.IsCertained).Select(x => x.Serial).Join(",")));

				if (loadedDocuments.Any(x => x.TaxPayersId.IsNotEmpty()))
					context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} دارای شناسه مالیاتی سامانه مودیان هستند. امکان تغییر شماره وجود ندارد"), loadedDocuments.Where(x => x.TaxPayersId.IsNotEmpty()).Select(x => x.Serial).Join(",")));

				if (loadedDocuments.Any(x => x.TaxPayersReference.IsNotEmpty()))
					context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} به سامانه مودیان ارسال شده اند. امکان تغییر شماره وجود ندارد"), loadedDocuments.Where(x => x.TaxPayersReference.IsNotEmpty()).Select(x => x.Serial).Join(",")));

				if (loadedDocuments.Any(x => x.IsControled))
					context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} کنترل تعدادی شده اند. امکان تغییر شماره وجود ندارد"), loadedDocuments.Where(x => x.IsControled).Select(x => x.Serial).Join(",")));

				// This flag is passed through ToBool before it is tested, and only headers for
				// which ToBool gives true are listed.
				if (loadedDocuments.Any(x => x.IsCertainedAccDocument.ToBool()))
					context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} دارای سند حسابداری قطعی هستند. امکان تغییر شماره وجود ندارد"), loadedDocuments.Where(x => x.IsCertainedAccDocument.ToBool()).Select(x => x.Serial).Join(",")));
			});
		}
	}
}
