/*
 * Updates a Capitalist record by building a fresh domain entity from the request and passing it to
 * the repository's UpdateAsync, then logging the change under the action tag Edit. Like creation,
 * it first resolves missing project and cost-center account codes from their ids. The existing
 * record is never loaded here, so every field of the entity comes from the request.
 * UpdateCapitalistValidator holds the existence check for the code.
 */
using System.Transactions;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

public partial class UpdateCapitalistCommand : CapitalistParamDto,
                                       IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the record to replace and is also the value written to the log.
    /// </summary>
    public long Code { get; set; }
}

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
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Same rule as in creation: an explicit code is kept, and the id is looked up only when
        // the code is null.
        if (request.ProjectAccountId != null && request.ProjectAccountCode == null)
        {
            request.ProjectAccountCode = await unitOfWork.DetailAccountRepository.GetCodeByIdAsync(request.ProjectAccountId.Value);
        }
        if (request.CostCenterAccountId != null && request.CostCenterAccountCode == null)
        {
            request.CostCenterAccountCode = await unitOfWork.DetailAccountRepository.GetCodeByIdAsync(request.CostCenterAccountId.Value);
        }

        // Fields left unset on the request reach the constructor as their default values, and
        // nothing here merges them with the stored record.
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

        await unitOfWork.CapitalistRepository.UpdateAsync(entity);
        // Logs request.Code, the same value passed to the entity, after the update completes.
        await unitOfWork.CapitalistRepository.InsertLogAsync(_translate.GetValue("ویرایش تنخواه دار"), "Edit", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue($"تنخواه دار با موفقیت ویرایش شد")
        };
    }
}
