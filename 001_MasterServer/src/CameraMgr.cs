/*
 * A singleton whose constructor, init and camera render callbacks all have empty bodies, so it has
 * no effect.
 */
using UnityEngine;
using UnityEngine.Rendering;

class CameraMgr : Singleton<CameraMgr>{

    public CameraMgr()
    {
      
    }

    void OnPreCull()
    {
   
    }

    void OnPreRender()
    {
        
    }
    void OnPostRender()
    {
        
    }

    public void init()
    {
       
    }
}  
