// Stand-in for the value type of xLua's NoGc sample (Examples/05_NoGc), which the sample's
// delegates in XLuaTestTypes.cs pass and return.
namespace XLuaTest
{
    public struct MyStruct
    {
        public int a;
        public int b;
    }
}
