namespace RENNOTIA.Valtelix.UI.Utils;

/// <summary>
/// Fixed values of the UI: the folders that hold product images and users' pictures and
/// signatures.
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
}
