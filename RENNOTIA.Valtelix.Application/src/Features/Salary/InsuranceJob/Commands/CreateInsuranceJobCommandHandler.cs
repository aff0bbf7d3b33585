/*
 * Handles CreateInsuranceJobCommand by building an InsuranceJob entity from the request's name,
 * insurance code and optional code. It inserts the entity through the InsuranceJobRepository of
 * the current unit of work. It then replies with the entity's code and a translated success
 * message.
 */
#nullable disable
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

internal sealed class CreateInsuranceJobCommandHandler : IRequestHandler<CreateInsuranceJobCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateInsuranceJobCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateInsuranceJobCommand request, CancellationToken cancellationToken)
    {

        var unitofWork = _unitOfWorkContext.GetUnitOfWork();

        var entity = new Domain.Entities.Salary.InsuranceJob(request.Name, request.InsuranceCode, request.Code);
        await unitofWork.InsuranceJobRepository.InsertAsync(entity);


        // Code is read from the entity after InsertAsync rather than from the request, so the
        // reply carries whatever code the entity holds once the insert has run, even when the
        // request gave none.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("شغل بیمه با موفقیت ثبت شد")
        };
    }
}
