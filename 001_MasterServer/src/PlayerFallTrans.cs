/*
 * A scene singleton whose Start asks NetWorkplayerManager to reset scene objects. It offers static
 * lookups of spawn transforms under a "brithPos" object. If that object is missing, a prefab is
 * created at the origin. Each lookup tries the plain name first, then the "(Clone)" name.
 */
using UnityEngine;


public class PlayerFallTrans :Singleton<PlayerFallTrans>
{

    public Transform[] m_PlayerFallTrans = new Transform[4];

   

    protected override void Awake()
    {
        base.Awake();
    }
    // Use this for initialization
    void Start()
    {
        Singleton<NetWorkplayerManager>.getMe().ChangeSenceResertObject();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    //设置出生点为某个位置
    public static void setBirthPos(int birthpos, Vector3 pos)
    {
        Transform trans = getBirthPos(birthpos);
        // The transform keeps its own z, and pos.z is written into y.
        trans.position = new Vector3(pos.x, pos.z, trans.position.z);
    }


    // 出生点取得
	public static Transform getBirthPos(int birthpos)
    {
        GameObject tmp =GameObject.Find("brithPos/FallTrans");
        if (tmp == null)
        {
            PrefabsMgr.getMe().createPrefabInRoot("Prefabs/Character/DaLuanDouMode/brithPos", new Vector3(0, 0, 0), Quaternion.identity);
        }

     
        // Index 0 maps to the child named "FallTrans" and returns before the range check. Indexes
        // 1–7 map to "FallTrans (n)", and any other index falls back to "FallTrans (1)". The
        // lookup returns null if nothing is found.
        if (birthpos == 0)
        {
            tmp = GameObject.Find("brithPos/FallTrans");
            if (tmp == null)
            {
                tmp = GameObject.Find("brithPos(Clone)/FallTrans");
            }
           
            if (tmp == null)
            {
                return null;
            }
            return tmp.transform;
        }

        if (birthpos >= 0 && birthpos <= 7)
        {
            tmp = GameObject.Find("brithPos/FallTrans (" + (birthpos) + ")");
            if (tmp == null)
            {
                tmp = GameObject.Find("brithPos(Clone)/FallTrans (" + (birthpos) + ")");
            }
            if (tmp == null)
            {
                return null;
            }
            return tmp.transform;
        }

        tmp = GameObject.Find("brithPos/FallTrans (" + (1) + ")");
        if (tmp == null)
        {
            tmp = GameObject.Find("brithPos(Clone)/FallTrans (" + (1) + ")");
        }
        if (tmp == null)
        {
            return null;
        }
        return tmp.transform;
    }
}
