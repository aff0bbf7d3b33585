/*
 * Syncs a modifier's product links to exactly the requested product codes. The handler loads the
 * products already linked to the modifier, inserts a link for each requested code not yet linked,
 * deletes the link for each linked product not in the request, and returns true with a translated
 * success message.
 */
using System.Linq.Expressions;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

public class AssignProductToModifierCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> ProductCodes { get; set; }
    public short ModifierCode { get; set; }
}


internal sealed class
    AssignProductToModifierCommandHandler : IRequestHandler<AssignProductToModifierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public AssignProductToModifierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }


    public async Task<BaseCommandResponse<bool>> Handle(AssignProductToModifierCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var modifierResult = await unitOfWork.ProductRepository.GetAllByModifierAsync(request.ModifierCode);
        var products = modifierResult.Result;
        // Both sets are lazy LINQ queries over the loaded list and the request, evaluated by the
        // loops below; for linked codes {1, 2, 3} and requested {2, 3, 4}, code 4 is inserted and
        // code 1 is deleted, while 2 and 3 are untouched.
        var deletedItems = products.Where(x =>
            !request.ProductCodes.Any(y => y == x.Code));
        var addedItems = request.ProductCodes.Where(x =>
            products.All(y => y.Code != x));


        // Inserts run before deletes, each awaited one at a time; an empty request deletes every
        // existing link.
        foreach (var item in addedItems)
        {
            await unitOfWork.ProductRepository.InsertModifierAsync(request.ModifierCode, item);
        }

        foreach (var item in deletedItems)
        {
            await unitOfWork.ProductRepository.DeleteModifierAsync(item.Code, request.ModifierCode);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("اختصاص کالا به سفارشی ساز با موفقیت انجام شد")
        };
    }
}
