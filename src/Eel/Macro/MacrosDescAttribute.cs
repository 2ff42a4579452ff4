using System;

namespace Eel.Macro
{
    /// <summary>
    /// Describes a scripting-define symbol and whether it is on by default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MacrosDescAttribute : Attribute
    {
        public string desc;
        public bool defaultOn;

        public MacrosDescAttribute(string desc, bool defaultOn)
        {
            this.desc = desc;
            this.defaultOn = defaultOn;
        }
    }
}
