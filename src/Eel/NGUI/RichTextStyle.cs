/*
 * Rich-text style options; NORMAL is 0 and so the default value.
 */
namespace Eel.NGUI
{
    public enum RichTextStyle
    {
        NORMAL,
        TINY,
    }
}
