// Stand-in for the Malee reorderable-list editor package, which a script names with `using Malee;`
// only. One placeholder attribute so the namespace exists.
namespace Malee
{
    public class ReorderableAttribute : UnityEngine.PropertyAttribute { }
}
