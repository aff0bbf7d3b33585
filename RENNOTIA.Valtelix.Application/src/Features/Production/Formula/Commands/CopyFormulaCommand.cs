/*
 * Duplicates a stored formula under a new serial, along with its supply, waste and cost rows. The
 * handler first reads the source header and its three child lists. It then sends a
 * CreateFormulaCommand through MediatR, and CreateFormulaCommandHandler inserts it and returns the
 * new serial in Data. That serial is the link between the steps: every later list command is sent
 * with Serial = result.Data, so the header must exist before any child rows are saved.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class CopyFormulaCommand : IRequest<BaseCommandResponse<long>> {
    public long Serial { get; set; }
}

internal sealed class CopyFormulaCommandHandler
    : IRequestHandler<CopyFormulaCommand, BaseCommandResponse<long>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    #endregion

    #region Constructors

    public CopyFormulaCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                     ITranslate translate,
                                     IMediator mediator) {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<long>> Handle(CopyFormulaCommand request,
                                                        CancellationToken cancellationToken) {
        // All reads use the same unit of work and source serial, and they finish before anything
        // is written, so the new header cannot show up in them.
        var uof = _unitOfWorkContext.GetUnitOfWork();
        var formula = await uof.FormulaRepository.GetAsync(request.Serial);
        // These child lists come from the same repository methods the queries use, but no label
        // substitution runs here. Waste prices keep raw tokens such as "@Last_Buy" instead of the
        // display labels GetAllFormulaWasteQueryHandler shows.
        var supplies = (await uof.FormulaRepository.GetAllSupplyAsync(request.Serial)).Result;
        var wastes = (await uof.FormulaRepository.GetAllWasteAsync(request.Serial)).Result;
        var costs = (await uof.FormulaRepository.GetAllCostAsync(request.Serial)).Result;

        // Every descriptive field is copied, Version included. The name gets a space and a
        // translated suffix appended, so "Base" becomes "Base" + " " + that translation. RegDate
        // is the current local time, not the source's date. Serial is left at its default.
        var newFormula = new CreateFormulaCommand {
                                                      Name =
                                                          formula.Name + " " +
                                                          _translate.GetValue("کپی"),
                                                      ProductCode   = formula.ProductCode,
                                                      ProductPropertyCode =
                                                          formula.ProductPropertyCode,
                                                      StoreCode     = formula.StoreCode,
                                                      Summary       = formula.Summary,
                                                      UnitCode      = formula.UnitCode,
                                                      Version       = formula.Version,
                                                      RegDate       = DateTime.Now
                                                  };

        // The create goes through the mediator, so the new header gets the same insert and log
        // entry as a plain create.
        var result = await _mediator.Send(newFormula);

        // Any() guards each block, so a source with no supplies sends no list command at all
        // rather than an empty one.
        if (supplies.Any()) {
            var details = new List<FormulaSupplyParamDto>();
            foreach (var item in supplies) {
                details.Add(new FormulaSupplyParamDto {
                                                          Price       = item.Price,
                                                          ProductCode = item.ProductCode,
                                                          ProductPropertyCode =
                                                              item.ProductPropertyCode,
                                                          Qty         = item.Qty,
                                                          StoreCode   = item.StoreCode,
                                                          Summary     = item.Summary,
                                                          UnitCode    = item.UnitCode
                                                      });
            }
            await _mediator.Send(new SaveFormulaSupplyListCommand {
                                                                      List   = details,
                                                                      Serial = result.Data
                                                                  });
        }

        if (wastes.Any()) {
            var details = new List<FormulaWasteParamDto>();
            foreach (var item in wastes) {
                // Waste rows carry the supply fields plus AbsorptionPercent.
                details.Add(new FormulaWasteParamDto {
                                                          Price       = item.Price,
                                                          ProductCode = item.ProductCode,
                                                          ProductPropertyCode =
                                                              item.ProductPropertyCode,
                                                          Qty   = item.Qty,
                                                          StoreCode   = item.StoreCode,
                                                          Summary     = item.Summary,
                                                          UnitCode    = item.UnitCode,
                                                          AbsorptionPercent = item.AbsorptionPercent
                                                      });
            }
            await _mediator.Send(new SaveFormulaWasteListCommand {
                                                                     List   = details,
                                                                     Serial = result.Data
                                                                 });
        }

        if (costs.Any()) {
            var details = new List<FormulaCostParamDto>();
            foreach (var item in costs) {
                // Amount is converted with ToDecimal(-1). CreateFormulaCostCommandHandler, in
                // turn, stores a param DTO's Amount as text via ToString.
                details.Add(new FormulaCostParamDto {
                                                        Amount       = item.Amount.ToDecimal(-1),
                                                        CostTypeCode = item.CostTypeCode,
                                                        Summary      = item.Summary
                                                    });
            }
            await _mediator.Send(new SaveFormulaCostListCommand {
                                                                    List   = details,
                                                                    Serial = result.Data
                                                                });
        }

        // Message is the create handler's, and the list commands' responses are not read.
        return new BaseCommandResponse<long> {
                                                 Data    = result.Data,
                                                 Message = result.Message
                                             };
    }

    #endregion
}
