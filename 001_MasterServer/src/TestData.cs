/*
 * Holds a plain data class and a UI test component that calls ui_shengli.ShowOrHide(true) on
 * start. It also has helpers that tint a hit effect red and hide ui_WeaponInfo after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestData_sub
{
    public string a;
    public int type;
}

public class ui_SkinTest :MonoBehaviour
{
    private RectTransform m_rec;
    public  UnityEngine.UI.Button btn;
    
    [SerializeField]
    public Dictionary<int, int> map = new Dictionary<int,int>();

    void Awake()
    {
        // This is null if the object has no RectTransform.
        m_rec = transform as RectTransform;
        btn.onClick.AddListener(()=> {
        });

    }

    void Start()
    {
        ui_shengli.ShowOrHide(true);

    }
    
    //改变人物怒气时颜色
    void SetTakeDamageColor(GameObject effectObj)
    {
        ParticleSystem takeDamageEffectT = effectObj.GetComponentInChildren<ParticleSystem>();
        // The module is a handle on the particle system, so setting the color through this local
        // copy still changes the effect.
        ParticleSystem.ColorOverLifetimeModule colorMudule = takeDamageEffectT.colorOverLifetime;
        colorMudule.color = new ParticleSystem.MinMaxGradient(Color.red);
    }
    IEnumerator StartClose()
    {
        yield return new WaitForSeconds(1f);
        ui_WeaponInfo.ShowOrHide(false);
    }
}
