/*
 * Deletes a measurement unit by Code. The validator rejects non-positive codes and units that
 * products still use. The handler then calls the repository's DeleteAsync and reports true with a
 * translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using FluentValidation;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;

public class DeleteUnitCommand : IRequest<BaseCommandResponse<bool>>
{
	public long Code { get; set; }
}

internal sealed class DeleteUnitCommandHandler : IRequestHandler<DeleteUnitCommand,
	BaseCommandResponse<bool>>
{
	private readonly ITranslate _translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public DeleteUnitCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_translate = translate;
	}

	public async Task<BaseCommandResponse<bool>> Handle(DeleteUnitCommand request,
		CancellationToken cancellationToken)
	{
		// No existence check happens here. When DeleteAsync returns without throwing, Data is
		// always true.
		await _unitOfWorkContext.GetUnitOfWork().UnitRepository.DeleteAsync(request.Code);

		return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("واحد سنجش با موفقیت حذف شد") };
	}
}

public sealed class DeleteUnitCommandValidator : AbstractValidator<DeleteUnitCommand>
{
	public DeleteUnitCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	{
		// The unit of work is fetched once, when the validator is constructed. The async rule
		// below captures it, so every validation run with this instance uses that same unit of
		// work.
		var unitOfWork = unitOfWorkContext.GetUnitOfWork();
		// DependentRules makes the product-link queries run only after Code passes GreaterThan(0).
		// A Code of 0, the default when the value is omitted, stops at this message.
		RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد واحد سنجش وارد نشده است")).DependentRules(() =>
		{
			RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
			{
				// The two link checks are independent. A unit used both as a product's unit and as
				// its secondary unit produces two failures.
				if (await unitOfWork.ProductRepository.HasLinkUnitAsync(code))
					context.AddFailure(translate.GetValue("واحد سنجش به عنوان واحد کالا استفاده شده. امکان حذف وجود ندارد"));
				if (await unitOfWork.ProductRepository.HasLinkSecondaryUnitAsync(code))
					context.AddFailure(translate.GetValue("واحد سنجش به عنوان واحد فرعی کالا استفاده شده. امکان حذف وجود ندارد"));
			});
		});
	}
}
