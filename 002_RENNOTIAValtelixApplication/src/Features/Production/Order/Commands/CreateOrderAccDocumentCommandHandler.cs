using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands
{
    /// <summary>
    /// Posts one voucher per selected order. Finished output and waste go on the debit side;
    /// consumed materials and order costs go on the credit side. Each voucher is posted before the
    /// next order is read.
    /// </summary>
    internal sealed class CreateOrderAccDocumentCommandHandler : IRequestHandler<CreateOrderAccDocumentCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _uow;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;

        public CreateOrderAccDocumentCommandHandler(
          IUnitOfWorkContext unitOfWorkContext,
          IMediator mediator,
          ITranslate translate)
        {
            _uow = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateOrderAccDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _uow.GetUnitOfWork();
            // Holds the last posted voucher number. It stays 0 when no order matches the serials.
            long accDocumentNumber = 0;
            var messages = new List<string>();
            var orders = await unitOfWork.OrderRepository.GetLitesAsync(request.Serials);
            foreach (var order in orders)
            {
                // The list is rebuilt per order, so lines never carry over between vouchers.
                var articles = new List<DocumentItemParamDto>();

                var productionDocumentItems = await unitOfWork.OrderRepository.GetProductionDocumentItemsAsync(order.Serial);
                // A null list skips this section, and the voucher is built from the remaining
                // sections.
                if (productionDocumentItems != null)
                    foreach (var item in productionDocumentItems)
                    {
                        // A null inventory subsidiary code is sent as 0. The store and both
                        // correspondent detail codes are all passed as fourth-level candidates.
                        var itemAccountInfo = (await _mediator.Send(new GetAccountQuery { SubsidiaryAccountCode = item.InventorySubsidiaryAccountCode ?? 0, FourthLevelAccountCodes = [item.StoreDetailAccountCode, item.CorrespondentDetailAccount, item.Correspondent2DetailAccount] })).Data;
                        articles.Add(
                            new DocumentItemParamDto()
                            {
                                Account = new()
                                {
                                    SubsidiaryCode = itemAccountInfo.SubsidiaryCode,
                                    DetailCode = itemAccountInfo.DetailCode,
                                    CostCenterCode = itemAccountInfo.CostCenterCode,
                                    ProjectCode = itemAccountInfo.ProjectCode,
                                },
                                Debit = item.SumPrice,
                                Credit = 0,
                                Summary = string.Format(_translate.GetValue("بابت سند تولید به شماره کارت {0}"), item.OrderNumber),
                            });
                    }

                var wasteDocumentItems = await unitOfWork.OrderRepository.GetWasteDocumentItemsAsync(order.Serial);
                if (wasteDocumentItems != null)
                    foreach (var item in wasteDocumentItems)
                    {
                        var itemAccountInfo = (await _mediator.Send(new GetAccountQuery { SubsidiaryAccountCode = item.InventorySubsidiaryAccountCode ?? 0, FourthLevelAccountCodes = [item.StoreDetailAccountCode, item.CorrespondentDetailAccount, item.Correspondent2DetailAccount] })).Data;
                        articles.Add(
                            new DocumentItemParamDto()
                            {
                                Account = new()
                                {
                                    SubsidiaryCode = itemAccountInfo.SubsidiaryCode,
                                    DetailCode = itemAccountInfo.DetailCode,
                                    CostCenterCode = itemAccountInfo.CostCenterCode,
                                    ProjectCode = itemAccountInfo.ProjectCode,
                                },
                                Debit = item.SumPrice,
                                Credit = 0,
                                Summary = string.Format(_translate.GetValue("بابت اعلامیه تولید ضایعات به شماره کارت {0}"), item.OrderNumber),
                            });
                    }

                var supplyDocumentItems = await unitOfWork.OrderRepository.GetSupplyDocumentItemsAsync(order.Serial);
                if (supplyDocumentItems != null)
                    foreach (var item in supplyDocumentItems)
                    {
                        // Consumed materials resolve through the prime-cost subsidiary and detail
                        // accounts rather than inventory, and are credited.
                        var itemAccountInfo = (await _mediator.Send(new GetAccountQuery { SubsidiaryAccountCode = item.PrimeCostSubsidiaryAccountCode ?? 0, DetailAccountCode = item.PrimeCostDetailAccountCode, FourthLevelAccountCodes = [item.StoreDetailAccountCode, item.CorrespondentDetailAccount, item.Correspondent2DetailAccount] })).Data;
                        articles.Add(
                            new DocumentItemParamDto()
                            {
                                Account = new()
                                {
                                    SubsidiaryCode = itemAccountInfo.SubsidiaryCode,
                                    DetailCode = itemAccountInfo.DetailCode,
                                    CostCenterCode = itemAccountInfo.CostCenterCode,
                                    ProjectCode = itemAccountInfo.ProjectCode,
                                },
                                Debit = 0,
                                Credit = item.SumPrice,
                                Summary = string.Format(_translate.GetValue("بابت مصرف تولید به شماره کارت {0}"), item.OrderNumber),
                            });
                    }

                // The cost list is read from the repository response's Result property.
                var orderCosts = (await unitOfWork.OrderRepository.GetAllCostAsync(order.Serial)).Result;
                if (orderCosts != null)
                    foreach (var item in orderCosts)
                    {
                        // Cost lines supply cost-center and project codes directly and pass only
                        // the store detail code as fourth-level.
                        var itemAccountInfo = (await _mediator.Send(new GetAccountQuery { SubsidiaryAccountCode = item.CostTypeSubsidiaryAccountCode ?? 0, DetailAccountCode = item.CostTypeDetailAccountCode, CostCenterAccountCode = item.CostTypeCostCenterAccountCode, ProjectAccountCode = item.CostTypeProjectAccountCode, FourthLevelAccountCodes = [item.StoreDetailAccountCode] })).Data;
                        articles.Add(
                            new DocumentItemParamDto()
                            {
                                Account = new()
                                {
                                    SubsidiaryCode = itemAccountInfo.SubsidiaryCode,
                                    DetailCode = itemAccountInfo.DetailCode,
                                    CostCenterCode = itemAccountInfo.CostCenterCode,
                                    ProjectCode = itemAccountInfo.ProjectCode,
                                },
                                Debit = 0,
                                Credit = item.Amount,
                                Summary = string.Format(_translate.GetValue("بابت هزینه {0} به شماره کارت {1}"), item.CostTypeName, item.OrderNumber),
                            });
                    }

                // The voucher is dated with the order's registration date rather than the current
                // date.
                var response = await _mediator.Send(new CreateDocumentCommand
                {
                    IssuerSystem = SystemModule.ProductionManagement,
                    Date = order.RegDate,
                    Items = articles,
                    Summary = _translate.GetValue("صادر شده از سیستم تولید")
                }, cancellationToken);
                // The order keeps the returned voucher number. The log entry follows, so it is
                // written only after the voucher is posted.
                await unitOfWork.OrderRepository.UpdateAccDocumentNumberAsync(order.Serial, response.Data);
                await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ثبت سند حسابداری کارت تولید"), "Edit", order.Serial.ToString());
                accDocumentNumber = response.Data;
                messages.Add(response.Message);
            }

            // Data carries only the last order's voucher number. Messages are joined for HTML
            // display, e.g. two orders give "m1<br />m2".
            return new()
            {
                Data = accDocumentNumber,
                Message = messages.Join("<br />"),
            };
        }
    }
}
