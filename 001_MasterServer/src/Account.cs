/*
 * Holds the player's account state as a lazily created singleton: id, level and experience,
 * stamina, gold, name, avatar, skin data and server addresses. It also runs a dialog flow for
 * buying stamina with gold.
 */
using UnityEngine;
public class Account
{
    private static Account g_logMgr;
    
    private int m_playid = -1;
    public int m_playerlevel = 1;
    public int m_playercurexp = 0;
    public int m_curexp = 0;

    public int m_tili = 0;
    public int m_Limittili = 0;

    /// <summary>
    /// Field initializers run on the first getMe(), so the localized guest name is fetched at that
    /// moment.
    /// </summary>
    public string _PlayerName = LanguageManager.getMe().GetLanguage("游客", CommonConstants.LanguageType());
    public int m_gold = 100000;

    public string m_roomserverip;
    public int m_roomserverport;

    public string m_clientserverip;
    public int m_clientserverport;

    public string m_touxiang = "默认";
    public string m_pifudata = string.Empty;

    public  int m_YueKaShengYuDay = 0;
    public int m_4v4LadderScore = 600;

    /// <summary>
    /// The confirm callback needs more than 50 gold, so a balance of exactly 50 goes to the "not
    /// enough gold" branch. Otherwise it reports the spend to the login server, deducts 50 locally,
    /// and sends a request for 25 stamina.
    /// </summary>
    public void GouMaiTili()
    {
        ui_messageBox1.ShowOrHide(true);
        ui_messageBox1.getMe().setString("体力不足，即将不能开始游戏，是否花费50金币购买25体力？");
        ui_messageBox1.getMe().setCallBackFunc(() =>
        {
            if (getMe().m_gold > 50)
            {
                LoginServerMgr.getMe().UseMoney(50);
                getMe().m_gold -= 50;
                MasterServer.addTili.getMe().send(25);
            }
            else
            {
                ui_messageBox2.getMe().setString("金币不足");
            }
        });
        ui_messageBox1.getMe().setCallBackFunc_Cancel(() =>
        {
            ui_messageBox1.ShowOrHide(false);
        });
    }

    public string m_loginid = "youke";

    public static Account getMe()
    {
        if (g_logMgr == null)
        {
            g_logMgr = new Account();
        }
        return g_logMgr;
    }

    public string getPlayerName()
    {
        return _PlayerName;
    }

    public void setPlayerName(string name)
    {
        _PlayerName = name;
    }

    public void setPlayId(int _playid)
    {
        m_playid = _playid;
    }

    public int getPlayId()
    {
        return m_playid;
    }

    public string getPlayIdStr()
    {
        return m_playid.ToString();
    }

    public bool CanUseTili(int Tili)
    {
        // An m_Limittili of 1 skips the stamina check entirely. Otherwise the current stamina must
        // cover the cost, e.g. 20 stamina allows a cost of 20 but not 21.
        if (m_Limittili == 1) return true;
        if (m_tili >= Tili) return true;
        return false;
    }
    
}
