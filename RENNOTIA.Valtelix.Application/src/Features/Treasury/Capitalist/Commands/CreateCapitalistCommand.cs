/*
 * Creates a Capitalist record from a request that carries the shared parameter fields plus an
 * optional code. The handler first fills in any missing project and cost-center account codes by
 * looking up their ids in the detail-account repository. It then builds the domain entity, inserts
 * it, writes a log entry and returns the entity's code with a translated success message. All
 * repository calls go through the unit of work obtained once at the start of Handle.
 */
using System.Transactions;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

public class CreateCapitalistCommand : CapitalistParamDto,
                                       IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Optional and passed unchanged to the entity constructor as its code argument; the response
    /// returns entity.Code, not this value.
    /// </summary>
    public long? Code { get; set; }
}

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
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A code already on the request wins over its id, since the lookup runs only when an id is
        // present and the code is null. For example, id 7 with a null code triggers
        // GetCodeByIdAsync(7), while id 7 with a code already set keeps that code.
        if (request.ProjectAccountId != null && request.ProjectAccountCode == null)
        {
            request.ProjectAccountCode = await unitOfWork.DetailAccountRepository.GetCodeByIdAsync(request.ProjectAccountId.Value);
        }
        if (request.CostCenterAccountId != null && request.CostCenterAccountCode == null)
        {
            request.CostCenterAccountCode = await unitOfWork.DetailAccountRepository.GetCodeByIdAsync(request.CostCenterAccountId.Value);
        }

        Domain.Entities.Treasury.CapitalistAggregate.Capitalist entity = new Domain.Entities.Treasury.CapitalistAggregate.Capitalist(
                                request.Name,
                                request.CorrespondentCode,
                                request.TypeCode,
                                request.SubsidiaryAccountCode,
                                request.CostCenterAccountCode,
                                request.ProjectAccountCode,
                                request.Summary,
                                request.Users,
                                request.Code,
                                request.IsActive
                                );

        await unitOfWork.CapitalistRepository.InsertAsync(entity);
        // The log call comes after the insert, so the entry carries entity.Code as it stands once
        // inserted, under the action tag Ins.
        await unitOfWork.CapitalistRepository.InsertLogAsync(_translate.GetValue("ایجاد تنخواه دار"), "Ins", entity.Code.ToString());

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue($"تنخواه دار با موفقیت ثبت شد")
        };
    }
}
