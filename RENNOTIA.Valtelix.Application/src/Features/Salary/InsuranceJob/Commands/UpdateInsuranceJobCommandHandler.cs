/*
 * Updates an insurance job. The handler builds the entity from the command's name, insurance code
 * and code, hands it to the repository's UpdateAsync, and replies true with a translated success
 * message; nullable warnings are disabled for these lines.
 */
using MediatR;
#nullable disable
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

internal sealed class UpdateInsuranceJobCommandHandler : IRequestHandler<UpdateInsuranceJobCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateInsuranceJobCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateInsuranceJobCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Builds a new entity from the request rather than loading the stored one, so it carries
        // only the name, insurance code and code in the command.
        var entity = new Domain.Entities.Salary.InsuranceJob(request.Name, request.InsuranceCode,request.Code);
        // No log entry is written, and the reply is true whenever UpdateAsync returns without
        // throwing.
        await unitOfWork.InsuranceJobRepository.UpdateAsync(entity);


        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("شغل بیمه با موفقیت ویرایش شد")
        };
    }
}
