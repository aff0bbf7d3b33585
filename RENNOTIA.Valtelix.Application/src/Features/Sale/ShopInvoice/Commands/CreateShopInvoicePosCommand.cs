/*
 * Defines the MediatR request for a POS shop invoice, which carries the ShopInvoicePosParamDto
 * fields and answers with a long inside a BaseCommandResponse, together with its validator and
 * mapping setup. The validator checks asynchronously, through repositories taken from the unit of
 * work, that the correspondent code is present and exists and that the product code of every item
 * exists. The Mapster profile holds no rules, and the custom mapper registers a bare config from
 * the command to its response type with no reports.
 */
using FluentValidation;
using Mapster;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices.IReports;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.Container.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

/// <summary>
/// POS cash-desk invoice. The store, shopping center and desk all come from the current cash desk,
/// not from the request.
/// </summary>
public class CreateShopInvoicePosCommand : ShopInvoicePosParamDto, IRequest<BaseCommandResponse<long>>
{

}

public class CreateShopInvoicePosCommandValidator : AbstractValidator<CreateShopInvoicePosCommand>
{
    public CreateShopInvoicePosCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {

        // Cascade Stop means an empty code fails with the first message only, and the repository
        // lookup is not run for it.
        _ = RuleFor(x => x.CorrespondentCode)
              .Cascade(CascadeMode.Stop)
              .NotEmpty().WithMessage(translate.GetValue("پارامتر «طرف حساب» نامعتبر است"))
              .MustAsync(async (r, CorrespondentCode, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.IsExiteAsync(CorrespondentCode, cancellationToken))
              .WithMessage(translate.GetValue("طرف حساب تعریف نشده است"));


        // This validator checks only the correspondent and the products. The store and document
        // type come from server state.
        _ = RuleForEach(x => x.Items)
              .MustAsync(async (r, ProductCode, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().ProductRepository
                              .IsExiteAsync(ProductCode.ProductCode, cancellationToken))
              .WithMessage(translate.GetValue("کالا تعریف نشده است"));
    }
}


internal class CreateShopInvoicePosCommandProfile : MapsterProfile
{
    public CreateShopInvoicePosCommandProfile()
    {

    }
}

public class CreateShopInvoicePosCommandCustomMapper(IConfiguration configuration, IReportRunnerService reportRunnerService)
    : MapsterTypeAdapterConfigurationHandler<CreateShopInvoicePosCommand, BaseCommandResponse<long>>(configuration, reportRunnerService)
{
    /// <summary>
    /// Because the property is expression-bodied, NewConfig runs on every read and starts fresh
    /// settings for this type pair, with no member rules added.
    /// </summary>
    public override TypeAdapterConfig Configurations => TypeAdapterConfig<CreateShopInvoicePosCommand, BaseCommandResponse<long>>
              .NewConfig().Config;

    /// <summary>
    /// Returns null, so this command supplies no report configurations.
    /// </summary>
    protected override IEnumerable<ReportConfig>? BuildReports() => null;
}
