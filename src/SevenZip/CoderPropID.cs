// Stand-in for the LZMA SDK's CoderPropID, the ids of the coder properties that
// ISetCoderProperties takes (ICoder.cs beside this file).
namespace SevenZip
{
    public enum CoderPropID
    {
        DefaultProp = 0,
        DictionarySize,
        UsedMemorySize,
        Order,
        BlockSize,
        PosStateBits,
        LitContextBits,
        LitPosBits,
        NumFastBytes,
        MatchFinder,
        MatchFinderCycles,
        NumPasses,
        Algorithm,
        NumThreads,
        EndMarker,
    }
}
