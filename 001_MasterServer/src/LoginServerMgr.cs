/*
 * Routes server requests and their results for the game client. Request methods call MasterServer
 * sender singletons, and the matching Ok/Error callbacks update Account, DataMgr, pClientRoomMgr
 * and the UI panels. HTTP results can arrive while the main thread is busy, so httpMsgHandle
 * queues them under a lock and Update drains them, dispatching each by type to a BaseHttp handler
 * registered in init. Each Update also advances proxy pinging one host at a time, sends a
 * heartbeat once the websocket manager reports its first connect, and ticks the websocket manager.
 * The matching, finding, creating and changing of rooms all store the room id and server address
 * on pClientRoomMgr.Instance before calling connectPServer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

public class LoginServerMgr
{
    /// <summary>
    /// Static send-once flag for GetVersion: the request goes out only while this is 0, and
    /// GetVersion then sets it to 1, so later calls in the same process send nothing.
    /// </summary>
    private static int g_getversion = 0;
    /// <summary>
    /// Created and initialized by the first getMe call; the null check has no lock around it.
    /// </summary>
    private static LoginServerMgr _instance = null;
    /// <summary>
    /// Filled by httpMsgHandle and drained by loophttpMsg, both under a lock on this queue; each
    /// entry carries a handler type, a payload string and a success flag.
    /// </summary>
    public Queue<baseThreadData> m_threadqueue = new Queue<baseThreadData>();//http线程数据队列

    //http数据处理类
    private Dictionary<string, BaseHttp> _BaseHttpMap = new Dictionary<string, BaseHttp>();
    /// <summary>
    /// Both login flags become true in either login success callback and false in onExitOk; the
    /// login error callbacks reset only m_loginServer.
    /// </summary>
    public bool m_loginServer = false;
    public bool m_islogin = false;
    public bool isExit = false;

    /// <summary>
    /// Starts at 10 rather than 0 so the first loop() call is already past the one-second threshold
    /// and sends a heartbeat at once.
    /// </summary>
    private float m_time = 10f;

    public string m_loginid = string.Empty;
    string m_touxiang = string.Empty;
    string m_mima = string.Empty;
    /// <summary>
    /// Set only when a login succeeds while the "login" scene is active (true when chucilogin is
    /// "0"); OngetgonggaoOk passes it to UI_GongGao, so it stays false until such a login.
    /// </summary>
    bool ischucilogin = false;

    /// <summary>
    /// A null value means the list was cleared or failed to load. pipei treats null and an empty
    /// list alike and sends an empty room id.
    /// </summary>
    public List<roomInfo> m_roomlists;

    public static LoginServerMgr getMe()
    {
        if (_instance == null)
        {
            _instance = new LoginServerMgr();
            // init registers the HTTP handlers; it runs only here, once, because a second run
            // would add duplicate dictionary keys.
            _instance.init();
        }
        return _instance;
    } 

    /// <summary>
    /// Queued HTTP results are handled before the ping step, and the heartbeat runs only after the
    /// websocket manager's first connect. The websocket loop gets the scaled Time.deltaTime, while
    /// the heartbeat uses unscaled time.
    /// </summary>
    public void Update()
    {
        loophttpMsg();

        loopping();
        if (MasterServer.playerwebsocketMgr.getMe().isFirstConnect)
        {
            loop();
        }
        MasterServer.playerwebsocketMgr.getMe().loop(Time.deltaTime);
    }

    public void init()
    {
        initHttp();
    }
    void initHttp()
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so each handler's _type must
        // be distinct. Queued results whose type matches none of these four handlers are dropped.
        _BaseHttpMap.Add(httpproxyudp.getMe()._type, httpproxyudp.getMe());
        _BaseHttpMap.Add(httpgetServerList.getMe()._type, httpgetServerList.getMe());
        _BaseHttpMap.Add(httptestipv4.getMe()._type, httptestipv4.getMe());
        _BaseHttpMap.Add(httptestipv6.getMe()._type, httptestipv6.getMe());
    }

    //http服务器发来的结果处理
    public void httpMsgHandle(string _type, string data, bool isok)
    {
        // Copies the result into a baseThreadData so the handler runs later on the thread that
        // calls Update, not inside this call.
        baseThreadData _baseThreadData = new baseThreadData();
        _baseThreadData.m_type = _type;
        _baseThreadData.str = data;
        _baseThreadData.isok = isok;
        lock (m_threadqueue)
        {
            m_threadqueue.Enqueue(_baseThreadData);
        }
    }

    //http收到的消息处理
    void loophttpMsg()
    {
        // Count is checked outside the lock only as a quick skip. One result is handled per call,
        // so five queued results need five Update calls.
        if (m_threadqueue.Count > 0)
        {
            lock (m_threadqueue)
            {
                // The handler runs while the queue lock is still held, so an httpMsgHandle call
                // made meanwhile waits until the handler returns.
                baseThreadData _baseThreadData = m_threadqueue.Dequeue();
                BaseHttp temp;
                // On a miss, TryGetValue leaves temp null, and the result is discarded without
                // calling either handler method.
                _BaseHttpMap.TryGetValue(_baseThreadData.m_type, out temp);
                if (temp != null)
                {
                    if (_baseThreadData.isok)
                    {
                        temp.ExecuteJosnOk(_baseThreadData.str);
                    }
                    else
                    {
                        temp.ExecuteJosnError(_baseThreadData.str);
                    }
                }
            }
        }
    }
    public void outRoom()
    {
        MasterServer._outRoom.getMe().send();
    }
    public void exit()
    {
       
        // The client clears its login flags only when the exit result arrives, in onExitOk.
        MasterServer.player_exit.getMe().send();
    }

    public void onExitOk()
    {
        m_loginServer = false;
        m_islogin = false;
        logMgr.log("onExitOk");
    }
    public void onExitError()
    {
        logMgr.log("onExitError");
    }
    public void loop()
    {
        // Unscaled time keeps the heartbeat steady when timeScale is changed or zero. The counter
        // is reset to 0 instead of subtracting 1, so with 0.4s frames it goes 0.4, 0.8, 1.2,
        // sends, then restarts from 0.
        m_time += Time.unscaledDeltaTime;
        if (m_time > 1)
        {
            MasterServer.hreat.getMe().send();
            m_time = 0;
        }
    }
    public void OnGetHeartError(baseThreadData _baseThreadData)
    {

    }
    void HeartCallBackFunc()
    {
        xj_GameManager.getMe().ExitGame();
    }
   

    //keep pifu data
    public void savePifuData(string data,string playid)
    {
        // Only data is sent; playid is not used in the request.
        Debug.Log(data);
        MasterServer.saveData.getMe().send(data);
    }
    
    public void onSavePifuDataok(string _baseThreadData)
    {
        string data = (_baseThreadData);
        logMgr.log("getdata" + data);
    }
    public void onSavePifuDataerror(baseThreadData _baseThreadData)
    {
    }
 
    /// <summary>
    /// 微信登陆服务器
    /// </summary>
    public void loginWeixin(string deviceid)
    {
        // The setyuyan request is sent before the device-id login request. Success or failure
        // arrives in onloginWeixinOk or onloginWeixinError.
        MasterServer.setyuyan.getMe().send();

        ui_netConnecting.ShowOrHide(true);
        MasterServer.speedLogin.getMe().send(deviceid);

        // Stores the device id in the youxiang slot with an empty mima and isquicklogin set. These
        // local values are written out by SaveData_Local in the success callback, and only when
        // the login scene is active.
        DataMgr.getMe().m_localData.youxiang = deviceid;
        DataMgr.getMe().m_localData.mima = string.Empty;
        DataMgr.getMe().m_localData.isquicklogin = true;
    }



   
    /// <summary>
    /// Convert.ToInt32 throws FormatException on non-numeric text, which stops the method with only
    /// some fields of Account already set. The two stamina strings are added together, so "5" and
    /// "20" give m_tili 25.
    /// </summary>
    public void onloginWeixinOk(string playid, string name, int level, int exp, int gold,
                    string chucilogin, string tili, string buy_tili, string LimitTili,string _4v4score,string in_loginid,
                    string in_pifudata)
    {
        m_loginServer = true;
        m_islogin = true;
        m_loginid = in_loginid;

        Account.getMe().setPlayId(System.Convert.ToInt32(playid));
        Account.getMe().m_playerlevel = level;
        Account.getMe().m_playercurexp = exp;
        Account.getMe().m_gold = gold;
        Account.getMe().m_tili = System.Convert.ToInt32(buy_tili) + System.Convert.ToInt32(tili);
        Account.getMe().m_Limittili = System.Convert.ToInt32(LimitTili);
        Account.getMe().m_4v4LadderScore = System.Convert.ToInt32(_4v4score);
        Account.getMe().m_pifudata = in_pifudata;
        // m_pifudata is assigned first because LoadData is passed the value read back from
        // Account.
        DataMgr.getMe().LoadData(Account.getMe().m_pifudata);
        ui_netConnecting.ShowOrHide(false);
        // The confirm panel, the local save and the first-login flag apply only in the login
        // scene. In any other scene, only account state and the follow-up requests are updated.
        if (SceneManager.GetActiveScene().name == "login")
        {
            ui_ConfirmLogin.ShowOrHide(true);
            DataMgr.getMe().SaveData_Local();
            if (chucilogin == "0")
            {
                ischucilogin = true;
            }
            else
            {
                ischucilogin = false;
            }
        }

     
        // Once the account is filled, the play id is sent on as a string, and the analytics login
        // is recorded with account type TYPE2.
        MasterServer.loginplayermsg.getMe().send(Account.getMe().getPlayId().ToString());

        TalkingDataPlugin.OnLogin(playid, TalkingDataAccountType.TYPE2, name);
    }
    public void onloginWeixinError(string _baseThreadData)
    {
        ui_netConnecting.ShowOrHide(false);
        m_loginServer = false;
        logMgr.log("onloginWeixinError");
        // The login panel is shown again only in the login scene. The message box always appears,
        // with the server's text appended to the fixed prefix.
        if (SceneManager.GetActiveScene().name == "login")
        {
            ui_GameLogin.ShowOrHide(true);
        }
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString("网络连接失败！" + _baseThreadData);

    }



    public void payyanzheng(string paydata, int buytype)
    {
        // Only sends the purchase data. Gold and stamina change in payyanzhengok once the server
        // confirms.
        MasterServer.android_pay_Check.getMe().send(paydata, buytype);
    }
    public void payyanzhengok(string _baseThreadData)
    {
        // The first confirmed purchase, detected when ShouChong is 0, also unlocks skin 7 and
        // shows a reward panel. ShouChong is then set to 1 locally, so later purchases skip this
        // block.
        if (DataMgr.getMe().m_Data.ShouChong == 0)
        {
            UI_ExchangeSuccess.ShowOrHide(true);
            string path = "ui_new/ui_new/icon/iocn_10";
            string title = "+1";
            UI_ExchangeSuccess.getMe().UpdateUI(path, title);
            DataMgr.getMe().m_Data.ShouChong = 1;
            skinMgr.getMe().UnLockSkin(7);

            // The skin panel is refreshed only when ui_Skin.getMe() returns an instance.
            if (ui_Skin.getMe() != null)
            {
                ui_Skin.getMe().UpdateUI();
            }
        }
        // The result is matched against exact product strings. Text that matches none of them
        // grants nothing beyond the first-purchase block above. The two largest gold packs also
        // set the same stamina values as the stamina-limit product.
        if (_baseThreadData == "200金币")
        {
            Account.getMe().m_gold += 200;
        }
        else if (_baseThreadData == "250金币")
        {
            Account.getMe().m_gold += 250;
        }
        else if (_baseThreadData == "1200金币")
        {
            Account.getMe().m_gold += 1200;
        }
        else if (_baseThreadData == "2400金币")
        {
            Account.getMe().m_tili = 10000;
            Account.getMe().m_Limittili = 1;
            Account.getMe().m_gold += 2400;
        }
        else if (_baseThreadData == "4800金币")
        {
            Account.getMe().m_tili = 10000;
            Account.getMe().m_Limittili = 1;
            Account.getMe().m_gold += 4800;
        }
        else if (_baseThreadData == "月卡")
        {
            // This product adds no gold here. It sends the daily claim request, and the amount is
            // added in OnyuekalingquOk.
            getyuekalingqu();
        }
        else if (_baseThreadData == "解除体力限制")
        {
            Account.getMe().m_tili = 10000;
            Account.getMe().m_Limittili = 1;
            if (ui_tili.getMe())
            {
                ui_tili.ShowOrHide(false);
            }
        }

    }
    public void payyanzhengerror(string _baseThreadData)
    {
        Debug.Log(_baseThreadData);
    }



    public void UseMoney(int gold)
    {
        // Sends the amount as a string; the local Account gold is not changed here.
        MasterServer.deleteGold.getMe().send(gold.ToString());
    }

    public void Sendgetgonggao()
    {
        MasterServer.gonggao.getMe().send();
    }

    public void OngetgonggaoOk(string gonggao)
    {
        // ischucilogin comes from the last successful login in the login scene.
        UI_GongGao.ShowOrHide(true, ischucilogin);
        UI_GongGao.getMe().ShowGGContext(gonggao);
    }

    public void OngetgonggaoError(string _baseThreadData)
    {

    }

    public void getyuekalingqu()
    {
        MasterServer.yueka_lingqu.getMe().send();
    }

    public void OnyuekalingquOk(string _baseThreadData)
    {
        // The amount added is the server's number. The message text shown below is fixed and does
        // not depend on it.
        Account.getMe().m_gold += System.Convert.ToInt32(_baseThreadData);

        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString("领取月卡每日奖励100金币");
    }

    public void OnyuekalingquError(string _baseThreadData)
    {

    }

    public void getyuekaInfo()
    {
        MasterServer.yueka_getInfo.getMe().send();
    }

    public void ongetyuekaInfoOk(string _baseThreadData)
    {
        Debug.Log("月卡剩余天数：" + _baseThreadData);
        // Throws FormatException if the server text is not an integer, leaving m_YueKaShengYuDay
        // unchanged.
        Account.getMe().m_YueKaShengYuDay = System.Convert.ToInt32(_baseThreadData);
    }

    public void ongetyuekaInfoError(string _baseThreadData)
    {
        ui_messageBox2.getMe().setString(_baseThreadData);
        Debug.Log(_baseThreadData);
    }
    //匹配房
    public bool pipei()
    {
        if (m_roomlists==null)
        {
            MasterServer._pipei.getMe().send(string.Empty, Account.getMe().m_touxiang);
            return true;    
        }
        if (m_roomlists != null)
        {
            if (m_roomlists.Count == 0)
            {
                MasterServer._pipei.getMe().send(string.Empty, Account.getMe().m_touxiang);
                return true;  
            }
        }
        // Keeps the server's list order, so within each rule the earliest room wins.
        List<roomInfo> templist = new List<roomInfo>();
        for (int i = 0; i < m_roomlists.Count; i++)
        {
            roomInfo _roomInfo = (roomInfo)m_roomlists[i];
            if (_roomInfo.isfull() == false)
            {
                templist.Add(_roomInfo);
            }
        }
        //人数最少
        for (int i = 0; i < templist.Count; i++)
        {
            roomInfo _roomInfo = templist[i];
            if (_roomInfo.playerNum == 1)
            {
                MasterServer._pipei.getMe().send(_roomInfo.roomId, Account.getMe().m_touxiang);
                return true;
            }
        }

        //100ping
        for (int i = 0; i < templist.Count; i++)
        {

            roomInfo _roomInfo = templist[i];
            if (_roomInfo.ping < 100)
            {
                MasterServer._pipei.getMe().send(_roomInfo.roomId, Account.getMe().m_touxiang);
                return true;
            }
        }


        //150ping
        for (int i = 0; i < templist.Count; i++)
        {
            roomInfo _roomInfo = templist[i];
            if (_roomInfo.ping < 150)
            {
                MasterServer._pipei.getMe().send(_roomInfo.roomId, Account.getMe().m_touxiang);
                return true;
            }
        }

        // This loop returns on its first pass, so it sends for templist[0] when none of the
        // earlier rules matched.
        for (int i = 0; i < templist.Count; i++)
        {
            roomInfo _roomInfo = templist[i];
            MasterServer._pipei.getMe().send(_roomInfo.roomId, Account.getMe().m_touxiang);
            return true;
        }
        if (templist != null)
        {
            if (templist.Count == 0)
            {
                MasterServer._pipei.getMe().send(string.Empty, Account.getMe().m_touxiang);
                return true;
            }
        }
        ui_netConnecting.ShowOrHide(false);
        ui_messageBox2.getMe().setString("搜索失败！");
        return false;
    }
    public void onPipeiOk(string in_roomId, string in_MasterServerip, string in_MasterServerPort)
    {
        // The same ip and port are stored on pClientRoomMgr and passed to connectPServer twice.
        pClientRoomMgr.Instance.m_roomId = in_roomId;
        pClientRoomMgr.Instance.m_MasterServerip = in_MasterServerip;
        pClientRoomMgr.Instance.m_MasterServerPort = System.Convert.ToInt32(in_MasterServerPort);
        pClientMgr.getMe().connectPServer(
                                pClientRoomMgr.Instance.m_MasterServerip, pClientRoomMgr.Instance.m_MasterServerPort,
                            pClientRoomMgr.Instance.m_MasterServerip, pClientRoomMgr.Instance.m_MasterServerPort);
    }
    public void onPipeiError(string _baseThreadData)
    {
        ui_netConnecting.ShowOrHide(false);
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
    }


    //切换房间
    public bool speedChanage()
    {

        // Sends the current room id so the server can offer a different one. The false return does
        // not mean failure; the outcome arrives in onChanageroomOk.
        MasterServer.qiehuanfangjian.getMe().send(pClientRoomMgr.Instance.m_roomId, Account.getMe().m_touxiang);
        return false;
    }
    public void onChanageroomOk(string in_roomId, string in_MasterServerip, string in_MasterServerPort)
    {
        // Getting back the same room id means nothing else was available. The current connection
        // is kept and a message is shown.
        if (pClientRoomMgr.Instance.m_roomId == in_roomId)
        {
            ui_netConnecting.ShowOrHide(false);
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("切换没有房间可以切换。");
            return;
        }
        // The current room connection is shut down before the new address overwrites the stored
        // one, then the client connects to the new server.
        pClientRoomMgr.getMe().shutdown(false);
        pClientRoomMgr.Instance.m_roomId = in_roomId;
        pClientRoomMgr.Instance.m_MasterServerip =  in_MasterServerip;
        pClientRoomMgr.Instance.m_MasterServerPort = System.Convert.ToInt32(in_MasterServerPort);
        pClientMgr.getMe().connectPServer(
                                pClientRoomMgr.Instance.m_MasterServerip, pClientRoomMgr.Instance.m_MasterServerPort,
                            pClientRoomMgr.Instance.m_MasterServerip, pClientRoomMgr.Instance.m_MasterServerPort);
    }
    public void onChanageroomError(string _baseThreadData)
    {
        ui_netConnecting.ShowOrHide(false);
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
    }

    public void returnRoomList()
    {
        // The list is cleared first, so a pipei call made before the response arrives sends an
        // empty room id. The room list panel is switched to SetDontPiPei until a response calls
        // SetCanPiPei.
        m_roomlists = null;
        if (ui_roomlist.getMe())
        {
            ui_roomlist.getMe().SetDontPiPei();
        }
        MasterServer.getroomlist.getMe().send();
    }
    /// <summary>
    /// Reads only the "data" object. Each child key becomes the room id unless the room's own
    /// "roomid" field replaces it. For example,
    /// {"data":{"r1":{"name":"A","playerSize":"2","maxplaysize":"4"}}} yields roomId r1, playerNum
    /// 2 and maxplaysize 4. Ping is not set here.
    /// </summary>
    public void onRoomListOk(string _baseThreadData, JObject _jObject)
    {
        logMgr.log("onRoomListOk:"+ _baseThreadData);
        m_roomlists = new List<roomInfo>();
        foreach (KeyValuePair<string, JToken> jpair in _jObject)
        {
            if (jpair.Key == "data")
            {
                foreach (KeyValuePair<string, JToken> roomJson in (JObject)jpair.Value)
                {
                    roomInfo _roominfo = new roomInfo();
                    _roominfo.roomId = roomJson.Key;
                    // The room is added before its fields are read, so a FormatException in a
                    // numeric field leaves a partly filled room in m_roomlists.
                    m_roomlists.Add(_roominfo);
                    foreach (KeyValuePair<string, JToken> roomkey in (JObject)roomJson.Value)
                    {
                        if (roomkey.Key == "name")
                        {
                            _roominfo.roomName = roomkey.Value.ToString();
                        }
                        if (roomkey.Key == "roomid")
                        {
                            _roominfo.roomId = roomkey.Value.ToString();
                            logMgr.log("onRoomListOk roomid：" + _roominfo.roomId);
                        }
                        if (roomkey.Key == "playerSize")
                        {
                            _roominfo.playerNum = System.Convert.ToInt32(roomkey.Value.ToString());
                        }
                        if (roomkey.Key == "touxiang")
                        {
                            _roominfo.roomIcon = roomkey.Value.ToString();
                        }
                        if (roomkey.Key == "MasterIp")
                        {
                            string s = roomkey.Value.ToString();
                            _roominfo.masterIp = s;
                        }
                        if (roomkey.Key == "MasterPort")
                        {
                            string s = roomkey.Value.ToString();
                            _roominfo.masterPort = System.Convert.ToInt32(s);
                        }
                        if (roomkey.Key == "maxplaysize")
                        {
                            string s = roomkey.Value.ToString();
                            _roominfo.maxplaysize = System.Convert.ToInt32(s);
                        }
                    }
                }
            }

        }
        if (ui_roomlist.getMe())
        {
            ui_roomlist.getMe().UpdateRoomList(m_roomlists, true);
            ui_roomlist.getMe().SetCanPiPei();
        }
    }
    public void onRoomListError(string _baseThreadData)
    {
        // The field goes back to null, but the panel is given an empty list so it still redraws
        // and re-enables matching.
        m_roomlists = null;
        List<roomInfo> templist = new List<roomInfo>();
        if (ui_roomlist.getMe())
        {
            ui_roomlist.getMe().UpdateRoomList(templist, true);
            ui_roomlist.getMe().SetCanPiPei();
        }
        ui_netConnecting.ShowOrHide(false);
        // The server's specific no-rooms reply is handled silently. Any other error text is put
        // into the message box, which this method does not show itself.
        if (_baseThreadData == "没有房间!")
        {
            return;
        }
        ui_messageBox2.getMe().setString(_baseThreadData);
    }


    //房间直接进入
    public bool findConnectRoom(string roomid, string mima)
    {
        // Outside Home mode, asking for the room already held in pClientRoomMgr is refused
        // locally. In Home mode the request is always sent.
        if (xj_GameManager.getMe().GetMode() != GameMode.Home)
        {
            if (roomid == pClientRoomMgr.getMe().m_roomId)
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString("没有对应房间");
                return false;
            }
        }
        MasterServer.findRoom.getMe().send(string.Empty, roomid, mima);
        return true;
    }
    public void onfindRoomOk(string roomname, string roomid, string masterserverip, string masterserverport, int playsize,string touxiang)
    {
        // Unlike the match and create callbacks, this one also stores the room name, owner value
        // and player count before connecting.
        pClientRoomMgr.Instance.m_roomId = roomid;
        pClientRoomMgr.Instance.m_RoomName = roomname;
        pClientRoomMgr.Instance.m_OwerTouxiang = touxiang;
        pClientRoomMgr.Instance.m_playsize = playsize;
        pClientRoomMgr.Instance.m_MasterServerip = masterserverip;
        pClientRoomMgr.Instance.m_MasterServerPort = System.Convert.ToInt32(masterserverport);
        logMgr.log("onfindRoomOk");
        pClientMgr.getMe().connectPServer(
                                pClientRoomMgr.Instance.m_MasterServerip, pClientRoomMgr.Instance.m_MasterServerPort,
                            pClientRoomMgr.Instance.m_MasterServerip, pClientRoomMgr.Instance.m_MasterServerPort);
    }
    public void onfindRoomError(string _baseThreadData)
    {
        ui_netConnecting.ShowOrHide(false);
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
        logMgr.log("onfindRoomError");
    }


    //建立房间
    int m_createRoomNum = 0;
    /// <summary>
    /// All arguments are kept in fields so OnCreateRoomError can resend the same request.
    /// OnCreateRoomError is handed to the connecting panel as its callback.
    /// </summary>
    public void createRoom(string roomname, string touxiang = "", string mima = "", int roomsize = 4,bool isfirst = true)
    {
        if(isfirst)
        {
            m_createRoomNum = 2;
        }
        m_roomname = roomname;
        m_touxiang = touxiang;
        m_mima = mima; 
        m_roomsize = roomsize;
        MasterServer._createRoom.getMe().send(roomname, touxiang, mima,roomsize);
        ui_netConnecting.setString("创建房间中...", OnCreateRoomError);
    }

    /// <summary>
    /// With the count at 2, the first call drops it to 1 and resends with isfirst false; the second
    /// call drops it to 0 and stops. That gives two sends in all. The server error callback
    /// oncreateRoomError is separate and does not retry.
    /// </summary>
    public void OnCreateRoomError()
    {
        m_createRoomNum --;
        if(m_createRoomNum > 0)
        {
            createRoom(m_roomname, m_touxiang, m_mima, m_roomsize,false);
        }
    }
    string m_roomname = string.Empty;
    int m_roomsize = 4;
    public void oncreateRoomOk(string in_roomId, string in_MasterServerip, string in_MasterServerPort)
    {
        pClientRoomMgr.Instance.m_roomId = in_roomId;
        logMgr.log("oncreateRoomOk roomid:" + pClientRoomMgr.Instance.m_roomId);
        // The create-room panel is hidden before the connection to the room server starts.
        ui_creatRoom.ShowOrHide(false);
        pClientRoomMgr.Instance.m_MasterServerip = in_MasterServerip;
        pClientRoomMgr.Instance.m_MasterServerPort = System.Convert.ToInt32(in_MasterServerPort);
        pClientMgr.getMe().connectPServer(
                                pClientRoomMgr.Instance.m_MasterServerip, pClientRoomMgr.Instance.m_MasterServerPort,
                            pClientRoomMgr.Instance.m_MasterServerip, pClientRoomMgr.Instance.m_MasterServerPort);
    }
    public void oncreateRoomError(string _baseThreadData)
    {
        ui_netConnecting.ShowOrHide(false);
        logMgr.log("oncreateRoomError");
        ui_messageBox2.ShowOrHide(true);

        ui_messageBox2.getMe().setString(_baseThreadData);
    }

    public void Getyanzhenma(string youxiang)
    {
        MasterServer.getyanzhengma.getMe().send(youxiang);
    }

    public void OnGetyanzhenmaOk(string _baseThreadData)
    {
        // Whatever text the server returns is shown to the user.
        string youxiang = _baseThreadData;
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(youxiang);
    }

    public void OnGetyanzhenmaError(string _baseThreadData)
    {
        string error = _baseThreadData;
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(error);
    }

    public void YouxiangLogin(string youxiang, string mima, string deviceid)
    {
        // Follows the same order as loginWeixin: setyuyan first, then the account login request.
        MasterServer.setyuyan.getMe().send();

        ui_netConnecting.ShowOrHide(true);
        MasterServer.yx_getyzm.getMe().Send(youxiang, mima, deviceid);

        // Keeps the account and password locally with isquicklogin cleared; they are written out
        // by SaveData_Local on success in the login scene.
        DataMgr.getMe().m_localData.youxiang = youxiang;
        DataMgr.getMe().m_localData.mima = mima;
        DataMgr.getMe().m_localData.isquicklogin = false;
    }
    /// <summary>
    /// Same steps as onloginWeixinOk, with loginid as the second parameter. It also hides UI_denglu
    /// in the login scene and records analytics account type TYPE1.
    /// </summary>
    public void OnYouxiangLoginOk(string playid, string _loginid, string name, int level, int exp, int gold,
                        string chucilogin, string tili, string buy_tili, string LimitTili,string _4v4score,
                        string _pifudata)
    {
        m_loginServer = true;
        m_islogin = true;

        m_loginid = _loginid;

        Account.getMe().setPlayId(System.Convert.ToInt32(playid));
        Account.getMe().m_playerlevel = level;
        Account.getMe().m_playercurexp = exp;
        Account.getMe().m_gold = gold;
        Account.getMe().m_tili = System.Convert.ToInt32(buy_tili) + System.Convert.ToInt32(tili);
        Account.getMe().m_Limittili = System.Convert.ToInt32(LimitTili);
        Account.getMe().m_4v4LadderScore = System.Convert.ToInt32(_4v4score);
        Account.getMe().m_pifudata = _pifudata;
        DataMgr.getMe().LoadData(Account.getMe().m_pifudata);

        ui_netConnecting.ShowOrHide(false);
        if (SceneManager.GetActiveScene().name == "login")
        {
            ui_ConfirmLogin.ShowOrHide(true);
            UI_denglu.ShowOrHide(false);
            DataMgr.getMe().SaveData_Local();
            if (chucilogin == "0")
            {
                ischucilogin = true;
            }
            else
            {
                ischucilogin = false;
            }
        }
        MasterServer.loginplayermsg.getMe().send(Account.getMe().getPlayId().ToString());

        TalkingDataPlugin.OnLogin(playid, TalkingDataAccountType.TYPE1, name);
    }
    public void OnYouxiangLoginError(string _baseThreadData)
    {
        ui_netConnecting.ShowOrHide(false);
        m_loginServer = false;
        logMgr.log("onyouxiangloginError");
        if (SceneManager.GetActiveScene().name == "login")
        {
            UI_denglu.ShowOrHide(true);
        }
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
    }

    public void YouxiangZhuce(string youxiang, string mima, string yanzhenma)
    {
        MasterServer.zhuce_acc_mima.getMe().send(youxiang, mima, yanzhenma);
    }

    public void OnYouxiangZhuceOk(string _baseThreadData)
    {
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
        // Confirming the message swaps the registration panel for the login panel, the same as
        // closezhuce.
        ui_messageBox2.getMe().setCallBackFunc_ok(() => {
            UI_Zhuce.ShowOrHide(false); UI_denglu.ShowOrHide(true);});
        
    }

    public void OnYouxiangZhuceError(string _baseThreadData)
    {
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
    }
    void closezhuce()
    {
        UI_Zhuce.ShowOrHide(false);
        UI_denglu.ShowOrHide(true);
    }

    public void Getmima(string youxiang, string yanzhenma)
    {
        MasterServer.yx_wangji.getMe().Send(youxiang, yanzhenma);
    }

    public void OnGetmimaOk(string _baseThreadData)
    {
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
        // closemima runs when the message is confirmed and returns the user to the login panel.
        ui_messageBox2.getMe().setCallBackFunc_ok(closemima);
    }

    public void OnGetmimaError(string _baseThreadData)
    {
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
    }
    void closemima()
    {
        UI_zhaohuimima.ShowOrHide(false);
        UI_denglu.ShowOrHide(true);
    }
    public void GetIsBangdingyouxiang(string acc, string playid)
    {
        MasterServer.yx_isbang.getMe().Send(acc, playid);
    }

    public void OnIsbangdingOk(string _baseThreadData)
    {
        // Convert.ToBoolean accepts "True" or "false" in any letter case but throws
        // FormatException on other text such as "1".
        isbangding = System.Convert.ToBoolean(_baseThreadData);
    }

    public void OnIsbangdingError(string _baseThreadData)
    {
        // A failed check counts as bound.
        isbangding = true;
    }

    /// <summary>
    /// Starts as true, so until the server answers "false" the account reads as already bound.
    /// </summary>
    public bool isbangding = true;

    public void Bangdingyouxiang(string youxiang, string mima, string yanzhengma, string playid, string devid)
    {
        MasterServer.yx_bind.getMe().Send(youxiang, mima, yanzhengma, playid, devid);
    }

    public void OnbangdingOk(string _baseThreadData)
    {
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
        isbangding = true;
        if (ui_PlayerInfo.getMe())
        {
            // The bind control on the player info panel is hidden only if that panel exists.
            ui_PlayerInfo.getMe().m_bangding.gameObject.SetActive(false);
        }
        UI_bangding.ShowOrHide(false);
    }

    public void OnbangdingError(string _baseThreadData)
    {
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(_baseThreadData);
    }







    public void getServerlist()
    {
        // Sends the httptestipv4 request; OnServerListOk does nothing with a result.
        httptestipv4.getMe().Send();
    }
    public void OnServerListOk(string jsonText)
    {
    }
    public void OnServerListError(string error)
    {
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString("网络连接失败！");
        // Confirming the failure message exits the game.
        ui_messageBox2.getMe().setCallBackFunc_ok(() => {
            xj_GameManager.getMe().ExitGame();
        });
    }


    public void GetVersion()
    {
        if (g_getversion == 0)
        {
            MasterServer.getVersion.getMe().send();
        }
        g_getversion = 1;
    }

    public void OnGetVersionOkEx(string version)
    {
        logMgr.log("服务器版本：" + version);
        // Both strings are parsed as floats with Convert.ToSingle using the current culture, so
        // "1.2" vs "1.15" compares 1.2 >= 1.15. Equal or newer local versions continue to login;
        // an older one leads to the store prompt.
        if (Convert.ToSingle(CommonConstants.GAMEVERSION) >= Convert.ToSingle(version))
        {
            netloopDontdestroy.getMe().showWechatLoginUI();
        }
        else
        {
            ui_messageBox2.ShowOrHide(true);
            string strs = "您当前的版本为" + CommonConstants.GAMEVERSION + "，最新版为" + version + "，将前往AppStore下载最新版本。";
            ui_messageBox2.getMe().setString(strs);
            ui_messageBox2.getMe().setCallBackFunc_ok(() =>
            {
                GetNetStyle.OpenAppStore("YOUR_APP_STORE_ID");
            });
        }
    }
    public void OnGetVersionOk(string version)
    {
        // Both result entry points share one comparison path.
        OnGetVersionOkEx(version);
    }

    public void OnGetVersionError(string error)
    {
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString(error);
        // A version-check failure shows the server's text, and confirming exits the game.
        ui_messageBox2.getMe().setCallBackFunc_ok(() => {
            xj_GameManager.getMe().ExitGame();
        });
    }
    public void GetIsDaLuanDouRoom(string playerid, string roomid)
    {
        MasterServer.isInRoom.getMe().send(roomid);
    }

    /// <summary>
    /// "1" means the room is still valid, so map info and the hang-up status are requested. Any
    /// other value, or an error, closes the room connection with shutdown(false).
    /// </summary>
    public void OnGetIsDaLuanDouRoomOk(string m_strData)
    {
        string temp = m_strData;
        if (temp == "1")
        {
            pClientMsgGetMapInfo.getMe().GetMap();
            pClientMsgSendGuaJi.getMe().SendGuajiToServer(false);
        }
        else
        {
            pClientRoomMgr.getMe().shutdown(false);
        }
    }

    public void OnGetIsDaLuanDouRoomError(string _baseThreadData)
    {
        pClientRoomMgr.getMe().shutdown(false);
    }

    public void SendCDkey(string playerid, string CDkey)
    {
        // Only the code is sent; playerid is not part of the request.
        MasterServer.duihuanmaCheck.getMe().send(CDkey);
    }

    /// <summary>
    /// An empty string skips that reward. int.Parse throws on non-numeric text, and that stops the
    /// method before ExchangeHandleMgr.Next. When both gold and skin are present, the success panel
    /// is set up twice, once per reward.
    /// </summary>
    public void OnCDkeOk(string gold, string pifu)
    {
        if (gold != string.Empty)
        {
            string path = "ui_new/ui_new/duihuanma/jinbi";
            string title = gold;
            Account.getMe().m_gold += int.Parse(gold);
            UI_Exchange.ShowOrHide(false);
            UI_ExchangeSuccess.ShowOrHide(true);
            UI_ExchangeSuccess.getMe().RigisterCallback(path, title);
        }
        if (pifu != string.Empty)
        {
            // The skin icon path is built from the same id string that is parsed for UnLockSkin.
            string path = "ui_new/ui_new/duihuanma/" + pifu;
            string title = "+1";
            skinMgr.getMe().UnLockSkin(int.Parse(pifu));
            UI_Exchange.ShowOrHide(false);
            UI_ExchangeSuccess.ShowOrHide(true);
            UI_ExchangeSuccess.getMe().RigisterCallback(path, title);
        }
        ExchangeHandleMgr.getMe().Next();       
    }

    public void OnCDkeyError(string error)
    {
        Debug.Log("error: "+error);
        UI_ExchangeFail.ShowOrHide(true);
        UI_ExchangeFail.getMe().SetString(error);
    }


    public void SendtimeLimit(string playerid)
    {
        MasterServer.TimeLimit.getMe().send();
    }

    public void OnTimelimitOk()
    {
        // The server's answer sets guoqing to 1 on success and 0 on error.
        skinMgr.getMe().guoqing =1;
    }

    public void OnTimelimitError()
    {
        skinMgr.getMe().guoqing = 0;
        Debug.Log("_baseThreadData:");
    }







    /// <summary>
    /// Proxy hosts waiting to be pinged: filled by OnproxyudpOk and taken one at a time by
    /// loopping.
    /// </summary>
    public Queue<proxyipport> _proxyipport_list_ip_ping = new Queue<proxyipport>();
    /// <summary>
    /// Hosts with a measured ping, added by pingcalback. Entries of both address families are kept
    /// here, and getproxyipport filters them by isipv6.
    /// </summary>
    public List<proxyipport> _proxyipport_list_ipv4 = new List<proxyipport>();


    //code struct 3
    public void httpgetProxylist()
    {
        // Both collections are replaced with new ones before the request, so results from an
        // earlier fetch are gone.
        _proxyipport_list_ip_ping = new Queue<proxyipport>();
        _proxyipport_list_ipv4 = new List<proxyipport>();
        httpproxyudp.getMe().send();
    }

    /// <summary>
    /// Returns the lowest-ping entry whose isipv6 matches GetNetStyle.IsIpv6(). The bound starts at
    /// 1000, so entries at 1000 or more are never chosen, and ties keep the earlier entry. For
    /// (v4,120), (v6,40), (v4,90) on IPv4 it returns the 90 entry. It returns null when nothing
    /// qualifies.
    /// </summary>
    public proxyipport getproxyipport()
    {
        List<proxyipport> _proxyipport_list = _proxyipport_list_ipv4;
        if (_proxyipport_list.Count > 0)
        {
            int ping = 1000;
            proxyipport temp = null;
            foreach (proxyipport item in _proxyipport_list)
            {
                if (item.isipv6 == GetNetStyle.IsIpv6())
                {
                    if (ping > item.ping)
                    {
                        temp = item;
                        ping = temp.ping;
                    }
                }
            }
            return temp;
        }
        return null;
    }

    public void pingcalback(int ping)
    {
        // The ping is written onto the object held in pclient.ICMPPing.m_proxyipport, and that
        // same object is appended to the measured list.
        pclient.ICMPPing.m_proxyipport.ping = ping;
        _proxyipport_list_ipv4.Add(pclient.ICMPPing.m_proxyipport);
        logMgr.log("获得中转服务器:" + (pclient.ICMPPing.m_proxyipport.ip));
        logMgr.log("获得中转服务器ping:" + (ping));
    }

    public void loopping()
    {
        // Runs one ping at a time. It does nothing while the queue is empty or while
        // pclient.ICMPPing.s_unityPing is still set, and otherwise starts a ping for the next
        // queued host.
        if (_proxyipport_list_ip_ping.Count <= 0)
        { 
            return;
        }
        if (pclient.ICMPPing.s_unityPing != null)
        {
            return;
        }
        proxyipport item = _proxyipport_list_ip_ping.Dequeue();
        pclient.ICMPPing.CreatePing(item, pingcalback);
    }
    public void OnproxyudpOk(string m_strData)
    {
        // JObject.Parse throws on text that is not valid JSON, and that exception is not caught
        // here.
        JObject o = JObject.Parse(m_strData);
        string errormsg = string.Empty;
        if (o["errormsg"] != null)
        {
            errormsg = o["errormsg"].ToString();
        }
        // Treats every top-level property as a host entry. Values without ip, port or isipv6,
        // including plain values such as the errormsg string, throw inside the try and are
        // skipped, so only complete entries are queued for pinging.
        foreach (KeyValuePair<string, JToken> jpair in o)
        {
            try
            {
                proxyipport _proxyipport = new proxyipport();
                _proxyipport.ip = jpair.Value["ip"].ToString();
                _proxyipport.port = Convert.ToInt32(jpair.Value["port"].ToString());
                _proxyipport.isipv6 = Convert.ToBoolean(jpair.Value["isipv6"].ToString());
                _proxyipport_list_ip_ping.Enqueue(_proxyipport);
            }
            catch (Exception)
            {
                
            }
        }
    }



    //code struct 2
    public void getroomlistnew(baseThreadData _baseThreadData)
    {
        
    }
    public void OnproxyudpError(string _baseThreadData)
    {
        
    }
    public void onroomlist_newroom_ok(baseThreadData _baseThreadData)
    {
      
    }
    public void onroomlist_newroom_Error(baseThreadData _baseThreadData)
    {
        
    }
}
