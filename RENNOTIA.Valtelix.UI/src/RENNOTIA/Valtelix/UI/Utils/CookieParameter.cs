/*
 * Holds fixed string constants, one per stored setting such as language, default serial or server
 * index, so every reader and writer of a setting uses the same key text.
 */
using Microsoft.AspNetCore.Http;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;

namespace RENNOTIA.Valtelix.UI.Utils;

public class CookieParameter
{
  /// <summary>
  /// Each value is the literal key text. Changing a string changes the key that all code using the
  /// constant reads and writes, so values saved under the old text are no longer found.
  /// </summary>
  public const string CHECK_COOKIE_ENABLE = "enable";
  public const string LANG = "lang";
  public const string ACCOUNTING_PRINT_AFTER = "accounting_print_after";
  public const string ACCOUNTING_STAY_IN_PAGE = "accounting_stay_in_page";
  public const string CODE_BANK_SHOP = "code_bank_shop";
  public const string FUND_PRINT_AFTER = "fund_print_after";
  public const string DEFAULT_SERIAL = "default_serial";
  public const string ROUTE_SERIAL = "route_serial";
  public const string SERVER_INDEX = "server_index";
  public const string LST_SHOP_CENTER = "lst_shop_center";
}
