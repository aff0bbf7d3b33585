/*
 * Deletes a store by its code through a MediatR request. The handler performs no checks of its
 * own: it deletes through the store repository, writes a log entry for the code and returns true
 * with a translated message. DeleteStoreCommandValidator holds all the rules. It rejects a code
 * that is not positive, that matches no store, or that belongs to the shop store. It also rejects
 * a store still linked to products, warehouse documents or shop cash desks.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;

public class DeleteStoreCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
internal sealed class DeleteStoreCommandHandler : IRequestHandler<DeleteStoreCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public DeleteStoreCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    /// <summary>
    /// Data is true whenever both awaited repository calls complete; a failure in either surfaces
    /// as an exception instead of a false result.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(DeleteStoreCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.StoreRepository.DeleteAsync(request.Code);

        await unitOfWork.StoreRepository.InsertLogAsync(translate.GetValue("حذف انبار"), "Del", request.Code.ToString());

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = translate.GetValue("انبار با موفقیت حذف شد")
        };
    }
    
    
}



public sealed class DeleteStoreCommandValidator : AbstractValidator<DeleteStoreCommand>
{
    public DeleteStoreCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // DependentRules makes the repository checks run only after this rule passes, so a code of
        // 0 or less yields just the "not entered" message and no database calls.
        RuleFor(a => a.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد انبار وارد نشده"))
            .DependentRules(() =>
            {
                // The checks inside are independent and none returns early, so one code can
                // collect several failures. For example, an unknown code still runs the shop-store
                // and link checks.
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {   
                    if (!await unitOfWork.StoreRepository.IsEntityExistsAsync(code))
                    {
                        context.AddFailure(translate.GetValue("کد انبار معتبر نمی باشد"));
                    }
                    
                    // The shop store's code is compared directly, so deleting that store is
                    // refused even if it has no links.
                    if( await unitOfWork.StoreRepository.GetShopStoreCodeAsync() == code)
                    {
                        context.AddFailure(translate.GetValue("سیستم باید دارای یک انبار فروشگاهی باشد. امکان حذف وجود ندارد"));
                    }


                    var storeLinkProduct = await unitOfWork.ProductRepository.HasLinkStoreAsync(code);
                    if (storeLinkProduct)
                    {
                        context.AddFailure(translate.GetValue("انبار دارای کالا می باشد. امکان حذف وجود ندارد"));
                    }
                    
                    var storeLinkDocumentWareHouse = await unitOfWork.WareHouseDocumentRepository.HasLinkStoreAsync(code);
                    if (storeLinkDocumentWareHouse)
                    {
                        context.AddFailure(translate.GetValue("انبار دارای سند می باشد. امکان حذف وجود ندارد"));
                    }
                    
                    var storeLinkPosCashDesk = await unitOfWork.PosCashDeskRepository.HasLinkStoreAsync(code);
                    if (storeLinkPosCashDesk)
                    {
                        context.AddFailure(translate.GetValue("انبار در صندوق فروشگاهی استفاده شده. امکان حذف وجود ندارد"));
                    }


                });
            });
    }
}
