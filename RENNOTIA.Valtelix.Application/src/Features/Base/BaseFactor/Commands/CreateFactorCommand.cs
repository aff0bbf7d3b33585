using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using Microsoft.IdentityModel.Tokens;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

/// <summary>
/// Carries the invoice fields from FactorParamDto plus creation options.
/// </summary>
public class CreateFactorCommand : FactorParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// New invoices are final unless the caller asks for a draft.
    /// </summary>
    public bool IsCertained { get; set; } = true;
    public decimal RoundValue { get; set; }
    public short? OrderingChannelCode { get; set; }
    public short? SaleModelCode { get; set; }

    /// <summary>
    /// Optional extra values keyed by name; null when not supplied.
    /// </summary>
    public Dictionary<string, object>? RobotModel { get; set; }
}

/// <summary>
/// Completes a factor command that the program's own jobs build with only the document type's, the
/// correspondent's and the store's code and each row's product code (with its property code) or id:
/// the validator and the handler read them in full. What the caller already set stays.
/// </summary>
public static class FactorParamCompletion
{
    public static async Task<T> CompleteAsync<T>(this T command, IUnitOfWork unitOfWork) where T : FactorParamDto
    {
        if (command.DocumentType is { Code: > 0, Name: null })
            command.DocumentType = await unitOfWork.DocumentTypeRepository.GetAsync(command.DocumentType.Code) ?? command.DocumentType;
        if (command.Correspondent is { Code: > 0, Name: null })
            command.Correspondent = await unitOfWork.CorrespondentRepository.GetAsync(command.Correspondent.Code, false) ?? command.Correspondent;
        if (command.Store is { Code: > 0, Name: null })
            command.Store = await unitOfWork.StoreRepository.GetAsync(command.Store.Code) ?? command.Store;

        // Rows built lazily are made once here, so that what is filled stays on the rows sent.
        command.Items = command.Items?.ToList()!;
        foreach (FactorItemParamDto item in command.Items ?? [])
        {
            FactorItemProductParamDto? product = item.Product;
            if (product == null || product.Name != null) continue;
            if (product.Code <= 0 && product.Id.IsNotEmpty())
                product.Code = await unitOfWork.ProductRepository.GetProductCodeAsync(product.Id!);
            var lite = await unitOfWork.ProductRepository.GetLiteAsync(product.Code, product.PropertyCode);
            if (lite == null) continue;
            product.Id ??= lite.Id;
            product.Name = lite.Name;
            product.UnitCode = product.UnitCode > 0 ? product.UnitCode : lite.UnitCode;
            product.IsServices = lite.IsServices;
            product.CanSale = lite.CanSale;
            product.CanReturn = lite.CanReturn;
            product.TrackingState ??= lite.TrackingStates;
        }

        return command;
    }
}
