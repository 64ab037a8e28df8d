/*
 * Fills one player row of the 4v4 settlement screen from a settle_4v4 record. It shows name,
 * level, gold, ladder score, kill/death text, touxiang, both weapon icons and the MVP and SVP
 * marks, and it highlights the row when it belongs to the local player. initui binds the child
 * widgets once and hooks the reward button. The reward area is hidden when the record carries no
 * reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class settle_4v4Player:MonoBehaviour
{

    private settle_4v4 m_settle_4v4;

    private Image m_SelfBg;

    private Image m_playertouxiang;

    private Text m_playerName;

    private Text m_playerLevel;

    private Text tianti;

    private Text kda;

    private Text m_playerGold;

    private Image m_zhuwuqi;

    private Image m_fuwuqi;

    private Button reward;

    private Image MvpImg;

    private Image SvpImg;

    // Use this for initialization
    void Start ()
    {
        initui();
    }

    public void SetsettleData(settle_4v4 _settle_4v4)
    {
        initui();
        m_settle_4v4 = _settle_4v4;
        m_playerName.text = m_settle_4v4.playerName;
        m_playerLevel.text = m_settle_4v4.playerlevel;
        m_playerGold.text = m_settle_4v4.gold.ToString();
        tianti.text = m_settle_4v4.ladderScore.ToString();
        // The record's player id is compared as a string with the account's id string to decide
        // the self highlight.
        if(_settle_4v4.playerid == Account.getMe().getPlayIdStr())
        {
            m_SelfBg.gameObject.SetActive(true);
        }
        else
        {
            m_SelfBg.gameObject.SetActive(false);
        }

        // Shows kills, then deaths: killcount 7 and deathcount 2 gives "7 / 2".
        kda.text = m_settle_4v4.killcount + " / " + m_settle_4v4.deathcount;


        m_playertouxiang.sprite = Resources.Load<Sprite>(m_settle_4v4.touxiang);

        // zhu and fu are cast to int and turned into strings. They serve as item ids under the
        // "weapon" category to fetch sprite paths from ItemResDataMgr.
        int zhu = (int)m_settle_4v4.zhu;
        int fu = (int)m_settle_4v4.fu;

        string zhuID = ItemResDataMgr.getMe().GetitemimgPath("weapon", zhu.ToString());
        string fuID = ItemResDataMgr.getMe().GetitemimgPath("weapon", fu.ToString());

        m_zhuwuqi.sprite = Resources.Load<Sprite>(zhuID);
        m_fuwuqi.sprite = Resources.Load<Sprite>(fuID);

        MvpImg.gameObject.SetActive(m_settle_4v4.isMvp);
        SvpImg.gameObject.SetActive(m_settle_4v4.isSvp);
        // A reward of 0 hides the whole jiangliBG block, which also holds the reward button. Any
        // other value leaves the block as it is.
        if((int)_settle_4v4.reward == 0)
        {
            transform.Find("jiangliBG").gameObject.SetActive(false);
        }

    }

    private void initui()
    {
        if(m_SelfBg == null)
        {
            m_SelfBg = transform.Find("SelfBg").GetComponent<Image>();
        }

        if (m_playertouxiang == null)
        {
            m_playertouxiang = transform.Find("touxiang/icon").GetComponent<Image>();
        }

        if(m_playerName == null)
        {
            m_playerName = transform.Find("roomName").GetComponent<Text>();
        }

        if(m_playerLevel == null)
        {
            m_playerLevel = transform.Find("level/level").GetComponent<Text>();
        }

        if(tianti == null)
        {
            tianti = transform.Find("tianti/Text").GetComponent<Text>();
        }

        if(kda == null)
        {
            kda = transform.Find("Kda").GetComponent<Text>();
        }
        if(m_playerGold == null)
        {
            m_playerGold = transform.Find("gold").GetComponent<Text>();
        }

        if(m_zhuwuqi == null)
        {
            m_zhuwuqi = transform.Find("weapon1BG/weapon1").GetComponent<Image>();
        }

        if(m_fuwuqi == null)
        {
            m_fuwuqi = transform.Find("weapon2BG/weapon2").GetComponent<Image>();
        }

        if(reward == null)
        {
            reward = transform.Find("jiangliBG/Button").GetComponent<Button>();
            reward.onClick.AddListener(Onrewardclick);
        }

        if(MvpImg == null)
        {
            MvpImg = transform.Find("MVPImg").GetComponent<Image>();
        }

        if(SvpImg == null)
        {
            SvpImg = transform.Find("SVPImg").GetComponent<Image>();
        }
    }

    /// <summary>
    /// The button becomes non-interactable before the path check, so a reward can be revealed only
    /// once. If the path is empty, the button stays disabled and keeps its sprite. The reward id is
    /// looked up in the weapon category, the same way as the weapon icons.
    /// </summary>
    private void Onrewardclick()
    {
        int id = (int)m_settle_4v4.reward;
        string path = ItemResDataMgr.getMe().GetitemimgPath("weapon", id.ToString());
        reward.interactable = false;

        if(path == string.Empty)
        {
            return;
        }
        reward.image.sprite = Resources.Load<Sprite>(path);

    }
}
