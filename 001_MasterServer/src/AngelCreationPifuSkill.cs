/*
 * Skin skill that lets its player place up to three sparks. The passive writes
 * m_ReduceDamagemultiple into the health handler's m_attmultiple. The active skill opens a
 * placement mode 0.1 s later, in which a ghost follows the first touch; on release a spark is
 * created locally when offline, or the server is asked to create it. CreateAllSpark keeps at most
 * three sparks, spends one of three charges and starts the recharge coroutine. AllSpark refers to
 * sparks by their index in m_allSparks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AngelCreationPifuSkill : PlayerSkill {
    public AllSparkGhost m_allSparkGhostPefab;
    public AllSpark m_allSparkPefab;
    AllSparkGhost m_allSparkGhost;
    bool m_CanDrop = false;
    public float m_ReduceDamagemultiple = 0.8f;
    /// <summary>
    /// Placed sparks in creation order; index 0 is the oldest and is the first one replaced.
    /// </summary>
    public List<AllSpark> m_allSparks = new List<AllSpark>();
    [HideInInspector]
    public int m_CanDropallSparkNum = 3; // 可以丢出碎片的数量
    void Awake()
    {
        m_piFuType = EPiFuType.创世使者;
    }
    public override void PassiveSkill() // 被动技能
    {
        m_player.m_healthHandle.m_attmultiple = m_ReduceDamagemultiple;
    }
    void Update()
    {
        if (m_CanDrop==false)
        {
            return;
        }
        Mobile_DropAllSpark();
    }
    public void RemoveAllSpark(AllSpark allSpark) // 作用 防止A在碰撞之后会自己销毁 从而再点击销毁时找不到这个对象从而报错
    {
        if (m_allSparks.Contains(allSpark)==false)
        {
            return;
        }
        m_allSparks.Remove(allSpark);
    }
    public override void EnterActiveSkills()
    {
        if (!m_player.canControl())
        {
            return;
        }
        // Placement mode turns on through a timer that fires once after 0.1 s, not within this
        // call.
        Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() =>
        {
             m_CanDrop = true;
            ui_spark.ShowOrHide(true);
        }),0.1f,1);
    }
    public override void ExitActiveSkills()
    {
    }
    /// <summary>
    /// Mouse form of the placement flow, with the same steps as Mobile_DropAllSpark.
    /// </summary>
    void Pc_DropAllSpark()
    {
        if (Input.GetMouseButtonDown(0)) //按下
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = -1f;
            if (m_allSparkGhost != null)
            {
                Destroy(m_allSparkGhost.gameObject);
            }
            m_allSparkGhost = Instantiate(m_allSparkGhostPefab, mousePos, Quaternion.identity);
        }
        else if (Input.GetMouseButton(0) && m_allSparkGhost != null) //持续按下
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = -1f;
            m_allSparkGhost.transform.position = pos;
        }
        else if (Input.GetMouseButtonUp(0)) //松开按键
        {
            m_CanDrop = false;
            ui_spark.ShowOrHide(false);
            if (m_allSparkGhost == null)
            {
                return;
            }
            Destroy(m_allSparkGhost.gameObject);
            if (m_allSparkGhost.m_Candrop == false)
            {
                return;
            }
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = -1f;
            if (!clientMsgLogin.getMe().m_islogin_pclient)
            {
                CreateAllSpark(pos);
            }
            else
            {
                pClientMsgCreateAllSpark.getMe().Send(Account.getMe().getPlayId(), pos);
            }
        }
    }
    void Mobile_DropAllSpark()
    {
        if (Input.touchCount == 0)
        {
            return;
        }
        // Only the first touch drives placement.
        Touch touch = Input.touches[0];
        // A touch that begins over UI makes no ghost, so the later phases of that touch only end
        // the mode.
        if (touch.phase == TouchPhase.Began&&!Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.fingerId)) //按下
        {
            if (m_allSparkGhost != null)
            {
                Destroy(m_allSparkGhost.gameObject);
            }
            Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);
            pos.z = -1f;
            m_allSparkGhost = Instantiate(m_allSparkGhostPefab, pos, Quaternion.identity);
        }
        else if ((touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) && m_allSparkGhost != null) //持续按下
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);
            pos.z = -1f;
            m_allSparkGhost.transform.position = pos;
        }
        else if (touch.phase == TouchPhase.Ended) //松开按键
        {
            // Releasing always leaves placement mode and hides the spark UI, even when nothing is
            // placed.
            m_CanDrop = false;
            ui_spark.ShowOrHide(false);
            if (m_allSparkGhost == null)
            {
                return;
            }
            // Destroy takes effect at the end of the frame, so m_Candrop can still be read on the
            // next line.
            Destroy(m_allSparkGhost.gameObject);
            if (m_allSparkGhost.m_Candrop == false)
            {
                return;
            }
            // z is fixed at -1, the same depth the ghost uses.
            Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);
            pos.z = -1f;
            // When offline the spark is made here; when online the request carries this player's
            // id and the position.
            if (!clientMsgLogin.getMe().m_islogin_pclient)
            {
                CreateAllSpark(pos);
            }
            else
            {
                pClientMsgCreateAllSpark.getMe().Send(Account.getMe().getPlayId(), pos);
            }
        }
    }
    public void CreateAllSpark(Vector3 pos)
    {
        // With three sparks present the oldest goes first, so no more than three exist.
        if (m_allSparks.Count == 3)
        {
            RemoveAllSpark(0);
        }
        AllSpark allSpark = Instantiate(m_allSparkPefab, pos, Quaternion.identity);
        allSpark.m_angelCreationPifuSkill = this;
        m_allSparks.Add(allSpark);
        // When m_player.canControl() is false the spark is still placed, but no charge is spent
        // and no recharge starts.
        if (!m_player.canControl())
        {
            return;
        }
        m_CanDropallSparkNum--;
        if (m_CanDropallSparkNum == 0)
        {
            m_canEnterActiveSkills = false;
        }
        StartCoroutine(CountTime());
    }
    /// <summary>
    /// Only the call made on the drop from 3 to 2 runs the loop, and the loop lasts until the count
    /// is back at 3, so one recharge runs at a time, adding a charge every Coolingtime seconds.
    /// Example with Coolingtime 5: three quick drops go 3, 2, 1, 0 and disable the skill; at 5 s
    /// the count is 1 and the skill is usable again, at 10 s it is 2, and at 15 s it is 3 and the
    /// loop ends.
    /// </summary>
    IEnumerator CountTime()
    {
        if (m_CanDropallSparkNum != 2)
        {
            yield break;
        }
        m_SkillCoolingtimecount = Coolingtime;
        while (m_CanDropallSparkNum < 3)
        {
            m_SkillCoolingtimecount -= Time.deltaTime;
            yield return null;
            if (m_SkillCoolingtimecount > 0)
            {
                continue;
            }
            m_SkillCoolingtimecount = Coolingtime;
            m_CanDropallSparkNum++;
            m_canEnterActiveSkills = true;
            if (m_CanDropallSparkNum == 3)
            {
                yield break;
            }
        }
    }
    /// <summary>
    /// Takes the spark at index i out of the list and destroys it; i must be within range.
    /// </summary>
    public void RemoveAllSpark(int i)
    {
        var allSpark = m_allSparks[i];
        if (allSpark==null)
        {
            return;
        }
        m_allSparks.Remove(allSpark);
        Destroy(allSpark.gameObject);
    }
    /// <summary>
    /// Sparks are separate scene objects, so they are destroyed together with the skill.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < m_allSparks.Count; i++)
        {
            Destroy(m_allSparks[i].gameObject);
        }
    }
}
