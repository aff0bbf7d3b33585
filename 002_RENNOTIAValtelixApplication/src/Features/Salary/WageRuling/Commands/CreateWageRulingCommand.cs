using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using WageRulingEntity = RENNOTIA.Valtelix.Domain.Entities.Salary.WageRuling;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands
{
    public class CreateWageRulingCommand : WageRulingParamDto, IRequest<BaseCommandResponse<long>>
    {
        public long PersonnelCode { get; set; }
    }
    internal sealed class CreateWageRulingCommandHandler(IUnitOfWorkContext unitOfWorkContext,ITranslate translate) : IRequestHandler<CreateWageRulingCommand, BaseCommandResponse<long>>
    {
        public async Task<BaseCommandResponse<long>> Handle(CreateWageRulingCommand request, CancellationToken cancellationToken)
        {
            IUnitOfWork uow = unitOfWorkContext.GetUnitOfWork();

            var project = new Application.DTOs.Accounting.DetailAccount.DetailAccountDto();
            if(request.ProjectAccountId.HasValue)
                project = await uow.DetailAccountRepository.GetByIdAsync(request.ProjectAccountId.Value);

            WageRulingEntity entity = new WageRulingEntity(DateExtensions.GetSystemDate(DateTime.Now)
                                                        , request.RulingNumber
                                                        , request.FromDateLocal
                                                        , request.ToDateLocal
                                                        , request.MaritalStatus
                                                        , request.EducationTypeCode
                                                        , request.OrganizationalPositionCode
                                                        , request.InsuranceJobCode
                                                        , request.ChildrenCount
                                                        , request.WorkshopCode
                                                        , request.ServiceLocationCode
                                                        , request.Summary
                                                        , request.EmploymentTypeCode
                                                        , request.FieldOfStudy
                                                        , request.HousingState
                                                        , request.TransportState
                                                        , request.InsuranceType
                                                        , request.BaseAmount
                                                        , request.BaseYearsAmount
                                                        , request.ChildrensAmount
                                                        , request.MarriageAmount
                                                        , request.CouponAmount
                                                        , request.HousingAmount
                                                        , request.TransferAmount
                                                        , request.BadWeatherAmount
                                                        , request.WorkPlaceExtAmount
                                                        , request.BadWorkConditionAmount
                                                        , request.AbsorbAmount
                                                        , request.EtcExtAmount1
                                                        , request.EtcExtAmount2
                                                        , request.EtcExtAmount3
                                                        , request.EtcExtAmount4
                                                        , request.EtcExtAmount5
                                                        , request.EtcExtAmount6
                                                        , request.EtcExtAmount7
                                                        , request.EtcExtAmount8
                                                        , request.AmountHour
                                                        , request.TuitionAmount
                                                        , request.StandByAmount
                                                        , request.EffortAmount
                                                        , request.ContractCode
                                                        , request.TreatyRowCode
                                                        , project.Code <= 0 ? null : project.Code
                                                        , request.ExemptionTypeCode
                                                        , request.CategoryCode
                                                        , request.ExceptionTypeCode
                                                        , request.PersonnelCode
                                                        , null);

            await uow.WageRulingRepository.InsertAsync(entity);

            BaseCommandResponse<long> commandResponse = new BaseCommandResponse<long>()
            {
                Data = entity.Code,
                Message = translate.GetValue("حکم با موفقیت ثبت شد")
            };
            return commandResponse;
        }
    }
}
