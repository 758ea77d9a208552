/*
 * Declares an internal class with no members, visible only inside this assembly.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Model
{
    class RENDATIX_M_OrderHistoryView
    {
    }
}
