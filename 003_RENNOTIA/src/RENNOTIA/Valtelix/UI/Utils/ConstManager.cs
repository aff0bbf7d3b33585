using System.ComponentModel.DataAnnotations;
using System.Reflection;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.UI.Models;

namespace RENNOTIA.Valtelix.UI.Utils;

/// <summary>
/// Fixed values of the UI: the folders that hold product images and users' pictures and
/// signatures, and the list of parent document types.
/// </summary>
public static class ConstManager
{
    /// <summary>
    /// Product images, relative to the site root; each image is named by the product id (id.jpg).
    /// </summary>
    public static string ProductImageFolderPath => "Images/Product";

    /// <summary>
    /// Folder on disk of the users' picture thumbnails; each file is named by the user code.
    /// </summary>
    public static string UserImageFolderPhysicallyAddress =>
        Path.Combine(ContextManager.WebRootPath ?? string.Empty, "Images", "User");

    /// <summary>
    /// Folder on disk of the users' signatures; each file is named by the user code.
    /// </summary>
    public static string UserSignFolderPhysicallyAddress =>
        Path.Combine(ContextManager.WebRootPath ?? string.Empty, "Images", "UserSign");

    /// <summary>
    /// Every parent document type with its translated name. The sale system's parents (those of
    /// SaleDocumentTypeParent: sale, purchase, their returns and pre-invoice) are marked
    /// IsSaleDocument; the others belong to the store.
    /// </summary>
    public static List<DocumentTypeAccessModel> DocumentTypeParentList(ITranslate translate)
    {
        return Enum.GetValues<EnumManager.DocumentTypeParentCode>()
            .Select(parent => new DocumentTypeAccessModel
            {
                Code = (long)parent,
                Name = translate.GetValue(typeof(EnumManager.DocumentTypeParentCode)
                           .GetField(parent.ToString())?
                           .GetCustomAttribute<DisplayAttribute>()?.Name ?? parent.ToString()),
                IsSaleDocument = Enum.IsDefined(typeof(SaleDocumentTypeParent), (int)parent),
                DocumentTypeParentCode = parent
            })
            .ToList();
    }
}
