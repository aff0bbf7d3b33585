/*
 * Updates an existing summary form. It rebuilds the whole entity from the request: wage receipts
 * are reloaded and turned into items, Year and Month become one period number, and the request's
 * Code selects the stored form. The rebuilt entity goes to UpdateAsync, and the handler returns
 * true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands
{
    internal sealed partial class UpdateSummaryFormCommandHandler : IRequestHandler<UpdateSummaryFormCommand, BaseCommandResponse<bool>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;

        public UpdateSummaryFormCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<bool>> Handle(UpdateSummaryFormCommand request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            //Get Wage Receipt
            var wageReceipts = await unitOfWork.WageReceiptRepository.GetLiteListAsync(request.WageReceiptCodes);
            // The item list is rebuilt from the request's wage receipt codes, not merged with the
            // stored items. An empty code list therefore passes an empty list to the entity.
            List<SummaryFormItemParamDto> list = new List<SummaryFormItemParamDto>();
            foreach (var item in wageReceipts)
            {
                list.Add(new SummaryFormItemParamDto
                {
                    WageReceiptCode = item.Code,
                    PersonnelName = item.PersonnelName,
                    TotalAmount = item.TotalAmount,
                    WorkshopCode = item.WorkshopCode
                });
            }

            // The period is built the same way as on create. Year 2024 and Month 1 give "2024" +
            // "01", so 202401. The constructor receives request.Code as its last argument, which
            // the create handler does not pass.
            var entity = new Domain.Entities.Salary.SummaryForm(request.Name, (request.Year.ToString() + request.Month.ToString().PadLeft(2, '0')).ToInt(-1),
                                            request.Summary, request.Type, request.TreatyRowCode, request.WorkshopCode, list, request.Code);
            // UpdateAsync gets the freshly built entity, so every header field is taken from the
            // request.
            await unitOfWork.SummaryFormRepository.UpdateAsync(entity);

            // Data is true whenever UpdateAsync returns without throwing.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = translate.GetValue("صورتخلاصه با موفقیت ویرایش شد")
            };

        }
        #endregion
    }
}
