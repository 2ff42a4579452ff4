/*
 * Kinds of command-line switch the parser distinguishes, from a bare flag to ones followed by a
 * minus, string or character.
 */
namespace SevenZip.CommandLineParser
{
    public enum SwitchType
    {
        Simple,
        PostMinus,
        LimitedPostString,
        UnLimitedPostString,
        PostChar,
    }
}
