/*
 * Handles the update request with the same steps as creation. Missing project and cost-center
 * account codes are looked up from their detail-account ids, and a Capitalist entity is rebuilt
 * from every request field. UpdateAsync is then given that entity. An "Edit" log entry keyed by
 * request.Code follows, and the result is true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

internal sealed class UpdateCapitalistCommandHandler : IRequestHandler<UpdateCapitalistCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateCapitalistCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCapitalistCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A supplied code is kept, and the id is resolved only when the code is missing.
        if (request.ProjectAccountId.HasValue)
        {
            if (!request.ProjectAccountCode.HasValue)
                request.ProjectAccountCode = await unitOfWork.DetailAccountRepository
                    .GetCodeByIdAsync(request.ProjectAccountId.Value);
        }
        if (request.CostCenterAccountId.HasValue)
        {
            if (!request.CostCenterAccountCode.HasValue)
                request.CostCenterAccountCode = await unitOfWork.DetailAccountRepository
                    .GetCodeByIdAsync(request.CostCenterAccountId.Value);
        }

        // The entity is built purely from the request, and nothing is read from the stored row
        // first.
        var entity = new Domain.Entities.Treasury.CapitalistAggregate.Capitalist(request.Name,
            request.CorrespondentCode, request.TypeCode, request.SubsidiaryAccountCode,
            request.CostCenterAccountCode, request.ProjectAccountCode, request.Summary, request.Users,
            request.Code, request.IsActive);

        await unitOfWork.CapitalistRepository.UpdateAsync(entity);

        // The key comes from request.Code rather than entity.Code, unlike in the create handler.
        await unitOfWork.CapitalistRepository.InsertLogAsync(_translate.GetValue("ویرایش تنخواه دار"), "Edit", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("تنخواه دار با موفقیت ویرایش شد")
        };
    }
}
