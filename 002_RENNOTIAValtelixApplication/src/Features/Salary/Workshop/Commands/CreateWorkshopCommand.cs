using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

/// <summary>
/// Create request carrying every workshop field from WorkshopParamDto.
/// </summary>
public class CreateWorkshopCommand : WorkshopParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateWorkshopCommandHandler : IRequestHandler<CreateWorkshopCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateWorkshopCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateWorkshopCommand request, CancellationToken cancellationToken)
    {
        // The code comes from the request rather than being generated on insert; the final
        // constructor argument is always null here.
        var entity = new Domain.Entities.Salary.Workshop(request.Code, request.Name, request.InsuranceSubsidiaryAccountCode,
            request.InsuranceDetailAccountCode, request.TaxSubsidiaryAccountCode, request.TaxDetailAccountCode, request.DetailAccountCode,
            request.CorrespondentCode, request.InsuranceBranchCode, request.Summary, request.Tel, request.Address, null);

        await _unitOfWorkContext.GetUnitOfWork().WorkshopRepository.InsertAsync(entity);

        // Returns the entity's code so the caller can address the new workshop.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("کارگاه با موفقیت ثبت شد"),
        };
    }
}
