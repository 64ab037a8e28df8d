/// <summary>
/// 4v4 击杀提示
/// </summary>
public class Tipdata
{
    public string jishazhe;
    public ETeam jishateam;
    public string beijisha;
    public ETeam beijishateam;
    public E_WeaponType weapon;
}
