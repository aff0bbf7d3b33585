/*
 * Builds one accounting document per requested production order and writes its number back onto
 * that order. Four item sources are read from the order repository for each order. Production and
 * waste items become debit lines, and supply and cost items become credit lines. Each line's
 * account codes are resolved by sending a GetAccountQuery through the mediator. The lines go into
 * a CreateDocumentCommand dated and year-stamped from the order. The new document number is then
 * stored on the order and an Edit log entry is written.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands
{
    internal sealed partial class CreateOrderAccDocumentCommandHandler : IRequestHandler<CreateOrderAccDocumentCommand, BaseCommandResponse<long>>
    {
        public async Task<BaseCommandResponse<long>> Handle(CreateOrderAccDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _uow.GetUnitOfWork();

            // Overwritten on each loop pass, so the response carries the number from the last
            // order processed, or 0 when GetLitesAsync returns no orders.
            long accDocumentNumber = 0;


            // Collects each created document's message; they are joined with HTML line breaks for
            // the response.
            List<string> messages = [];
            // The false argument is passed to the repository as given. Only the Serial, RegDate
            // and FiscalYear of each returned order are used below.
            var orders = await unitOfWork.OrderRepository.GetLitesAsync(request.Serials, false);
            foreach (var order in orders)
            {
                // A new list is made for each order, so lines never carry over from one order's
                // document into the next.
                var articles = new List<DocumentItemParamDto>();

                var productions = await unitOfWork.OrderRepository.GetProductionDocumentItemsAsync(order.Serial);
                // A null result from any of the four item sources just contributes no lines.
                if (productions != null)
                    foreach (var item in productions)
                    {
                        // The inventory subsidiary code falls back to 0 through GetValueOrDefault
                        // when absent. The store code and the two correspondent detail codes are
                        // offered as fourth-level candidates. The query's Data supplies the four
                        // codes copied onto the line.
                        var accountParams = (await _mediator.Send(new GetAccountQuery
                        {
                            SubsidiaryAccountCode = item.InventorySubsidiaryAccountCode.GetValueOrDefault(),
                            FourthLevelAccountCodes = [item.StoreDetailAccountCode, item.CorrespondentDetailAccount, item.Correspondent2DetailAccount]
                        })).Data;

                        articles.Add(new DocumentItemParamDto
                        {
                            Account = new()
                            {
                                SubsidiaryCode = accountParams.SubsidiaryCode,
                                DetailCode = accountParams.DetailCode,
                                CostCenterCode = accountParams.CostCenterCode,
                                ProjectCode = accountParams.ProjectCode
                            },

                            Debit = item.SumPrice,
                            Credit = 0,
                            Summary = string.Format(_translate.GetValue(@"بابت سند تولید به شماره کارت {0}"),item.OrderNumber),
                        });
                    }
                
                var wastes = await unitOfWork.OrderRepository.GetWasteDocumentItemsAsync(order.Serial);
                if (wastes != null)
                    foreach (var item in wastes)
                    {
                        var accountParams = (await _mediator.Send(new GetAccountQuery
                        {
                            SubsidiaryAccountCode = item.InventorySubsidiaryAccountCode.GetValueOrDefault(),
                            FourthLevelAccountCodes = [item.StoreDetailAccountCode,item.CorrespondentDetailAccount,item.Correspondent2DetailAccount]
                        })).Data;
                        
                        // Waste lines follow the production pattern exactly and are also debits of
                        // SumPrice; only the summary text differs.
                        articles.Add(new DocumentItemParamDto
                        {
                            Account = new()
                            {
                                SubsidiaryCode = accountParams.SubsidiaryCode,
                                DetailCode = accountParams.DetailCode,
                                CostCenterCode = accountParams.CostCenterCode,
                                ProjectCode = accountParams.ProjectCode
                            },

                            Debit = item.SumPrice,
                            Credit = 0,
                            Summary = string.Format(_translate.GetValue(@"بابت اعلامیه تولید ضایعات به شماره کارت {0}"),item.OrderNumber),
                        });
                    }
                
                var supplies = await unitOfWork.OrderRepository.GetSupplyDocumentItemsAsync(order.Serial);
                if (supplies != null)
                    foreach (var item in supplies)
                    {
                        // Supply lines resolve against the prime-cost subsidiary and detail codes
                        // instead of the inventory ones, and they are posted as credits.
                        var accountParams = (await _mediator.Send(new GetAccountQuery
                        {
                            SubsidiaryAccountCode = item.PrimeCostSubsidiaryAccountCode.GetValueOrDefault(),
                            DetailAccountCode = item.PrimeCostDetailAccountCode,
                            FourthLevelAccountCodes = [item.StoreDetailAccountCode, item.CorrespondentDetailAccount, item.Correspondent2DetailAccount]
                        })).Data;

                        articles.Add(new DocumentItemParamDto
                        {
                            Account = new()
                            {
                                SubsidiaryCode = accountParams.SubsidiaryCode,
                                DetailCode = accountParams.DetailCode,
                                CostCenterCode = accountParams.CostCenterCode,
                                ProjectCode = accountParams.ProjectCode
                            },

                            Debit = 0,
                            Credit = item.SumPrice,
                            Summary = string.Format(_translate.GetValue(@"بابت مصرف تولید به شماره کارت {0}"),item.OrderNumber),
                        });
                    }

                // The call is awaited first and returns a ResultSet, so .Result here is that set's
                // item list, not a blocking Task access. Null is passed for the filter and sort
                // parameters, and the page argument is omitted.
                var costs =(await unitOfWork.OrderRepository.GetAllCostAsync(order.Serial,null,null)).Result;
                if (costs != null)
                    foreach (var item in costs)
                    {
                        // Cost lines take all four account levels from the cost type itself and
                        // offer only the store detail code as a fourth-level candidate. They
                        // credit item.Amount rather than a SumPrice.
                        var accountParams = (await _mediator.Send(new GetAccountQuery
                        {
                            SubsidiaryAccountCode = item.CostTypeSubsidiaryAccountCode.GetValueOrDefault(),
                            DetailAccountCode = item.CostTypeDetailAccountCode,
                            CostCenterAccountCode = item.CostTypeCostCenterAccountCode,
                            ProjectAccountCode = item.CostTypeProjectAccountCode,
                            FourthLevelAccountCodes = [ item.StoreDetailAccountCode ]
                        })).Data;

                        articles.Add(new DocumentItemParamDto
                        {
                            Account = new()
                            {
                                SubsidiaryCode = accountParams.SubsidiaryCode,
                                DetailCode = accountParams.DetailCode,
                                CostCenterCode = accountParams.CostCenterCode,
                                ProjectCode = accountParams.ProjectCode
                            },

                            Debit = 0,
                            Credit = item.Amount,
                            Summary = string.Format(_translate.GetValue(@"بابت هزینه {0} به شماره کارت {1}"),item.CostTypeName,item.OrderNumber),
                        });

                    }

                // The command is first awaited through WithNextNumbersAsync, and the command it
                // returns is what gets sent. An order with no item lines still leads to a send
                // with an empty Items list.
                var results = await _mediator.Send(await new CreateDocumentCommand
                {
                    IssuerSystem = SystemModule.Production,
                    Date = order.RegDate,
                    FiscalYear = order.FiscalYear,
                    Items = articles,
                    Summary = _translate.GetValue("صادر شده از سیستم تولید")
                }.WithNextNumbersAsync(_mediator, cancellationToken),cancellationToken);

                // This must run after the send, because results.Data is the new document number
                // written onto the order and into accDocumentNumber.
                await unitOfWork.OrderRepository.UpdateAccDocumentNumberAsync(order.Serial, results.Data);
                await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ثبت سند حسابداری کارت تولید"), "Edit", order.Serial.ToString());

                accDocumentNumber = results.Data;
                messages.Add(results.Message);

            }

            return new BaseCommandResponse<long>
            {
                Data = accDocumentNumber,
                Message = messages.Join("<br />")
            };
        }
    }
}
