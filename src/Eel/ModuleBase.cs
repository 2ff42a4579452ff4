/*
 * Abstract base for modules, each of which must implement Clear.
 */
namespace Eel
{
    public abstract class ModuleBase
    {
        public abstract void Clear();
    }
}
