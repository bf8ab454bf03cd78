/*
 * Attribute used on arrays such as Roulette's to carry display options: an element header string
 * and the flags HeaderZeroIndex and ElementSingleLine.
 */
using UnityEngine;

namespace SubjectNerd.Utilities
{
  public class ReorderableAttribute : PropertyAttribute
  {
    public ReorderableAttribute()
    {
      ElementHeader = string.Empty;
      HeaderZeroIndex = false;
      ElementSingleLine = false;
    }
    
    /// <summary>
    /// The parameterless constructor sets HeaderZeroIndex to false, while this one defaults it to
    /// true, so [Reorderable] and [Reorderable("")] differ.
    /// </summary>
    public ReorderableAttribute(string headerString = "", bool isZeroIndex = true, bool isSingleLine = false)
    {
      ElementHeader = headerString;
      HeaderZeroIndex = isZeroIndex;
      ElementSingleLine = isSingleLine;
    }

    public string ElementHeader { get; protected set; }
    public bool HeaderZeroIndex { get; protected set; }
    public bool ElementSingleLine { get; protected set; }
  }
}
