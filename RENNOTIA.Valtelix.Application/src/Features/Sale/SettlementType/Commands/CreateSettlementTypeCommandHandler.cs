/*
 * Handles CreateSettlementTypeCommand. It builds a SettlementType entity from the name, tax
 * equivalent code, summary and optional Code, and inserts it through the unit of work's settlement
 * type repository. It then returns the entity's code with a translated success message.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
internal sealed class CreateSettlementTypeCommandHandler : IRequestHandler<CreateSettlementTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateSettlementTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<long>> Handle(CreateSettlementTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork =_unitOfWorkContext.GetUnitOfWork();

        // The update handler calls the same constructor, so the argument order must stay name, tax
        // code, summary, code.
        var entity = new Domain.Entities.Sale.SettlementType(request.Name, request.TaxEquivalentCode, request.Summary, request.Code);
        await unitOfWork.SettlementTypeRepository.InsertAsync(entity);
        // Code is read from the entity only after the insert has been awaited.
        return new BaseCommandResponse<long>() { Data = entity.Code, Message = _translate.GetValue("نوع تسویه با موفقیت ثبت شد") };
    }
}
