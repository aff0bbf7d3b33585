/*
 * Circle is 1 and Rectangle is 2; the default 0 names no shape.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Restaurant;

public enum HallTableShape
{
    Circle = 1,
    Rectangle = 2
}
