/*
 * Creates a contract type. The command carries the fields it inherits from ContractTypeParamDto.
 * The handler builds a new domain entity from those fields and inserts it through the repository
 * taken from the unit of work. It then replies with the entity's code and a translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Commands;

/// <summary>
/// Adds no members of its own, so everything it carries comes from ContractTypeParamDto.
/// </summary>
public class CreateContractTypeCommand : ContractTypeParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateContractTypeCommandHandler : IRequestHandler<CreateContractTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateContractTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateContractTypeCommand request, CancellationToken cancellationToken)
    {
        // The code argument is 0 here. The code returned below is read from the entity only after
        // the insert has run.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Salary.ContractType(request.Name, request.IsHour, request.TaxEquivalentCode, 0);
        await _unitOfWorkContext.GetUnitOfWork().ContractTypeRepository.InsertAsync(entity);
        return new()
        {
            Data = entity.Code,
            Message = _translate.GetValue("نوع قرارداد با موفقیت ثبت شد")
        };
    }
}
