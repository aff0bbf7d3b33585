/*
 * Handles UpdateSettlementTypeCommand. It builds a fresh SettlementType entity from the request,
 * Code included, and passes it to the repository's UpdateAsync. It then returns true with a
 * translated message.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
internal sealed class UpdateSettlementTypeCommandHandler : IRequestHandler<UpdateSettlementTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateSettlementTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateSettlementTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork =_unitOfWorkContext.GetUnitOfWork();

        // No stored row is loaded first. The entity is rebuilt entirely from request values, so
        // every field comes from the request.
        var entity = new Domain.Entities.Sale.SettlementType(request.Name, request.TaxEquivalentCode, request.Summary, request.Code);
        await unitOfWork.SettlementTypeRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>() { Message =_translate.GetValue("نوع تسویه با موفقیت ویرایش شد"),Data=true };
    }
}
