/*
 * Deletes a contract type by its Code through the repository, then answers with Data set to true
 * and a translated message. ContractTypeDeleteValidator holds the checks for this command: a
 * positive code, and no linked wage rulings or contract type details.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Commands;

public class DeleteContractTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}


internal sealed class DeleteContractTypeCommandHandler : IRequestHandler<DeleteContractTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteContractTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteContractTypeCommand request, CancellationToken cancellationToken)
    {
        await _unitOfWorkContext.GetUnitOfWork().ContractTypeRepository.DeleteAsync(request.Code);
        // Data is true whenever DeleteAsync returns without throwing. The handler does not look at
        // what was removed.
        return new()
        {
            Data = true,
            Message = _translate.GetValue("قرارداد با موفقیت حذف شد")
        };
    }
}
