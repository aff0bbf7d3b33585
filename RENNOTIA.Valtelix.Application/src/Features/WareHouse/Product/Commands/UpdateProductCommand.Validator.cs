/*
 * Validates a product update with FluentValidation. Code must be non-null and greater than zero,
 * and only then do the dependent rules run. Those rules include the shared ProductCommandValidator
 * and async repository checks: Id uniqueness, a main unit used by warehouse documents, secondary
 * units, property values, and discount links on items the request leaves out, a tracking-state
 * change on a product used in documents, and duplicate barcodes. The tracking-state check also
 * writes a default into the request when TrackingStates is null.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands
{
    public sealed class UpdateProductCommandValidator : AbstractValidator<UpdateProductCommand>
    {
        public UpdateProductCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IConfiguration configuration)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // CascadeMode.Stop ends the chain at the first failing check. DependentRules run only
            // when Code passes, so the repository queries below never run for a null or zero code.
            RuleFor(p => p.Code).Cascade(CascadeMode.Stop).NotNull()
                .WithMessage(translate.GetValue("کد کالا وارد نشده است")).GreaterThan(0)
                .WithMessage(translate.GetValue("کد کالا وارد نشده است")).DependentRules(() =>
                {
                    Include(new ProductCommandValidator(unitOfWorkContext, translate, configuration));
                    RuleFor(p => p).CustomAsync(async (request, context, token) =>
                    {
                        // Both the Id and the product's own Code go to the repository; a false
                        // result adds a failure.
                        if (!(await unitOfWork.ProductRepository.IsUniqueIdAsync(request.Id, request.Code)))
                        {
                            context.AddFailure(translate.GetValue("شناسه کالا تکراری است"));
                        }

                        if (await unitOfWork.WareHouseDocumentRepository.HasLinkedProductMainUnit(request.Code, request.UnitCode))
                        {
                            context.AddFailure(translate.ProductUnitUsedInTheSaleBuyDocument_EditOrDeleteImpossible);
                        }

                        // The codes of the secondary units being kept are sent, with an empty list
                        // when SecondaryUnits is null. Each value the repository returns is
                        // formatted into its own failure message.
                        var unitsCode = request.SecondaryUnits?.Select(x => x.Code) ?? [];
                        var linkedDeletedSecondaryUnits = await unitOfWork.WareHouseDocumentRepository.GetLinkedDeletedProductSecondaryUnits(request.Code, unitsCode);
                        linkedDeletedSecondaryUnits?.ToList().ForEach(x =>
                        {
                            context.AddFailure(string.Format(translate.Format_Subunit_UsedInTheSaleBuyDocument_DeleteImpossible, x));
                        });

                        // Property values without a Code are left out of the list. The same list
                        // is checked against warehouse documents and then against discounts.
                        var propertiesCode = request.PropertyValues?.Where(x => x.Code.HasValue).Select(x => x.Code!.Value) ?? [];
                        var linkedDeletedProperties = await unitOfWork.WareHouseDocumentRepository.GetLinkedDeletedProductProperties(request.Code, propertiesCode);
                        linkedDeletedProperties?.ToList().ForEach(x =>
                        {
                            context.AddFailure(string.Format(translate.Format_Product_UsedInTheSaleBuyDocument_DeleteImpossible, x));
                        });

                        var linkedDeletedPropertiesOnDiscount = await unitOfWork.DiscountRepository.GetLinkedDeletedProductProperties(request.Code, propertiesCode);
                        linkedDeletedPropertiesOnDiscount?.ToList().ForEach(x =>
                        {
                            context.AddFailure(string.Format(translate.ProductUsedInDiscountList_EditOrDeleteImpossible, x));
                        });

                        var linkedProductTrackingState = await unitOfWork.WareHouseDocumentRepository.GetLinkedProductTrackingState(request.Code);
                        // Runs only when the stored tracking state is non-empty and not "-1". Both
                        // sides are sorted before joining, so stored "3,1" and a requested [1, 3]
                        // both become "1,3" and pass.
                        if (linkedProductTrackingState.IsNotEmpty() && linkedProductTrackingState != "-1")
                        {
                            var originalTrackingState = linkedProductTrackingState.Split(",").Select(x => x.ToInt()).OrderBy(t => t).Join(",");
                            // This assignment changes the request itself, so the handler later
                            // receives [None] and not null.
                            request.TrackingStates ??= [Enums.ProductTrackingState.None];
                            var currentTrackingState = request.TrackingStates.Select(x => x.ToInt()).OrderBy(t => t).Join(",");
                            if (currentTrackingState != originalTrackingState)
                            {
                                context.AddFailure(translate.ProductUsedInTheSaleBuyDocument_ChangeTrackingStatusImpossible);
                            }
                        }
                    });

                    // A null Barcodes list makes Count null and the comparison false, so the
                    // duplicate check is skipped.
                    When(a => a.Barcodes?.Count > 0, () =>
                    {
                        RuleFor(p => p).CustomAsync(async (request, context, token) =>
                        {
                            var duplicateBarcodes = await unitOfWork.ProductRepository.GetDuplicateBarcodes(request.Barcodes, request.Code);
                            foreach (var duplicateBarcode in duplicateBarcodes)
                            {
                                context.AddFailure(string.Format(translate.GetValue("بارکد {0} تکراری است"), duplicateBarcode));
                            }
                        });
                    });
                });
        }
    }
}
