/*
 * Deletes a summary form by the request's code through the repository of the current unit of work,
 * then returns true with a translated fixed message.
 */
using AutoMapper;
using AutoMapper.Internal.Mappers;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;
namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

internal sealed partial class DeleteSummaryFormCommandHandler : IRequestHandler<DeleteSummaryFormCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    #endregion
    #region BaseCommand
    public async Task<BaseCommandResponse<bool>> Handle(DeleteSummaryFormCommand request, CancellationToken cancellationToken)
    {
        // The unit of work is obtained on each call from the stored context.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Success is reported only after DeleteAsync completes. An exception from it propagates,
        // so false is never returned.
        await unitOfWork.SummaryFormRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("صورتخلاصه با موفقیت حذف شد")
        };
    }
    #endregion
}
