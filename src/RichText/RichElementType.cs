/*
 * Kinds of rich-text element: text run, image, custom object, or line break.
 */
namespace RichText
{
    public enum RichElementType
    {
        Text,
        Image,
        Custom,
        Newline,
    }
}
