/*
 * Reports whether the user limit is reached, the maximum allowed, the users online and the user's
 * name and admin flag; OnlineUsers starts empty, not null.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.User;

public class UserLoginLimitStatusDto
{
    public bool IsLimitReached { get; set; }
    public IEnumerable<OnlineUserModel> OnlineUsers { get; set; } = [];
    public string UserName { get; set; }
    public bool IsAdmin { get; set; }
    public int MaxAllowedUsers { get; set; }
}
