/*
 * Marker attribute with no data that tags fields so a property drawer can find them.
 */
using UnityEngine;

namespace SubjectNerd.Utilities
{
  public class EditScriptableAttribute : PropertyAttribute
  {
  }
}
