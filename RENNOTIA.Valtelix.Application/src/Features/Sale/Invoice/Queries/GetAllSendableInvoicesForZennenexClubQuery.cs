/*
 * Builds the payload for syncing invoices to the club service. It reads the sendable invoices of
 * the current fiscal year, then attaches the menu categories with their products as sync DTOs on
 * that same invoice object, which becomes the response. The fiscal year comes from the login info,
 * or from the current date when there is no login. Every category and product gets a fresh random
 * row version on each call.
 */
using System.Security.Cryptography;
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.ProductAndCategory;
using RENNOTIA.Valtelix.Application.Utils;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;

public class GetAllSendableInvoicesForZennenexClubQuery :
  IRequest<BaseCommandResponse<InvoiceSyncWrapper>>;


internal sealed class GetAllSendableInvoicesForZennenexClubQueryHandler(
  IUnitOfWorkContext unitOfWorkContext,
  ITokenHelper tokenHelper
  ) : IRequestHandler<GetAllSendableInvoicesForZennenexClubQuery,
    BaseCommandResponse<InvoiceSyncWrapper>>
{
  private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
  private readonly ITokenHelper _tokenHelper = tokenHelper;

  public async Task<BaseCommandResponse<InvoiceSyncWrapper>> Handle(
      GetAllSendableInvoicesForZennenexClubQuery request,
      CancellationToken cancellationToken)
  {
    // The date fallback is used only when the token helper or its LoginInfo is null; the year is
    // then the text before the first '/' in the date from Tools.GetShamsiDate.
    short fiscalYear = _tokenHelper?.LoginInfo?.CurrentYear.ToShort() ??
                       Tools.GetShamsiDate(DateTime.Now).Split("/").First().ToShort();


    var uow = _unitOfWorkContext.GetUnitOfWork();
    var invoiceDtos = await uow
      .InvoiceRepository.GetAllSendableInvoices(fiscalYear);
    var categoriesWithProduct = await uow
      .MenuCategoryRepository.GetCategoriesWithProduct();

    // Rows are grouped by the code and name pair, so one code seen with two different names yields
    // two categories with the same Id.
    var categories = categoriesWithProduct
      .GroupBy(x => new
      {
        x.CategoryCode, x.CategoryName
      })
      .Select(category => new ProductCategorySyncDto
      {
        Id = (int)category.Key.CategoryCode,
        Name = category.Key.CategoryName,
        RowVersion = GenerateRowVersion(),
        ProductDtos = category
          .Where(x => x.ProductCode != 0) // جلوگیری از نام کتگوری با محصول نال
          .Select(x => new ProductSyncDto
          {
            Id = (int)x.ProductCode,
            Name = x.ProductName,
            RowVersion = GenerateRowVersion()
          })
          .ToList()
      }).ToList();

    invoiceDtos.ProductCategorySyncDtos = categories;

    return invoiceDtos;
  }

  /// <summary>
  /// Eight bytes from the cryptographic random generator, so values differ per call and are not
  /// derived from any stored row.
  /// </summary>
  private byte[] GenerateRowVersion()
  {
    var rowVersion = new byte[8];
    RandomNumberGenerator.Fill(rowVersion);
    return rowVersion;
  }
}
