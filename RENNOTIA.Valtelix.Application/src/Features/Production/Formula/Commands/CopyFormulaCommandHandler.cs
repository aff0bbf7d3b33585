/*
 * Duplicates a formula by reading the source header and its supply, waste and cost lists by
 * serial, then sending CreateFormulaCommand for a new header. After that it sends one save-list
 * command for each list that is not empty. The serial returned by the create step is the only link
 * between the steps, so the header must exist before any list is saved. Line codes from the source
 * are not carried over: each line is rebuilt as a parameter DTO and attached to the new serial.
 * The result repeats the create step's serial and message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class CopyFormulaCommandHandler : IRequestHandler<CopyFormulaCommand, BaseCommandResponse<long>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    #endregion

    #region CTor

    public CopyFormulaCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    #endregion

    public async Task<BaseCommandResponse<long>> Handle(CopyFormulaCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // بخش سربرگ
        var formula = await unitOfWork.FormulaRepository.GetAsync(request.Serial);
        // Each of the three lists comes back wrapped, and .Result! takes the inner collection on
        // the assumption that the repository returned one; Any() below then decides whether a list
        // command is sent at all.
        var supplies = (await unitOfWork.FormulaRepository.GetAllSupplyAsync(request.Serial)).Result!;
        var wastes = (await unitOfWork.FormulaRepository.GetAllWasteAsync(request.Serial)).Result!;
        var costs = (await unitOfWork.FormulaRepository.GetAllCostAsync(request.Serial)).Result!;

        // The copy keeps every header field, but its name gets a translated suffix and its
        // registration time is the current local time. Serial is left null, so no serial from the
        // source is reused.
        var response = await _mediator.Send(new CreateFormulaCommand()
        {
            Name = $"{formula.Name} {_translate.GetValue("کپی")}",
            ProductCode = formula.ProductCode,
            ProductPropertyCode = formula.ProductPropertyCode,
            StoreCode = formula.StoreCode,
            Summary = formula.Summary,
            UnitCode = formula.UnitCode,
            Version = formula.Version,
            RegDate = DateTime.Now
        });


        // بخش مواد اولیه
        if (supplies.Any())
        {
            // Only business fields are mapped, so the copied supply rows are new rows under the
            // new serial rather than moved rows.
            var supplyList = new List<FormulaSupplyParamDto>();
            foreach (var supply in supplies)
            {
                supplyList.Add(new FormulaSupplyParamDto { Price = supply.Price, ProductCode = supply.ProductCode, ProductPropertyCode = supply.ProductPropertyCode, Qty = supply.Qty, StoreCode = supply.StoreCode, Summary = supply.Summary, UnitCode = supply.UnitCode });
            }

            //تابع برای ثبت آیتم های مواد اولیه
            await _mediator.Send(new SaveFormulaSupplyListCommand { List = supplyList, Serial = response.Data });
        }

        // بخش ضایعات
        if (wastes.Any())
        {
            var wastesList = new List<FormulaWasteParamDto>();
            foreach (var waste in wastes)
            {
                // Unlike supply lines, waste lines also carry AbsorptionPercent across.
                wastesList.Add(new FormulaWasteParamDto { Price = waste.Price, ProductCode = waste.ProductCode, ProductPropertyCode = waste.ProductPropertyCode, Qty = waste.Qty, StoreCode = waste.StoreCode, Summary = waste.Summary, UnitCode = waste.UnitCode, AbsorptionPercent = waste.AbsorptionPercent });
            }

            //تابع برای ثبت آیتم های ضایعات
            await _mediator.Send(new SaveFormulaWasteListCommand { List = wastesList, Serial = response.Data });
        }

        // بخش هزینه ها
        if (costs.Any())
        {
            var costsList = new List<FormulaCostParamDto>();
            foreach (var cost in costs)
            {
                // Amount is boxed and converted with the Utils ToDecimal extension so that it fits
                // the cost parameter's Amount.
                costsList.Add(new FormulaCostParamDto { Amount = ((object)cost.Amount).ToDecimal(), CostTypeCode = cost.CostTypeCode, Summary = cost.Summary });
            }

            //تابع برای ثبت آیتم های هزینه ها
            await _mediator.Send(new SaveFormulaCostListCommand { List = costsList, Serial = response.Data });
        }

        // The caller sees the create step's message, not the messages of the list commands.
        return new BaseCommandResponse<long> { Data = response.Data, Message = response.Message };
    }
}
