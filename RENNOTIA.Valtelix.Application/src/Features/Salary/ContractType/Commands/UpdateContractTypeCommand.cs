/*
 * Updates a contract type. The handler rebuilds the whole entity from the request's name, IsHour
 * flag, tax equivalent code and Code, and hands it to the repository's UpdateAsync. It then
 * reports true with a translated message. ContractTypeUpdateValidator checks that Code is positive
 * and names an existing record.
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

public class UpdateContractTypeCommand : ContractTypeParamDto, IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

internal sealed class UpdateContractTypeCommandHandler : IRequestHandler<UpdateContractTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateContractTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateContractTypeCommand request, CancellationToken cancellationToken)
    {
        // The entity is built from the request alone rather than loaded, so the stored record's
        // fields are never read here. Every value passed to UpdateAsync comes straight from the
        // request.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Salary.ContractType(request.Name, request.IsHour, request.TaxEquivalentCode, request.Code);
        await _unitOfWorkContext.GetUnitOfWork().ContractTypeRepository.UpdateAsync(entity);
        return new()
        {
            Data = true,
            Message = _translate.GetValue("نوع قرارداد با موفقیت ویرایش شد")
        };
    }
}
