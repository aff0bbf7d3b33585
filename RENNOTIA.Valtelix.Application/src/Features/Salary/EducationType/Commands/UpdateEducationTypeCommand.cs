/*
 * Updates an education type. The handler builds a fresh entity from the request's name, tax
 * equivalent code and Code, and passes it to the repository's UpdateAsync. It then returns true
 * with a translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Commands;

public class UpdateEducationTypeCommand : EducationTypeParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// This Code is required, while the create command allows null. It is the only value telling
    /// the repository which education type the new entity stands for.
    /// </summary>
    public short Code { get; set; }
}

internal sealed class UpdateEducationTypeCommandHandler : IRequestHandler<UpdateEducationTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateEducationTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateEducationTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Salary.EducationType(request.Name, request.TaxEquivalentCode, request.Code);
        await unitOfWork.EducationTypeRepository.UpdateAsync(entity);
        // Data is true whenever UpdateAsync returns without throwing; the handler reads nothing
        // back from the repository.
        return new()
        {
            Data = true,
            Message = _translate.GetValue("تحصیلات با موفقیت ویرایش شد")
        };
    }
}
