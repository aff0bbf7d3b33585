/*
 * Updates an existing invoice. The handler first confirms the invoice exists, then rebuilds its
 * header entity, items and item modifiers entirely from the request, and saves that entity. It
 * then clears the canceled state if the request asks for it. If robot execution is requested, a
 * helper maps the document type's parent code to a user-task trigger. For a recognized trigger, it
 * gathers the correspondent balance, the re-read header and the invoice's store codes into a
 * model, and dispatches the user-task command through the mediator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Domain.Entities.Base;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;
using System.Linq;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands
{

    internal sealed class UpdateFactorCommandHandler
                        : IRequestHandler<UpdateFactorCommand, BaseCommandResponse<bool>>
    {
        /// <summary>
        /// The mediator carries the balance query, the header query and the user-task command that
        /// the robot step sends.
        /// </summary>
        private readonly IMediator _mediator;
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        /// <summary>
        /// Supplies the current user code for the issuer and the event user, and the base currency
        /// name for the balance text.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;

        public UpdateFactorCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            ITokenHelper tokenHelper,
            IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _tokenHelper = tokenHelper;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateFactorCommand request, CancellationToken cancellationToken)
        {

            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // This code is captured once and passed to the robot step as the event user; the
            // header's issuer code is read from the same login info.
            int issuerUserCode = _tokenHelper.LoginInfo.UserCode.ToInt();

            // Serial must have a value; .Value throws otherwise. The existing header is read only
            // to confirm the invoice exists.
            var document = (await unitOfWork.BaseFactorRepository.GetHeaderAsync([request.Serial.Value], request.FiscalYear)).FirstOrDefault();
            // If no invoice matches, an ApplicationException with a translated message is thrown
            // before anything is written.
            if (document == null)
            {
                throw new System.ApplicationException(_translate.GetValue("فاکتور پیدا نشد"));
            }

            // The whole header is rebuilt from the request, with the issuer and issue time reset
            // to the current user and now.
            var entity = new FactorHeaderBase(
                serial: request.Serial.Value,
                fiscalYear: request.FiscalYear,
                stateInOut: (int)request.DocumentType.StateInOut,
                date: request.Date,
                time: request.Time,
                currencyTypeCode: request.CurrencyType.Code,
                currencyRate: request.CurrencyRate,
                correspondentCode: request.Correspondent.Code,
                referenceCode: request.ReferenceCode,
                number: request.Number,
                isQtyRegistration: request.IsQtyRegistration,
                summary: request.Summary,
                marketerCode: request.MarketerCode,
                productDeliveryAddress: request.ProductDeliveryAddress,
                correspondentTitle: request.CorrespondentTitle,
                correspondentTel: request.CorrespondentTel,
                issuerCode: _tokenHelper.LoginInfo.UserCode.ToInt(),
                issuanceDateTime: DateTime.Now,
                roundAmount: request.RoundAmount,
                roundAmountBase: request.RoundAmountBase
            );


            // Each request item becomes a row through AddItem. A null item store code falls back
            // to the header's store. Modifier names are joined with commas, and a null or empty
            // list gives null. Example: modifiers "Large" and "Extra" give "Large,Extra".
            foreach (FactorItemParamDto item in request.Items)
            {
                var factorItem = entity.AddItem(
                                                item.Product.Code,
                                                item.Product.PropertyCode,
                                                item.ProductSerialNumber,
                                                item.ProductExpireDate,
                                                item.ProductTrackingCode,
                                                item.ProductTrackingDate,
                                                item.Product.TrackingState,
                                                item.UnitCode,
                                                item.Qty,
                                                item.QtyInMainUnit,
                                                item.SumPrice,
                                                item.Discount,
                                                item.Tax,
                                                item.Toll,
                                                item.Index,
                                                item.BaseCode,
                                                item.StoreCode ?? request.Store.Code,
                                                item.Summary,
                                                item.Code,
                                                item.Product.Name,
                                                item.Modifiers == null || !item.Modifiers.Any() ? null : item.Modifiers.Select(x => x.Name).Join(","),
                                                item.SummeryRiz01
                                            );

                // A null Modifiers list is skipped. Otherwise each modifier is attached to the row
                // with its code and price, alongside the joined names passed above.
                if (item.Modifiers != null)
                {
                    foreach (var modifier in item.Modifiers)
                    {
                        factorItem.AddModifier(modifier.Code, modifier.Price);
                    }
                }


            }

            // The save comes before the canceled-state change and the robot step, so the header
            // query in the robot step reads the updated invoice.
            await unitOfWork.BaseFactorRepository.UpdateAsync(entity);

            // A null flag counts as false, so the canceled state is cleared only when explicitly
            // requested.
            if (request.IsReturnFromCanceled.ToBool(false))
            {
                await unitOfWork.BaseFactorRepository.UpdateCanceledStateAsync(request.Serial.Value, request.FiscalYear, false);

            }

            // The robot runs only when the flag is set. entity.Serial is the same value as
            // request.Serial.Value.
            if (request.IsExecuteValtelixRobot)
            {
                await ExecuteValtelixRobotAsync(request, issuerUserCode, entity.Serial);
            }

            // Reaching here always returns Data true; every failure path above throws instead.
            return new()
            {
                Data = true,
                Message = _translate.GetValue("ویرایش فاکتور با موفقیت انجام شد")
            };
        }

        /// <summary>
        /// Starts the user tasks configured for the invoice's document type, passing invoice
        /// details as the robot model.
        /// </summary>
        private async Task ExecuteValtelixRobotAsync(UpdateFactorCommand request, int issuerUserCode, long serial)
        {

            // SaleSystemCode 5 returns here, so the POSFactor branch below never runs through this
            // path.
            if (request.SaleSystemCode == 5)
            {
                return;
            }


            // SaveFactor serves as the "no trigger" value and is checked again before any task
            // work.
            UserTaskTriggerType triggerType = UserTaskTriggerType.SaveFactor;

            // Parent codes other than 1, 2, 10 and 13 keep SaveFactor, which skips task execution.
            switch (request.DocumentType.ParentCode)
            {
                case 1:
                    {
                        triggerType = request.SaleSystemCode != 5 ? UserTaskTriggerType.SaleFactor : UserTaskTriggerType.POSFactor;
                    }
                    break;

                // Parent codes 2, 10 and 13 each map directly to one trigger type, with no extra
                // condition.
                case 2:
                    {
                        triggerType = UserTaskTriggerType.PurchaseFactor;
                    }
                    break;

                case 10:
                    {
                        triggerType = UserTaskTriggerType.IssuanceWarehouseDocument;
                    }
                    break;

                case 13:
                    {
                        triggerType = UserTaskTriggerType.BuildUp;
                    }
                    break;
            }

            if (triggerType != UserTaskTriggerType.SaveFactor)
            {
                // This unit of work serves the store lookup, the sale model lookup and the hall
                // lookup below.
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

                // Balance sign drives the label: positive is debtor, negative creditor, zero shows
                // "0". Example: -1500 gives "1500 <currency> بستانکار".
                var remainedResult = await _mediator.Send(new GetCorrespondentBalanceQuery { Code = request.Correspondent.Code });
                // The balance is numeric; its sign and magnitude are turned into the
                // AccountBalance text further down.
                var remained = remainedResult.Data;

                // The header is re-read after UpdateAsync so totals such as SumNetPrice reflect
                // the saved items.
                var documentResult = await _mediator.Send(new GetFactorHeaderQuery { Serial = serial, FiscalYear = request.FiscalYear });
                var factor = documentResult.Data;

                // The flag stays 0 for every trigger except POSFactor, which sets it to 1.
                int isAutoPrintStore = 0;

                // Store codes are joined with commas into the Stores entry.
                var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(serial, request.FiscalYear);
                if (triggerType == UserTaskTriggerType.POSFactor)
                {
                    isAutoPrintStore = 1;

                    // These values are fetched but not placed in the robot model.
                    var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(serial, request.FiscalYear);

                    var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(serial, request.FiscalYear);

                }

                // The model is a list holding one dictionary. CorrespondentName comes from the
                // header's CorrespondentTitle, Amount from SumNetPrice, and CurrentDateTime is the
                // current time formatted by GetSystemDate.
                var robotModel = new List<Dictionary<string, object>>{
                    new Dictionary<string, object> {
                        {"FiscalYear" , request.FiscalYear},
                        {"Serial" , serial},
                        {"CorrespondentName" , factor.CorrespondentTitle},
                        {"Summary" , factor.Summary},
                        {"CorrespondentCode" , factor.CorrespondentCode},
                        {"CorrespondentMobileNo" , factor.CorrespondentTel},
                        {"Amount" , factor.SumNetPrice},
                        {"DocumentDateLocal" , factor.DateLocal},
                        {"CurrentDateTime" , DateTime.Now.GetSystemDate() },
                        {"AccountBalance", remained == 0 ? "0": Math.Abs(remained) + " " +  _tokenHelper.LoginInfo.BaseCurrencyName + " " + (remained > 0 ? "بدهکار" : "بستانکار") },
                        {"Stores", stores.Join(",")},
                        {"IsAutoPrintStore", isAutoPrintStore}
                    }
                };

                // The command receives the trigger, the issuing user and the model. Its response
                // is not inspected, so a task failure that returns rather than throws does not
                // change the success result.
                await _mediator.Send(new ExecuteOnEventUserTaskCommand
                {
                    TriggerType = triggerType,
                    EventUserCode = issuerUserCode,
                    RobotModel = robotModel,
                });
            }
        }
    }

}
