// Stands in for the VInspector editor library: inspector layout attributes, which do nothing at run time.
using System;

namespace VInspector
{
    /// <summary>Groups the following fields under a tab in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class TabAttribute : Attribute
    {
        public TabAttribute(string name) { }
    }
}
