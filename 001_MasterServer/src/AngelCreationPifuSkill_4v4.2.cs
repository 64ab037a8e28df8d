/*
 * Skin skill whose passive sets the damage multiplier on this object's HealthHandle_4v4, and whose
 * active lets the player drag a ghost preview with one finger and release it to request a spark at
 * that point. EnterActiveSkills arms dropping after a short timer, and Update then runs the touch
 * handler until the touch ends. A release with a droppable ghost sends a create message;
 * CreateAllSpark is then called with the position, spawns the spark and keeps at most three. For
 * the controlling player each drop also spends one of three charges, which CountTime restores one
 * per Coolingtime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AngelCreationPifuSkill_4v4 : PlayerSkill_4v4
{
    public AllSparkGhost m_allSparkGhostPefab;
    public AllSpark_4v4 m_allSparkPefab;
    AllSparkGhost m_allSparkGhost;

    public float m_ReduceDamagemultiple = 0.8f;
    bool m_CanDrop;

    public List<AllSpark_4v4> m_allSparks = new List<AllSpark_4v4>();
    [HideInInspector]
    public int m_CanDropallSparkNum = 3;

    void Awake()
    {
        m_piFuType = EPiFuType.创世使者;
    }

    public override void PassiveSkill()
    {
        // The multiplier is set once from m_ReduceDamagemultiple (0.8 by default) and nothing in
        // this class sets it back.
        transform.GetComponent<HealthHandle_4v4>().m_attmultiple = m_ReduceDamagemultiple;       
    }

    void Update()
    {
        if (!m_CanDrop)
        {
            return;
        }

        Mobile_DropAllSpark();
    }

    public void RemoveAllSpark(AllSpark_4v4 allSpark)
    {
        if(!m_allSparks.Contains(allSpark))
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

        // No base call here, so no ActiveSkillsTime exit timer or base cooldown starts; the charge
        // count alone controls m_canEnterActiveSkills for this skin.
        Singleton<TimerMgr>.getMe().CreateTimer(() =>
        {
            m_CanDrop = true;
            ui_spark.ShowOrHide(true);
        }, 0.1f, 1);

    }

    public override void ExitActiveSkills()
    {
        
    }


    void Pc_DropAllSpark()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Vector3 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currentPos.z = -1;

            if (m_allSparkGhost != null)
            {
                Destroy(m_allSparkGhost.gameObject);
            }

            m_allSparkGhost = Instantiate<AllSparkGhost>(m_allSparkGhostPefab, currentPos, Quaternion.identity);
        }
        else if (Input.GetMouseButton(0) && m_allSparkGhost != null)
        {
            Vector3 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currentPos.z = -1;
            m_allSparkGhost.transform.position = currentPos;
        }
        else if(Input.GetMouseButtonUp(0))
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

            Vector3 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currentPos.z = -1;

            M4V4ClientMsgCreateAllSpark.getMe().Send(Account.getMe().getPlayId(), currentPos);
        }
    }

    void Mobile_DropAllSpark()
    {
        if (Input.touchCount == 0)
        {
            return;
        }


        // Only the first touch is read; further fingers are ignored.
        Touch touch = Input.touches[0];

        // A touch that starts over a UI element creates no ghost, so tapping buttons does not
        // begin a drop.
        if (touch.phase == TouchPhase.Began && !Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.fingerId))
        {
            if (m_allSparkGhost != null)
            {
                Destroy(m_allSparkGhost.gameObject);
            }

            Vector3 currentPos = Camera.main.ScreenToWorldPoint(touch.position);
            // z is fixed at -1 so the ghost and the sent spark position share one depth plane.
            currentPos.z = -1;
            m_allSparkGhost = Instantiate<AllSparkGhost>(m_allSparkGhostPefab, currentPos, Quaternion.identity);
            return;
        }
        else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            if (m_allSparkGhost != null)
            {
                Vector3 currentPos = Camera.main.ScreenToWorldPoint(touch.position);
                currentPos.z = -1;
                m_allSparkGhost.transform.position = currentPos;
                return;
            }
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            // Any touch end disarms dropping and hides the UI, even without a ghost, so one
            // activation allows one gesture.
            m_CanDrop = false;
            ui_spark.ShowOrHide(false);
            if (m_allSparkGhost == null)
            {
                return;
            }


            Destroy(m_allSparkGhost.gameObject);

            // Unity defers Destroy to the end of the frame, so the ghost's m_Candrop can still be
            // read here.
            if (m_allSparkGhost.m_Candrop == false)
            {
                return;
            }

            Vector3 currentPos = Camera.main.ScreenToWorldPoint(touch.position);
            currentPos.z = -1;

            // The client only requests the spark; it appears when CreateAllSpark runs with this
            // position.
            M4V4ClientMsgCreateAllSpark.getMe().Send(Account.getMe().getPlayId(), currentPos);
        }
    }


    public void CreateAllSpark(Vector3 pos)
    {
        // With three sparks the oldest, at index 0, is destroyed first: A,B,C plus D leaves B,C,D.
        if (m_allSparks.Count == 3)
        {
            RemoveAllSpark(0);
        }
        
        AllSpark_4v4 newAllSpark = Instantiate<AllSpark_4v4>(m_allSparkPefab, pos, Quaternion.identity);
        newAllSpark.m_angelCreationPifuSkill = this;

        m_allSparks.Add(newAllSpark);

        // Copies of players not controlled locally spawn the spark but spend no charge.
        if(m_player.canControl() == false)
        {
            return;
        }
        m_CanDropallSparkNum--;
        // Charges go 3, 2, 1, 0; at 0 the skill cannot be entered until CountTime returns one.
        if (m_CanDropallSparkNum == 0) m_canEnterActiveSkills = false;

        StartCoroutine(CountTime());
    }

    IEnumerator CountTime()
    {
        // Only the drop that takes the count from 3 to 2 starts the recharge loop; drops made
        // while it runs see 1 or 0 and exit.
        if (m_CanDropallSparkNum != 2)
        {
            yield break;
        }
        m_SkillCoolingtimecount = Coolingtime;


        // Each time m_SkillCoolingtimecount runs out, one charge returns and activation is
        // re-enabled. With Coolingtime 20 and two drops, charges come back at about 20 s and 40 s,
        // and the loop ends at 3.
        while (m_CanDropallSparkNum < 3)
        {
            m_SkillCoolingtimecount -= Time.deltaTime;
            yield return null;
            if (m_SkillCoolingtimecount > 0)
            {
                continue;
            }
            else
            {
                m_SkillCoolingtimecount = Coolingtime;
                m_CanDropallSparkNum++;
                m_canEnterActiveSkills = true;

                if (m_CanDropallSparkNum == 3)
                {
                    yield break;
                }
                continue;
            }
        }
    }

    /// <summary>
    /// Removes by position and destroys the spark's GameObject; the overload taking a spark only
    /// takes it out of the list.
    /// </summary>
    public void RemoveAllSpark(int i)
    {
        AllSpark_4v4 allSpark = m_allSparks[i];
        if (allSpark == null)
        {
            return;
        }

        m_allSparks.Remove(allSpark);

        Destroy(allSpark.gameObject);
    }

    void OnDestroy()
    {
        // Sparks are separate scene objects, so they are destroyed with the skill.
        for (int i = 0; i < m_allSparks.Count; i++)
        {
            Destroy(m_allSparks[i].gameObject);
        }
    }
}
