/// <summary>
/// 单个对战角色的战斗信息
/// </summary>
public class FightInfo : FightInfoBase
{
    /// <summary>
    /// Delegates to the base class's parameterless constructor.
    /// </summary>
    public FightInfo():base(){}
    /// <summary>
    /// Forwards both arguments unchanged to the base constructor.
    /// </summary>
    public FightInfo(int userId, string playerName):base(userId,playerName){}
}
