/*
 * Deletes a sale model by its short code and reports success, while the validator decides whether
 * the delete may happen. The validator first requires a positive code, then runs an async check
 * against the repository for existence and for use elsewhere. The handler makes no checks of its
 * own and calls DeleteAsync directly.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;

public class DeleteSaleModelCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}

internal sealed class DeleteSaleModelCommandHandler : IRequestHandler<DeleteSaleModelCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteSaleModelCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteSaleModelCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.SaleModelRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("مدل فروش با موفقیت حذف شد") };
    }
}

public sealed class DeleteSaleModelCommandValidator : AbstractValidator<DeleteSaleModelCommand>
{
    public DeleteSaleModelCommandValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
    {
        // The unit of work is fetched once, when the validator is built, and is captured by the
        // async rule below, so every validation run by this instance shares it.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code).GreaterThan((short)0).WithMessage(translate.GetValue("کد مدل فروش وارد نشده است"));

        // The checks run in a fixed order and stop at the first failure. For example, an existing
        // model that is used in a factor reports only the factor message, and IsUsedAsync is never
        // called.
        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {
            var entity = await unitOfWork.SaleModelRepository.GetSaleModelAsync(c.Code);
            if (entity == null)
            {
                context.AddFailure(translate.GetValue("مدل فروش وجود ندارد"));
                return;
            }
            if (await unitOfWork.SaleModelRepository.IsUsedInFactorAsync(c.Code))
            {
                context.AddFailure(translate.GetValue("مدل فروش در اسناد فروش (فاکتور) استفاده شده و امکان حذف وجود ندارد"));
                return;
            }
            if (await unitOfWork.SaleModelRepository.IsUsedAsync(c.Code))
            {
                context.AddFailure(translate.GetValue("مدل فروش در جداول دیگر استفاده شده و امکان حذف وجود ندارد"));
            }
        });
    }
}
