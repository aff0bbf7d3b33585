/*
 * Validates a batch of correspondents to be created from a list, checking every row and reporting
 * each problem with the row's Index in a translated message. A single custom rule runs over the
 * whole command: it loads correspondent groups and city items once, decides from the active login
 * module whether the last-name and detail-account checks apply, then walks the list. It adds
 * failures without stopping, so one response can name every bad row.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries;
using RENNOTIA.Valtelix.Application.Features.Common;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Validators
{
    public class CreateCorrespondentByListValidator : AbstractValidator<CreateCorrespondentByListCommand>
    {
        public CreateCorrespondentByListValidator(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate, ITokenHelper tokenHelper)
        {
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var correspondentGroups = await unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository.GetAllAsync();
                var citiesResponse = await mediator.Send(new GetCityItemsQuery { PageNo = -1 });
                var cities = citiesResponse.Data;

                // checkModule is false when the active module is Melroria, Meldevik or
                // CustomerClub; in those modules a real person may omit a last name and rows need
                // no detail account group.
                var checkModule = !(tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Melroria || 
                                    tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Meldevik || 
                                    tokenHelper.LoginInfo.ActiveModule == ValtelixModule.CustomerClub);

                foreach (var item in command.List)
                {
                    if (item.FirstName.IsEmpty())
                        context.AddFailure(string.Format(translate.GetValue("ردیف {0} : نام شخص وارد نشده است"), item.Index));

                    if (item.Type is (byte)PersonType.Real && item.LastName.IsEmpty() && checkModule)
                        context.AddFailure(string.Format(translate.GetValue("ردیف {0} نام خانوادگی وارد نشده است"), item.Index));

                    if (item.GroupCode <= 0)
                        context.AddFailure(string.Format(translate.GetValue("ردیف {0} : کد گروه اشخاص وارد نشده است"), item.Index));

                    if (!correspondentGroups.Result.Any(x => x.Code == item.GroupCode))
                        context.AddFailure(string.Format(translate.GetValue("ردیف {0} : کد گروه اشخاص اشتباه است"), item.Index));

                    if (item.DetailAccountCode.ToLong(-1) <= 0 && checkModule)
                    {
                        // Detail account groups are fetched anew for every row that lacks a
                        // positive DetailAccountCode, so a long list with such rows makes one
                        // query per row.
                        var detailGroupsResponse = await mediator.Send(new GetDetailAccountGroupItemsQuery { PageNo = -1 });

                        if (item.DetailAccountGroupCode <= 0)
                            context.AddFailure(string.Format(translate.GetValue("ردیف {0} : کد گروه تفصیل وارد نشده است"), item.Index));

                        if (!detailGroupsResponse.Data.Result.Any(x => x.Code == item.DetailAccountGroupCode))
                            context.AddFailure(string.Format(translate.GetValue("ردیف {0} : کد گروه تفصیل اشتباه است"), item.Index));
                    }

                    // The city is optional: a city code that does not convert to a positive number
                    // skips the lookup, and only a positive code missing from the loaded cities
                    // fails.
                    if (item.CityCode.ToLong(-1) > 0 &&
                        !cities.Result.Any(x => x.Code == item.CityCode))
                    {
                        context.AddFailure(string.Format(translate.GetValue("ردیف {0} : کد شهر اشتباه است"), item.Index));
                    }
                }
            });
        }
    }
}
