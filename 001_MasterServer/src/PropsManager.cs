/*
 * A single shared manager for props. It loads prop definitions from a JSON file, tracks which prop
 * type's effect is active, and reads and writes each prop's use data (count and remaining rounds)
 * in the map kept by DataMgr. Using a prop makes it current, sends a size-change message for the
 * local player, spends one count and saves. UpdateCount lowers the rounds and clears the effect
 * once they reach -1. After each change, UpdateUI refreshes the props panel and the fight room
 * item display when either exists. The int-id lookups treat the id as a list index.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PropsManager
{
    private static PropsManager g_PropsManager;
    public List<PropsData> props =new List<PropsData>();
    /// <summary>
    /// PropType.None means no effect is active; Item and the methods below branch on it.
    /// </summary>
    private PropType m_curProp;
    private PropPanel _p;

    public PropsManager()
    {

    }
    public static PropsManager getMe()
    {
        if (g_PropsManager == null)
        {
            g_PropsManager = new PropsManager();
        }

        return g_PropsManager;
    }

    public PropType CurPropType{
        get { return m_curProp; }
    }
    /// <summary>
    /// Finds the panel by the scene object name daojupanel and caches it once found. While that
    /// object is absent it returns null and searches again on the next access.
    /// </summary>
    public PropPanel P
    {
        get
        {
            if (_p == null)
            {
                if (GameObject.Find("daojupanel") != null)
                {
                    _p = GameObject.Find("daojupanel").GetComponent<PropPanel>();
                }
            }
            return _p;
        }  
    }

    public void Init(){
        string json=IOHelper.LoadJson(Application.streamingAssetsPath+"/JsonData/prop_config.json");
        // Replaces the whole list, so list indices follow the order in the file.
        props = LitJson.JsonMapper.ToObject<List<PropsData>>(json);
    }
    public void SetCurProp(PropType _prop){
        m_curProp=_prop;
    }
    public void SendEvent(PropsData data){
        // Does nothing unless the prop's id is in the saved map, so a prop must be added through
        // AddItem before it can be used.
        if(!ContainsItem(data.id)){
            return;
        }
        SetCurProp(data.PropType);
        switch(CurPropType)
        {
            case PropType.None:
            break;
            default:
            pClientMsgPlayerUseItem.getMe().SendChangeSize(Account.getMe().getPlayId(),CurPropType);
            break;

        }
        PropUseData usedata=GetItemUseData(data.id);
        // Rounds are reset to the prop's StayRound on each use, and the count drops by one but
        // never below 0. Example: count 2 and StayRound 3 become count 1 and round 3.
        usedata.round=data.StayRound;
        if(usedata.count>0){
            usedata.count--;
        }
        UpdateUI();
        DataMgr.getMe().SaveData();

    }
    public void ClearEvent(){
        pClientMsgPlayerUseItem.getMe().SendChangeSize(Account.getMe().getPlayId(),PropType.None);
        // CurPropType still holds the old type here and is only set to None further down, so the
        // id found is that of the effect being cleared.
        string id=GetIdByType(CurPropType);
        PropUseData data=GetItemUseData(id);
        // Rounds are reset to StayRound; if no count is left, rounds are zeroed and the entry is
        // removed from the saved map.
        data.round=GetCurPropData().StayRound;
        if(data.count==0){
            data.round=0;
            RemoveItem(id);
        }    
        m_curProp=PropType.None;
        UpdateUI();
        DataMgr.getMe().SaveData();
    }
    public void Check(){
        string id=GetIdByType(CurPropType);
        if(!ContainsItem(id)){
            return;
        }
        PropUseData data=GetItemUseData(id);
        // The active effect is resent only when the count is at least 0 and the rounds are at
        // least -1.
        if(!(data.count>=0 && data.round>=-1)){
            return;
        }
        switch(CurPropType)
        {
            case PropType.None:
            break;
            default:
            pClientMsgPlayerUseItem.getMe().SendChangeSize(Account.getMe().getPlayId(),CurPropType);
            break;
 
        }
        UpdateUI();
    }
    public void UpdateCount(){
        string id=GetIdByType(m_curProp);
        PropUseData data=GetItemUseData(id);
        if(data==null)
            return;
        // Each call spends one round, and the effect is cleared when round reaches exactly -1.
        // Example: StayRound 2 gives 1, then 0, then -1 on the third call.
        data.round-=1;
        if(data.round==-1){
            ClearEvent();
            if(data.count==0){
                RemoveItem(id);
            }
        }
        UpdateUI();
    }
    public void UpdateUI()
    {
        if(P!=null){
            P.UpdateItem();
        }
        if(ui_fightRoom.getMe()!=null){
            ui_fightRoom.getMe().SetItem(GetCurPropData());
        }
    }
    public bool SameAndLast(PropType type)
    {
        // True only when type is the active type and its stored count is 0.
        if(type != CurPropType)
        {
            return false;
        }
        string id = GetIdByType(type);
        PropUseData data = GetItemUseData(id);
        if (data.count == 0)
        {
            return true;
        }
        return false;
    }
    public PropType GetPropType(int id){
        for(int i=0;i<props.Count;i++){
            // The id is matched against the list index, not the PropsData.id field.
            if(id==i){
                return props[i].PropType;
            }
        }
        return PropType.None;
    }
    public string GetName(int id){
        for(int i=0;i<props.Count;i++){
            if(id==i){
                return props[i].name;
            }
        }
        return  null;
    }
    public PropsData  GetPropDataByid(string id){
        // Parses the string id as a list index; a non-numeric or out-of-range id throws.
        int i=int.Parse(id);
        return props[i];
        
    }
    public string GetIdByType(PropType type){
        for(int i=0;i<props.Count;i++){
            if(type==props[i].PropType){
                return props[i].id;
            }
        }
        // Returns an empty string when no prop definition has this type.
        return string.Empty;
    }
    public PropsData GetPropDataByType(PropType type){
        for(int i=0;i<props.Count;i++){
            if(type==props[i].PropType){
                return props[i];
            }
        }
        return null;
    }
    public PropsData GetCurPropData(){
        for(int i=0;i<props.Count;i++){
            if(m_curProp==props[i].PropType){
                return props[i];
            }
        }
        return null;
    }
    public void AddItem(string id,PropUseData  usedata)
    {
        DataMgr.getMe().m_Data.m_Prop_CountMap.AddOrReplace(id,usedata);
    }

    public bool ContainsItem(string id){
        return DataMgr.getMe().m_Data.m_Prop_CountMap.ContainsKey(id);
    }
    public void RemoveItem(string id){
        DataMgr.getMe().m_Data.m_Prop_CountMap.Remove(id);
    }
    public PropUseData GetItemUseData(string _id){
        // Returns null when the saved data or its map is missing, or when the id has no entry.
        if (DataMgr.getMe().m_Data == null || DataMgr.getMe().m_Data.m_Prop_CountMap == null)
            return null;
        if (DataMgr.getMe().m_Data.m_Prop_CountMap.ContainsKey(_id))
            return DataMgr.getMe().m_Data.m_Prop_CountMap [_id];
        return null;
    }



}
