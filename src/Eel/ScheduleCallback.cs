/*
 * Callback delegate that receives a single untyped object argument.
 */
namespace Eel
{
    public delegate void ScheduleCallback(object param);
}
