using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Commands;

public class DeleteEducationTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}


/// <summary>
/// Deletes an education type by code and always reports true once the repository call returns; the
/// repository call throwing is the only failure path.
/// </summary>
internal sealed class DeleteEducationTypeCommandHandler : IRequestHandler<DeleteEducationTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteEducationTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteEducationTypeCommand request, CancellationToken cancellationToken)
    {
        // No link check runs here before deleting, unlike the contract type delete validator.
        await _unitOfWorkContext.GetUnitOfWork().EducationTypeRepository.DeleteAsync(request.Code);
        return new()
        {
            Data = true,
            Message = _translate.GetValue("تحصیلات با موفقیت حذف شد")
        };
    }
}
