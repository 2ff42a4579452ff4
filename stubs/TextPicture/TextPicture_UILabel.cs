// Stand-in for the third-party NGUI rich-text label TextPicture_UILabel: an NGUI label whose text
// may name pictures. It holds the text as a UILabel does; nothing is drawn.

/// <summary>A label that shows text with pictures in it.</summary>
public class TextPicture_UILabel : UILabel
{
}
