using AutoMapper;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Utils.TextExtensions;


namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands
{

    public sealed partial class CreateProductCommandValidator : AbstractValidator<CreateProductCommand>
    {
        public CreateProductCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, Microsoft.Extensions.Configuration.IConfiguration configuration)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(p => p.Id).MustAsync(async (id, token) => await unitOfWork.ProductRepository.IsUniqueIdAsync(id.ToStringEmpty())).WithMessage(translate.GetValue("شناسه کالا تکراری است"));

            When(a => a.Barcodes?.Count > 0, () =>
            {
                RuleFor(p => p.Barcodes).CustomAsync(async (barcodes, context, token) =>
                {
                    var duplicates = await unitOfWork.ProductRepository.GetDuplicateBarcodes(barcodes);
                    foreach (var item in duplicates)
                    {
                        context.AddFailure(string.Format(translate.GetValue("بارکد {0} تکراری است"), item));
                    }
                });
            });

            Include(new ProductCommandValidator(unitOfWorkContext, translate, configuration));
        }
    }
}
