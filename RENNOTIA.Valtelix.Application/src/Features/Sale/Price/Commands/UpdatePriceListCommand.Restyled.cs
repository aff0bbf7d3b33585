/*
 * Turns a batch of incoming price rows into PriceList entities and hands them all to the
 * price-list repository in a single update call, then reports success with a translated message.
 * Each DTO carries a product code, a property code, a unit code and seven prices, Price0 through
 * Price6, which are copied by position into the entity constructor. A FluentValidation validator
 * for the same command rejects a null or empty batch.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;

public class UpdatePriceListCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<PriceListCommandDto> PriceList { get; set; }
}

internal sealed class UpdatePriceListCommandHandler : IRequestHandler<UpdatePriceListCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdatePriceListCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdatePriceListCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var priceList = new List<PriceList>();

        // The constructor arguments are positional, so swapping two of them would store a price
        // under the wrong slot without any error.
        foreach (var item in request.PriceList)
            priceList.Add(new PriceList(item.ProductCode, item.PropertyCode, item.UnitCode, item.Price0, item.Price1, item.Price2
                , item.Price3, item.Price4, item.Price5, item.Price6));

        await unitOfWork.PriceListRepository.UpdateAsync(priceList);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.InsertPriceListWasSuccessful
        };
    }
}



internal sealed class UpdatePriceCommandValidator : AbstractValidator<UpdatePriceListCommand>
{
    public UpdatePriceCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.PriceList)
            .NotEmpty().WithMessage(translate.EnterPriceList);
    }
}
