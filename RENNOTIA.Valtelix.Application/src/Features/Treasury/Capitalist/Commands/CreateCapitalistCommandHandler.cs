/*
 * Handles the create request. It first fills in missing project and cost-center account codes from
 * their detail-account ids, then builds a Capitalist entity from the request fields and inserts
 * it. After the insert it writes an "Ins" log entry keyed by the entity's code and returns that
 * code with a translated message. Every repository call goes through the one unit of work fetched
 * at the start of Handle.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

internal sealed class CreateCapitalistCommandHandler : IRequestHandler<CreateCapitalistCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateCapitalistCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<long>> Handle(CreateCapitalistCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // An explicit code wins, and the id is used to look up a code only when the code is
        // absent. If neither is set, the entity gets a null code.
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

        var entity = new Domain.Entities.Treasury.CapitalistAggregate.Capitalist(request.Name,
            request.CorrespondentCode, request.TypeCode, request.SubsidiaryAccountCode,
            request.CostCenterAccountCode, request.ProjectAccountCode, request.Summary, request.Users,
            request.Code, request.IsActive);

        await unitOfWork.CapitalistRepository.InsertAsync(entity);

        // The log entry and the response both read entity.Code after InsertAsync has completed.
        await unitOfWork.CapitalistRepository.InsertLogAsync(_translate.GetValue("ایجاد تنخواه دار"), "Ins", entity.Code.ToString());


        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("تنخواه دار با موفقیت ثبت شد")
        };
    }
}
