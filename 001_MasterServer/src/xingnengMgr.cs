/*
 * Spawns visual effect prefabs from Unity Resources folders through one shared singleton. Every
 * effect method funnels into createPrefabInRoot with a fixed resource path. Each method returns
 * null when CommonConstants.isServer is set, so a headless server never loads or instantiates any
 * visuals. Callers must therefore accept a null GameObject. Callers also own the returned object
 * and must destroy it themselves.
 */
using UnityEngine;

class xingnengMgr
{
    static xingnengMgr g_logMgr;
    public xingnengMgr()
    {

    }
    /// <summary>
    /// The instance is created lazily on the first call and reused afterwards, so every caller
    /// shares it.
    /// </summary>
    public static xingnengMgr getMe()
    {
        if (g_logMgr == null)
        {
            g_logMgr = new xingnengMgr();
        }
        return g_logMgr;
    }
    /// <summary>
    /// Loads the prefab by its Resources-relative path and clones it at the given pose. If the path
    /// does not resolve, Resources.Load returns null and Instantiate throws instead of returning.
    /// </summary>
    public GameObject createPrefab(string path, Vector3 position, Quaternion rotation)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        GameObject t = GameObject.Instantiate(Resources.Load<GameObject>(path), position, rotation);
        return t;
    }

    // 创建后的预置件是root节点，不用设置Layer
    public GameObject createPrefabInRoot(string path, Vector3 position, Quaternion rotation)
    {
        // The server check comes before Resources.Load, so a server build never touches the asset.
        if (CommonConstants.isServer)
        {
            return null;
        }
        
        GameObject t = GameObject.Instantiate(Resources.Load<GameObject>(path), position, rotation );
        // Clears any parent, so the clone is a top-level scene object whose world position equals
        // the given position.
        t.transform.SetParent(null);
        return t;
    }

    public GameObject createTexiaoDead(Vector3 pos )
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        // Spawns the death effect at pos with identity rotation.
        return createPrefabInRoot("Prefabs/texiao/ForUse/死亡/CFX2_EnemyDeathGhost", pos, (Quaternion.identity));
    }

    public GameObject createTexiaoBeiji()
    {
        return null;
    }

    public GameObject createTexiaogongji(Vector3 position, Quaternion rotation)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        // Like the other effect wrappers here, this passes Quaternion.identity to
        // createPrefabInRoot, so the spawned effect's orientation comes from the prefab itself.
        GameObject t = createPrefabInRoot("Prefabs/texiao/New/Effect/Prefabs/effect_003", position, Quaternion.identity);
        return t;
       
    }

    public GameObject createTexiaopaobu(Vector3 position, Quaternion rotation)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        // Spawns the run effect at the given position.
        GameObject t = createPrefabInRoot("Effects/Run/Prefabs/RunEffect", position, Quaternion.identity);
        return t;
    }

    public GameObject createTexiaoJump( Vector3 pos, Quaternion rotation)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        // Spawns the jump effect at pos.
        GameObject t = createPrefabInRoot("Prefabs/texiao/New/Effect/Prefabs/jumpeffect", pos, Quaternion.identity);
        return t;
    }

    public GameObject createTexiaoJumpWall(Vector3 pos, Quaternion rotation)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        // Spawns the wall-jump effect at pos, unrotated.
        GameObject t = createPrefabInRoot("Prefabs/texiao/New/Effect/Prefabs/jumpwalleffect", pos, Quaternion.identity);
        return t;
    }

    public GameObject CreateTexiaoJianxue(Vector3 position, Quaternion rotation)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        GameObject t = createPrefabInRoot("Prefabs/texiao/ForUse/血/雷电", position, Quaternion.identity);
        return t;

    }

    public GameObject CreateTexiaoXueBaozha(Vector3 position, Quaternion rotation)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        // Spawns the effect at position, with the same server guard and identity rotation as the
        // others.
        GameObject t = createPrefabInRoot("Prefabs/texiao/New/Effect/Prefabs/xuebaoza", position, Quaternion.identity);
        return t;
    }

    public GameObject CreateTexiaoBaozha(Vector3 position)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        // Reuses the rocket-launcher explosion prefab for a generic explosion at position.
        GameObject t = createPrefabInRoot("Prefabs/Weapon/DaLuanDouMode/HotWeapon/rpg/子弹/baozha_rpg", position,
            Quaternion.identity);
        return t;
    }

    public GameObject createTexiaoxiaxue()
    {
        return null;
    }

    public GameObject createTexiao_bullet_shouqiang()
    {
        return null;
        
    }
    public GameObject createTexiao_bullet_liudan()
    {
        return null;
    }
    public GameObject createTexiao_bullet_ak()
    {
        return null;
    }
    public GameObject createTexiao_bullet_()
    {
        return null;
    }

    public GameObject CreatTexiao_FireBallExposion(Vector3 pos)
    {
        if (CommonConstants.isServer)
        {
            return null;
        }

        // Spawns the explosion prefab at pos with identity rotation.
        GameObject t = createPrefabInRoot("Prefabs/texiao/ForUse/炮弹击地面/CFXM2_WWExplosion", pos,
            Quaternion.identity);
        return t;
    }
}
