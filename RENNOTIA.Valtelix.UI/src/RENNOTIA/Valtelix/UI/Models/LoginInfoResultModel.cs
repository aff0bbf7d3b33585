/*
 * Pairs a ResultModel with a LoginInfoModel; both start as new, non-null instances.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models;
public class LoginInfoResultModel
{
    public ResultModel Result { get; set; } = new();
    public LoginInfoModel LoginInfo { get; set; } = new();
}
