/*
 * Creates an education type. The handler builds the domain entity from the request's name, tax
 * equivalent code and optional Code, and inserts it through the repository. It returns the
 * entity's code with a translated message.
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

public class CreateEducationTypeCommand : EducationTypeParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// This Code is nullable, unlike the update command's Code. The value, possibly null, goes
    /// straight into the entity constructor.
    /// </summary>
    public short? Code { get; set; }
}

internal sealed class CreateEducationTypeCommandHandler : IRequestHandler<CreateEducationTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateEducationTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateEducationTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Data below is read from entity.Code after the insert, so it shows whatever code the
        // entity holds once InsertAsync has returned.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Salary.EducationType(request.Name, request.TaxEquivalentCode, request.Code);
        await unitOfWork.EducationTypeRepository.InsertAsync(entity);
        return new()
        {
            Data = entity.Code,
            Message = _translate.GetValue("تحصیلات با موفقیت ثبت شد")
        };
    }
}
