/*
 * Makes a modifier's product assignments match the codes in the command. The handler loads the
 * products currently assigned to the modifier. It works out which requested codes are not yet
 * assigned and which assigned products were not requested, then inserts the first set and deletes
 * the second.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

public class AssignProductToModifierCommand : IRequest<BaseCommandResponse<bool>>
{
    public short ModifierCode { get; set; }

    public IEnumerable<long> ProductCodes { get; set; }
}

internal sealed class AssignProductToModifierCommandHandler : IRequestHandler<AssignProductToModifierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public AssignProductToModifierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(AssignProductToModifierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var products = (await unitOfWork.ProductRepository.GetAllByModifierAsync(request.ModifierCode)).Result;

        // Both sets are deferred LINQ queries, evaluated only when the loops below enumerate them.
        var deletedItems = products.Where(x => request.ProductCodes.Any(y => y == x.Code).Not());

        var addedItems = request.ProductCodes.Where(x => products.Any(y => y.Code == x).Not());

        // Inserts run before deletes. A code repeated in ProductCodes that is not yet assigned is
        // inserted once per repeat. An empty ProductCodes removes every current assignment.
        foreach (var p in addedItems)
        {
            await unitOfWork.ProductRepository.InsertModifierAsync(request.ModifierCode, p);
        }

        foreach (var k in deletedItems)
        {
            // The argument order differs from InsertModifierAsync: the product code comes first,
            // then the modifier code.
            await unitOfWork.ProductRepository.DeleteModifierAsync(k.Code, request.ModifierCode);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("اختصاص کالا به سفارشی ساز با موفقیت انجام شد")
        };
    }
}
