/*
 * Owns the single WebSocket to the player game server and carries its events into the main loop.
 * `connent` resolves the address, builds a socket, wires its open, message, error and close events
 * and starts connecting asynchronously. Those callbacks can fire on other threads, so they only
 * set flags and push onto two locked queues. `loop` calls `loop_msg`, which first acts on queued
 * connection states and then passes each queued message to playermsgMgr. `connentAsync` retries
 * with the stored address until the attempt count passes 20.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic; 
using WebSocketSharp; 
using System;
using System.Net;

namespace MasterServer
{
	public  class playerwebsocketMgr
	{
		//单例	
		private static playerwebsocketMgr g_playerwebsocketMgr;
		
		WebSocketSharp.WebSocket m_ws;
		private string loginServerIp = string.Empty;
		/// <summary>
		/// Stays false until loop_msg processes the first state 0; after that every successful open
		/// queues 1 instead of 0.
		/// </summary>
		public bool isFirstConnect;
		private int loginServerPort;
		public bool m_isconnecting;

		/// <summary>
		/// Attempts since the last successful open: connent increments it, OnConnect resets it to
		/// 0, and connentAsync gives up once it is above 20.
		/// </summary>
		private int m_connectCount;
		private float _connentAsync;
		public bool m_isconnect;
		
		/// <summary>
		/// Connection states for loop_msg: 0 first open, 1 later open, 2 closed; a branch for 3
		/// exists but does nothing.
		/// </summary>
		Queue<int> m_Queue_msg_isconnect = new Queue<int>();
		Queue<string> m_Queue_msg = new Queue<string>();
		
		public playerwebsocketMgr()
		{
			
		}
		
		public static playerwebsocketMgr getMe()
		{
			if (g_playerwebsocketMgr == null)
			{
				g_playerwebsocketMgr = new playerwebsocketMgr();
			}
			return g_playerwebsocketMgr;
		}
		
		public WebSocketSharp.WebSocket getWS()
		{
			return m_ws;
		}
		
		public void shutdown()
		{
			if(m_ws != null)
			{
				m_ws.Close();
				m_ws = null;
			}
			loginServerIp = string.Empty;
			loginServerPort = 0;
			m_isconnecting = false;
			m_isconnect = false;
		}

		/// <summary>
		/// Under IPv6 the text is returned as given. Otherwise DNS resolution happens only when the
		/// text contains "com". The loop keeps overwriting with each address, so the last one wins
		/// unless a site-local IPv6 address is met first, which is taken at once. For example, two
		/// plain IPv4 results A then B yield B.
		/// </summary>
		public static string urltoip(string Ip)
		{
			if(GetNetStyle.IsIpv6())
			{
				return Ip;
			}
			string RT_ip = Ip;
			
			if(RT_ip.IndexOf("com") > -1)
			{
				IPHostEntry ipHost = System.Net.Dns.GetHostEntry(Ip);
				for(int i=0;i<ipHost.AddressList.Length;i++)
				{
					IPAddress ipAddr = ipHost.AddressList[i];
					bool isIpv6 = ipAddr.IsIPv6SiteLocal;
					if(isIpv6)
					{
						RT_ip = ipAddr.ToString();
						break;
					}
					RT_ip = ipAddr.ToString();
				}
			}
			return RT_ip;
		}
		public void connent(string Ip, int port)
		{
			try
			{
		
				// Port 0 means no target was set; shutdown also resets the port to 0, so this
				// blocks connecting after a shutdown until a real port is passed.
				if(port == 0)
				{
					return ;
				}
				if(CommonConstants.isServer)
				{
					return ;
				}
				//如果连接成功
				if(m_ws != null && m_ws.IsAlive)
				{
					return ;
				}
				//如果连接成功
				if(m_isconnect)
				{
					return ;
				}
				//如果正在连接
				if(m_isconnecting)
				{
					return ;
				}
				// Stored so connentAsync can later retry the same target, and copied into
				// CommonConstants.loginServerIp for other code.
				loginServerIp = urltoip(Ip);
				m_connectCount ++;
				loginServerPort = port;
				m_isconnecting = true;
				CommonConstants.loginServerIp = loginServerIp;
				// A leftover socket is closed and dropped before the new one is built.
				if(m_ws != null)
				{
					m_ws.Close();
					m_ws = null;
				}
				string ip = "ws://" + loginServerIp +  ":" + loginServerPort;
				logMgr.log( "连接玩家游戏服务器 ：websocket : " + ip);
				
		
				// Only the address is set here; no network activity starts until ConnectAsync
				// below.
				m_ws = new WebSocketSharp.WebSocket (ip);
		
				//连接成功
				m_ws.OnOpen += (sender, e) =>  
				{
					OnConnect();
				};  
		
				//收到消息
				m_ws.OnMessage += (sender, e) => {
					OnMessage(e.Data);
				};
				
				//出错
				m_ws.OnError += (sender, e) =>  
				{
					OnError(sender,e);
				};  
				
				// OnClose is generic, so it binds directly to the close event's argument type.
				m_ws.OnClose += OnClose; 
				
		
				//最后 执行连接  
				m_ws.ConnectAsync();

				 
			}
			catch (Exception)
			{
				// Clearing only the connecting flag lets a later connent or connentAsync call try
				// again.
				m_isconnecting = false;
			}
		}
		
		
		private void OnError(object sender, WebSocketSharp.ErrorEventArgs e)
		{
			logMgr.log("playererror:"+e.Message);
		}
		
		/// <summary>
		/// Runs on the socket's open event: it resets the retry count, marks the socket connected
		/// and queues 0 or 1 under the lock so the main loop reacts to it.
		/// </summary>
		private void OnConnect()
		{
			m_connectCount = 0;
			m_isconnecting = false;
			m_isconnect = true;
			lock(m_Queue_msg_isconnect)
			{
				if(isFirstConnect == false)
			    	m_Queue_msg_isconnect.Enqueue(0);// 第一次连接发送游戏登录；
				else
					m_Queue_msg_isconnect.Enqueue(1);
			}
			
			logMgr.log("playerws OnConnect  " + m_isconnect);
		}
		
		/// <summary>
		/// Queues state 2 for the loop, then closes and drops the socket so connent and
		/// connentAsync can build a fresh one.
		/// </summary>
		public void OnClose<TEventArgs>(object sender, TEventArgs e) where TEventArgs : System.EventArgs   
		{
			m_isconnect = false;
			m_isconnecting = false;
			logMgr.log("playerws OnClose" + m_isconnect);
			lock(m_Queue_msg_isconnect)
			{
				m_Queue_msg_isconnect.Enqueue(2);
			}
			if(m_ws != null)
			{
				m_ws.Close();
				m_ws = null;
			}
		}
		private void OnMessage(string data)
		{
			addMsg(data);
		}
		
		
		
		/// <summary>
		/// Locked because socket callbacks enqueue while loop_msg dequeues from the main loop.
		/// </summary>
		public virtual void addMsg(string msg)
		{
			lock(m_Queue_msg)
			{
				m_Queue_msg.Enqueue(msg);// 新收到消息添加
			}
		}

		/// <summary>
		/// 处理所有的消息
		/// </summary>
		public virtual void loop_msg()
		{
			// 连接状态
			while(m_Queue_msg_isconnect.Count > 0 )
			{
				// Count is checked outside the lock, while the dequeue and the reaction to the
				// state happen inside it.
				lock(m_Queue_msg_isconnect)
				{	
					int state = m_Queue_msg_isconnect.Dequeue();
					if(state == 0)
					{
						// Setting this here means every later open queues state 1 and takes the
						// re-login path below.
						isFirstConnect = true;
						ui_netConnecting_4v4.ShowOrHide(false);
						DataMgr.getMe().LoadData_Local();
						ui_GameLogin.ShowOrHide(true);
					}
					else if( state == 1)
					{
						ui_netConnecting.ShowOrHide(false);
						// This return leaves loop_msg entirely, so any further state items and all
						// queued messages wait for the next loop call.
						if(LoginServerMgr.getMe().m_islogin == false)
							return ;
						
						// Re-login after a reconnect: with the quick-login flag only youxiang goes
						// to loginWeixin, otherwise youxiang, mima and the device id go to
						// YouxiangLogin.
						if(DataMgr.getMe().m_localData.isquicklogin)
						{
							LoginServerMgr.getMe().loginWeixin(DataMgr.getMe().m_localData.youxiang);
						}
						else
						{
							LoginServerMgr.getMe().YouxiangLogin(DataMgr.getMe().m_localData.youxiang,DataMgr.getMe().m_localData.mima,DeviceID.Get());
						}
				 
						
					}
					else if(state == 2)
					{
						// Pressing OK in the box exits the game through xj_GameManager.
						ui_messageBox2.getMe().setString("服务器连接不上，请退出游戏");
						ui_messageBox2.getMe().setCallBackFunc_ok(()=>{Singleton<xj_GameManager>.getMe().ExitGame();});
					}
					else if(state == 3)
					{
					}
				}
			}

			//处理消息
			while(m_Queue_msg.Count > 0 )
			{
				
				lock(m_Queue_msg)
				{	
					// handle runs while m_Queue_msg is locked, so an incoming OnMessage waits
					// until it returns; an exception from handle leaves this loop with the rest
					// still queued.
					string json_text = m_Queue_msg.Dequeue();
					playermsgMgr.getMe().handle(json_text);
				}
			} 
		}
		
		/// <summary>
		/// The only place m_isconnect is refreshed from the socket's IsAlive outside the open and
		/// close events; it runs only when called from outside.
		/// </summary>
		public void updateConnect()
		{
			if(m_ws != null)
			{
				m_isconnect = m_ws.IsAlive;
			} 		
		}
		
		
		
		public  void loop(float t)
		{
			loop_msg();
		}
		
		/// <summary>
		/// Does anything only when a port was stored and the socket is neither connected nor
		/// connecting. Past 20 attempts it shows the exit box. Otherwise it shows the reconnecting
		/// panel and retries the stored address. It then calls connent again with ui_ChooseServer's
		/// current server, but that second call returns at once whenever the first has set
		/// m_isconnecting.
		/// </summary>
		public void connentAsync()
		{
			if(loginServerPort == 0)
			{
				return ;
			}
			if(m_isconnect == false && m_isconnecting == false)
			{
				if(m_connectCount > 20)
				{
					ui_netConnecting.ShowOrHide(false);
					ui_messageBox2.getMe().setString("服务器连接不上，请退出游戏");
					ui_messageBox2.getMe().setCallBackFunc_ok(()=>{Singleton<xj_GameManager>.getMe().ExitGame();});
				}
				else
				{
					httptestipv4.getMe().Send();
					ui_netConnecting.setString("重新连接网络中！");
					ui_netConnecting.ShowOrHide(true);
					connent(loginServerIp,loginServerPort);
					if(GetNetStyle.IsIpv6())
					{
						playerwebsocketMgr.getMe().connent(ui_ChooseServer.m_curServer.loginIPV6,ui_ChooseServer.m_curServer.loginport);
					}
					else
					{
						playerwebsocketMgr.getMe().connent(ui_ChooseServer.m_curServer.loginIP,ui_ChooseServer.m_curServer.loginport);
					}
				}
			}
		}
		
		/// <summary>
		/// Reads the field once into a local so a concurrent OnClose nulling m_ws cannot change it
		/// between the check and Send; unlike sendSync, this does not look at m_isconnect.
		/// </summary>
		public void send(string data)
		{
			WebSocketSharp.WebSocket ws = m_ws;
			if(ws != null)
			{
				ws.Send(data);
			}
		}
		
		/// <summary>
		/// Sends only when a socket exists and m_isconnect is true, logs the text, and uses
		/// SendAsync with a callback that ignores the result.
		/// </summary>
		public void sendSync(string data)
		{
			WebSocketSharp.WebSocket ws = m_ws;
			if(ws != null)
			{
				if(m_isconnect == false)
					return ;
				logMgr.log("playerws sendync" + data);
				ws.SendAsync(data, (bool flag)=>{});
			}
		}
		
	}
}
