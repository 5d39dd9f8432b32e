/*
 * Declares an empty internal class, visible only within this assembly.
 */
namespace Cabinet.Portable
{
    internal class clsLookup
    {
    }
}
