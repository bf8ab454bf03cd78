// Stand-in for the Unity editor's namespaces (UnityEditor, UnityEditor.Callbacks) that an editor
// script names in its using directives. There is no editor here; these only make the names exist.
using System;

namespace UnityEditor
{
    public static class EditorApplication { }
}

namespace UnityEditor.Callbacks
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PostProcessBuildAttribute : Attribute { }
}
