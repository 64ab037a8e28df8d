/*
 * Room creation panel. Four toggle buttons set the maximum player count to 2, 4, 6 or 8. The
 * create button sends the room name, the password, the account's m_touxiang and that count to
 * LoginServerMgr.createRoom. Each toggle shows the on image of its own button and the off images
 * of the other three, and Start preselects 4. A second class closes the panel from a back button.
 */
using UnityEngine;
using UnityEngine.UI;

 
    internal class CreatRoom : MonoBehaviour
    {
        public InputField roomNameField;
        public InputField passwordField;
        public Button creatRoomBtn;

        public Button Btn_2;
        public Button Btn_4;
        public Button Btn_6;
        public Button Btn_8;

        /// <summary>
        /// The initial 8 is replaced by 4 as soon as Start calls OnClick4.
        /// </summary>
        int m_maxplaysize = 8;


        void Start()
        {
            creatRoomBtn.onClick.AddListener(OnClick);

            Btn_2.onClick.AddListener(OnClick2);
            Btn_4.onClick.AddListener(OnClick4);
            Btn_6.onClick.AddListener(OnClick6);
            Btn_8.onClick.AddListener(OnClick8);

            //默认四个人
            OnClick4();
        }

        /// <summary>
        /// Each button needs children named "on" and "off"; flag shows one and hides the other.
        /// </summary>
        void onoff(Button btn,bool flag)
        {
            Image imgon = btn.transform.Find("on").GetComponent<Image>();
            Image imgoff = btn.transform.Find("off").GetComponent<Image>();
            imgon.gameObject.SetActive(flag);
            imgoff.gameObject.SetActive(!flag);
        }

        void OnClick2()
        {
            onoff(Btn_2, true);
            onoff(Btn_4, false);
            onoff(Btn_6, false);
            onoff(Btn_8, false);

            m_maxplaysize = 2; 
        }
        void OnClick4()
        {
            onoff(Btn_2, false);
            onoff(Btn_4, true);
            onoff(Btn_6, false);
            onoff(Btn_8, false);
            m_maxplaysize = 4; 
        }
        void OnClick6()
        {
            onoff(Btn_2, false);
            onoff(Btn_4, false);
            onoff(Btn_6, true);
            onoff(Btn_8, false);
            m_maxplaysize = 6; 
        }
        void OnClick8()
        {
            onoff(Btn_2, false);
            onoff(Btn_4, false);
            onoff(Btn_6, false);
            onoff(Btn_8, true);
            m_maxplaysize = 8; 
        }


        void OnClick()
        {
            Debug.Log("当前点击按钮类名：" + this.GetType());
            // Name and password are read from the fields at click time and sent as they are, empty
            // or not.
            LoginServerMgr.getMe().createRoom(roomNameField.text, Account.getMe().m_touxiang, passwordField.text, m_maxplaysize, true);
        }
    }



    /// <summary>
    /// Needs a Button on its own GameObject, which is looked up in Start.
    /// </summary>
    internal class ui_fangjianBackBtn : MonoBehaviour
    {
        Button btn;
        // Use this for initialization
        void Start()
        {
            btn = GetComponent<Button>();
            btn.onClick.AddListener(OnClick);
        }
        void OnClick()
        {
            ui_creatRoom.ShowOrHide(false);
        }
    }
