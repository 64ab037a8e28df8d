/*
 * Instantiates prefabs loaded by path from a Resources folder at a given position and rotation,
 * and returns the new object.
 */
using UnityEngine;
internal class PrefabsMgr
{

    private static PrefabsMgr g_logMgr;
    public PrefabsMgr()
    {
    }

    public static PrefabsMgr getMe()
    {
        if (g_logMgr == null)
        {
            g_logMgr = new PrefabsMgr();
        }
        return g_logMgr;
    }

    /// <summary>
    /// If nothing is found at the path, Resources.Load returns null and Instantiate throws.
    /// </summary>
    public GameObject createPrefab(string path, Vector3 position, Quaternion rotation)
    {
        //创建对象
        GameObject tt = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(path), position, rotation);
        return tt;
    }

    public GameObject createPrefabInRoot(string path, Vector3 position, Quaternion rotation)
    {
        //创建对象
        GameObject tt = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(path), position, rotation);
        // Instantiate without a parent already places the object at the scene root;
        // SetParent(null) keeps it there.
        tt.transform.SetParent(null);
        return tt;
    }

    public GameObject createSpinePrefab(string path, Vector3 position, Quaternion rotation)
    {
        // When CommonConstants.isServer is set this returns null, so callers must handle a missing
        // object. On clients the path is looked up under Prefabs/spine/.
        if (CommonConstants.isServer)
        {
            return null;
        }
        //创建对象
        GameObject tt = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/spine/"+path), position, rotation);
        tt.transform.SetParent(null);
        return tt;
    }

    public GameObject createPrefabObj(string path, Vector3 position, Quaternion rotation)
    {
        //创建对象
        GameObject tt = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(path), position, rotation);
        tt.transform.SetParent(null);
        return tt;
    }

}
