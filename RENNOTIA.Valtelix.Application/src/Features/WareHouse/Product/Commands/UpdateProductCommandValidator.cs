/*
 * Validates product edits. The Code must be present and positive before any other rule runs. Once
 * it passes, the shared ProductCommandValidator rules apply. One async rule then checks the Id is
 * unique and that changed units, removed units and removed property values are not used in
 * warehouse documents, formulas or discounts. It also checks that the tracking state still matches
 * documents that use it. A separate rule rejects duplicate barcodes.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands
{
    public sealed class UpdateProductCommandValidator : AbstractValidator<UpdateProductCommand>
    {
        public UpdateProductCommandValidator(IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            IConfiguration configuration)
        {
            // The unit of work is fetched once, in the constructor, and captured by the async
            // rules below.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            #region Validations
            // With CascadeMode.Stop, a null Code reports one failure instead of two.
            // DependentRules run only after both Code checks pass.
            RuleFor(p => p.Code)
                .Cascade(CascadeMode.Stop)
                .NotNull().WithMessage(translate.GetValue("کد کالا وارد نشده است"))
                .GreaterThan(0).WithMessage(translate.GetValue("کد کالا وارد نشده است"))
                .DependentRules(() =>
                {
                    Include(new ProductCommandValidator(unitOfWorkContext, translate, configuration));
                    RuleFor(p => p).CustomAsync(async (request, context, token) =>
                    {

                        // Uniqueness of the Id is checked against other products, with the
                        // product's own Code passed in.
                        if (!await unitOfWork.ProductRepository.IsUniqueIdAsync(request.Id, request.Code))
                            context.AddFailure(translate.GetValue("شناسه کالا تکراری است"));


                        if (await unitOfWork.WareHouseDocumentRepository.HasLinkedProductMainUnit(request.Code, request.UnitCode))
                            context.AddFailure(translate.ProductUnitUsedInTheSaleBuyDocument_EditOrDeleteImpossible);
                        // The formula and factor checks run only when the stored main unit differs
                        // from the requested one.
                        if (await unitOfWork.ProductRepository.GetMainUnit(request.Code) != request.UnitCode)
                        {
                            if (await unitOfWork.FormulaRepository.HasLinkProductAsync(request.Code))
                                context.AddFailure(translate.GetValue("کالا در فرمول تولید استفاده شده است امکان ویرایش واحد اصلی وجود ندارد"));

                            if (await unitOfWork.BaseFactorRepository.HasLinkProductAsync(request.Code))
                                context.AddFailure(translate.GetValue("کالا در اسناد خرید و فروش یا انبار استفاده شده است امکان ویرایش واحد اصلی وجود ندارد"));
                        }

                        // These are the secondary unit codes the request keeps. The repository
                        // returns units to report, and each one adds its own failure.
                        var units = request.SecondaryUnits?.Select(x => x.Code) ?? [];
                        var linkedSecondaryUnits = await unitOfWork.WareHouseDocumentRepository.GetLinkedDeletedProductSecondaryUnits(request.Code, units);
                        linkedSecondaryUnits?.ToList().ForEach(x =>
                        {
                            context.AddFailure(string.Format(translate.Format_Subunit_UsedInTheSaleBuyDocument_DeleteImpossible, x));
                        });

                        // The main unit is appended, so it is checked against formulas together
                        // with the secondary units.
                        var linkedUnits = await unitOfWork.FormulaRepository.GetLinkedDeletedProductUnits(request.Code, units.Append(request.UnitCode));
                        linkedUnits?.ToList().ForEach(x =>
                        {
                            context.AddFailure(string.Format(translate.GetValue("واحد {0} در فرمول تولید استفاده شده است امکان حذف آن وجود ندارد"), x));
                        });

                        var detailLinkUnits = await unitOfWork.FormulaRepository.GetDetailLinkedDeletedProductUnits(request.Code, units.Append(request.UnitCode));
                        detailLinkUnits?.ToList().ForEach(x =>
                        {
                            context.AddFailure(string.Format(translate.GetValue("واحد {0} در ریز فرمول تولید استفاده شده است امکان حذف آن وجود ندارد"), x));
                        });

                        // Only property values that carry a Code are passed. Values without a Code
                        // are not checked against documents or discounts.
                        var propertiesCode = request.PropertyValues?.Where(x => x.Code.HasValue).Select(x => x.Code!.Value) ?? [];
                        var linkedProductProperty = await unitOfWork.WareHouseDocumentRepository.GetLinkedDeletedProductProperties(request.Code, propertiesCode);
                        linkedProductProperty?.ToList().ForEach(x =>
                        {
                            context.AddFailure(string.Format(translate.Format_Product_UsedInTheSaleBuyDocument_DeleteImpossible, x));
                        });

                        var linkedProductEntryDiscount = await unitOfWork.DiscountRepository.GetLinkedDeletedProductProperties(request.Code, propertiesCode);
                        linkedProductEntryDiscount?.ToList().ForEach(x =>
                        {
                            context.AddFailure(string.Format(translate.ProductUsedInDiscountList_EditOrDeleteImpossible, x));
                        });

                        var linkedProductTrackingState = await unitOfWork.WareHouseDocumentRepository.GetLinkedProductTrackingState(request.Code);
                        // A stored value of "-1" or an empty value means no document tracking
                        // state, so the comparison is skipped.
                        if (linkedProductTrackingState.IsNotEmpty() && linkedProductTrackingState != "-1")
                        {
                            // A null TrackingStates is replaced on the request object itself with
                            // a single None state before the comparison.
                            request.TrackingStates ??= [ProductTrackingState.None];
                            // Both sides are sorted before joining, so the order does not matter.
                            // Stored "3,1" and requested states 1 and 3 both become "1,3".
                            var trackingStateCode = linkedProductTrackingState.Split(",").Select(x => x.ToInt(-1)).OrderBy(t => t).Join(",");
                            var requestTrackingStateCode = request.TrackingStates.Select(x => x.ToInt(-1)).OrderBy(t => t).Join(",");
                            if (requestTrackingStateCode != trackingStateCode)
                                context.AddFailure(translate.ProductUsedInTheSaleBuyDocument_ChangeTrackingStatusImpossible);
                        }

                    });

                    // The barcode check runs only when the request has at least one barcode. Every
                    // duplicate the repository returns adds a separate failure.
                    When(a => a.Barcodes?.Count > 0, () => RuleFor(p => p).CustomAsync(async (request, context, token) =>
                    {
                        var duplicateBarcodes = await unitOfWork.ProductRepository.GetDuplicateBarcodes(request.Barcodes, request.Code);
                        foreach (var barcode in duplicateBarcodes)
                            context.AddFailure(string.Format(translate.GetValue("بارکد {0} تکراری است"), barcode));
                    }));

                });
            #endregion
        }
    }
}
