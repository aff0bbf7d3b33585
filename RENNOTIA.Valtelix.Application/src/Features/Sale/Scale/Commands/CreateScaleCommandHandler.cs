/*
 * Handles CreateScaleCommand. It builds a Scale entity from the request fields and inserts it
 * through the scale repository of the unit of work that the context returns. It then returns the
 * entity's code with a translated success message.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands;
internal sealed class CreateScaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<CreateScaleCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private ITranslate _translate = translate;
    public async Task<BaseCommandResponse<long>> Handle(CreateScaleCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Arguments are positional, so their order must match the Scale constructor. The field
        // rules live in CreateScaleValidator, and nothing is checked here.
        var entity = new Domain.Entities.Sale.Scale(request.Name,request.Number,request.Type,request.Ip,request.WeightFlag,request.NumericFlag,request.PrintFormat,request.BarcodeFormat);
        await unitOfWork.ScaleRepository.InsertAsync(entity);
        // entity.Code is read only after InsertAsync has finished, so the response carries the
        // value the entity holds at that point.
        return new BaseCommandResponse<long>() { Data = entity.Code, Message = _translate.GetValue("ترازو با موفقیت ثبت شد") };
    }
}
