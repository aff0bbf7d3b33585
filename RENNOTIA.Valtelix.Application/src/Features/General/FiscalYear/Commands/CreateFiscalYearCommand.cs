/*
 * Creates a fiscal year and keeps the years contiguous. The handler converts the two local dates,
 * inserts the entity, then asks the repository for a gap between years. A gap raises an
 * ApplicationException naming the two years on either side of it. Otherwise a log entry is written
 * and the new code is returned.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using MediatR;
using System;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands
{
    public class CreateFiscalYearCommand : FiscalYearParamDto, IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class CreateFiscalYearCommandHandler : IRequestHandler<CreateFiscalYearCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateFiscalYearCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Both local dates are read through Value with no null check here, so each one must
            // convert to a date.
            var entity = new Domain.Entities.General.FiscalYear(request.Code, request.IsActive, request.Name, request.FromDateLocal.GetSystemDate().Value, request.ToDateLocal.GetSystemDate().Value);

            await unitOfWork.FiscalYearRepository.InsertAsync(entity);

            // The gap check runs after the insert, so it sees the new year alongside the existing
            // ones.
            var gap = await unitOfWork.FiscalYearRepository.GetGapAsync();
            if (gap is not null)
                throw new ApplicationException(string.Format(_translate.GetValue("فاصله خالی بین سال های مالی {0} و {1} وجود دارد"),
                    gap.Name1, gap.Name2));

            await unitOfWork.FiscalYearRepository.InsertLogAsync(_translate.GetValue("ایجاد سال مالی"), "Ins", entity.Code.ToString());

            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = _translate.GetValue("سال مالی با موفقیت ایجاد شد")
            };
        }
    }
}
