/*
 * Declares an internal class with no members in Model.Reports, usable only inside this assembly.
 */
namespace Model.Reports
{
    class ClientArea
    {
    }
}
