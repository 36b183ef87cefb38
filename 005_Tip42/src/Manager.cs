/*
 * Employee subtype that adds no members and only inherits Name.
 */
namespace Tip42
{
    class Manager : Employee
    {
    }
}
