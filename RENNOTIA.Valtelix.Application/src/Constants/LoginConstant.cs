/*
 * Holds the key names CurrentYear and BranchCode as string constants.
 */
namespace RENNOTIA.Valtelix.Application.Constants
{
    public class LoginConstant
    {
        public const string CurrentYear = "CurrentYear";
        public const string BranchCode = "BranchCode";
    }
}
