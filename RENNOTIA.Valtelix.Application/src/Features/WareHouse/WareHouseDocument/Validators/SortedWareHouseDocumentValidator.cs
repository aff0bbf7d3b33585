/*
 * Validates the sort parameters in two ways. The start date, start number and type codes must be
 * present. In addition, none of the documents the repository returns for those types and that date
 * may be in a state that blocks changing its number. The state check loads lightweight headers and
 * adds one failure per blocking condition, each failure listing the offending serials joined by
 * commas.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;
using FluentValidation;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Validators;

public class SortedWareHouseDocumentValidator : AbstractValidator<SortedWareHouseDocumentParamDto>
{
    public SortedWareHouseDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once, when the validator is built, and is reused by the
        // asynchronous rule each time it runs.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();


        RuleFor(c => c.FromDate).NotEmpty().WithMessage(translate.GetValue("تاریخ شروع اسناد وارد نشده است"));
        RuleFor(c => c.StartNumber).NotEmpty().WithMessage(translate.GetValue("شماره شروع روش شماره گذاری وارد نشده است"));
        RuleFor(c => c.DocumentTypeCodes).NotEmpty().WithMessage(translate.GetValue("لیست نوع اسناد وارد نشده است"));

        // FluentValidation runs rules independently by default, so this lookup still happens when
        // the required-field rules above have failed.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) => {
                // No serials are passed, unlike in the cancel handler, so only the type codes and
                // start date are given to the repository.
                var items = await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(null, command.DocumentTypeCodes, command.FromDate);
                // The checks are independent: a document that is certained and also has
                // IsControled set appears in two separate failure messages.
                if (items.Any(x => x.IsCertained))
                {
                    context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} قطعی شده اند. امکان تغییر شماره وجود ندارد"), items.Where(x => x.IsCertained).Select(x => x.Serial).Join(",")));
                }
                if (items.Any(x => x.TaxPayersId.IsNotEmpty()))
                {
                    context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} دارای شناسه مالیاتی سامانه مودیان هستند. امکان تغییر شماره وجود ندارد"), items.Where(x => x.TaxPayersId.IsNotEmpty()).Select(x => x.Serial).Join(",")));
                }
                if (items.Any(x => x.TaxPayersReference.IsNotEmpty()))
                {
                    context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} به سامانه مودیان ارسال شده اند. امکان تغییر شماره وجود ندارد"), items.Where(x => x.TaxPayersReference.IsNotEmpty()).Select(x => x.Serial).Join(",")));
                }
                if (items.Any(x => x.IsControled))
                {
                    context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} کنترل تعدادی شده اند. امکان تغییر شماره وجود ندارد"), items.Where(x => x.IsControled).Select(x => x.Serial).Join(",")));
                }
                if (items.Any(x => x.IsCertainedAccDocument.ToBool()))
                {
                    context.AddFailure(string.Format(translate.GetValue("اسناد به سریال های {0} دارای سند حسابداری قطعی هستند. امکان تغییر شماره وجود ندارد"), items.Where(x => x.IsCertainedAccDocument.ToBool()).Select(x => x.Serial).Join(",")));
                }
            });
    }
}
