/*
 * Codes are 1 and 24 to 28, each prefix having a license home and a cloud home.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Notify;

public enum NotifyCodeData
{
    GheyasWebLicenseHome = 1,
    GheyasWebCloudHome = 24,
    
    SafaroWebLicenseHome = 25,
    SafaroWebCloudHome = 26,

    MeldevikWebLicenseHome = 27,
    MeldevikWebCloudHome = 28
}
