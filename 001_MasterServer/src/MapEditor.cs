/*
 * Lets the user draw rectangles with the mouse. Pressing creates a sprite at the cursor, dragging
 * stretches it between the press point and the current point, and releasing spawns an object with
 * a BoxCollider sized to the sprite. Drawing starts only when the pointer is not over UI and a
 * button callback has been assigned; that callback chooses which sprite resource path is loaded.
 * The state is Press between mouse down and mouse up, and Realse otherwise.
 */
using UnityEngine;

public enum MouseState
{
    Press =0,
    Drag =1,
    Realse =2,
}
public class MapEditor : MonoBehaviour
{
    private Vector3 m_startPos;
    private Vector3 m_curPos;
    private GameObject m_curObj;
    private MouseState m_curState;
    public ClickUIBtn_callBack m_BtnCallBack;
    public string m_loadimagePath;
    private float m_curSpriteConstX;
    private float m_curSpriteConstY;
    /// <summary>
    /// The collider object sits 1.5 units further along z than the sprite.
    /// </summary>
    private Vector3 m_offect = new Vector3(0f, 0f, 1.5f);
    void Start()
    {
        m_curState = MouseState.Realse;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks on UI, or clicks made before any tool button set a callback, draw nothing.
            if (CheckMouseOverUI() || m_BtnCallBack == null)
            {
                return;
            }
            m_startPos = HandleScreenPos(Input.mousePosition);
            m_curObj = CreatObj();
            m_curState = MouseState.Press;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // A release counts only if a press started a drawing.
            if (m_curState != MouseState.Press || m_curObj == null)
            {
                return;
            }
            m_curState = MouseState.Realse;
            CreatBox();
        }
        if (m_curState == MouseState.Press)
        {
            m_curPos = HandleScreenPos(Input.mousePosition);
            SpriteRenderer sprite = m_curObj.GetComponent<SpriteRenderer>();
            sprite.transform.position = (m_startPos+ m_curPos)/2;
            // The dragged extent divided by the sprite's size at scale 1. For example, a 4-unit
            // drag on a 2-unit-wide sprite gives an x scale of 2.
            float xConst = Mathf.Abs((m_curPos - m_startPos).x) / m_curSpriteConstX;
            float yConst = Mathf.Abs((m_curPos - m_startPos).y) / m_curSpriteConstY;
            sprite.transform.localScale = new Vector3(xConst,yConst,1f);
          
        }

    }

    GameObject CreatObj()
    {
        GameObject mObj = new GameObject();
        mObj.transform.position = new Vector3(m_startPos.x,m_startPos.y,0f);
        SpriteRenderer mRender = mObj.AddComponent<SpriteRenderer>();
        if (m_BtnCallBack != null)
        {
            // Runs before the load so that it can set m_loadimagePath first.
            m_BtnCallBack();
        }
        mRender.sprite = Resources.Load<Sprite>(m_loadimagePath);
        SetImage(mRender);
        return mObj ;
    }
    void SetImage(SpriteRenderer sprite)
    {
        // Scale is reset to one so the measured bounds give the sprite's unscaled size, which the
        // drag uses as its divisor.
        sprite.transform.localScale = Vector3.one;
        m_curSpriteConstX = sprite.bounds.max.x - sprite.bounds.min.x;
        m_curSpriteConstY =  sprite.bounds.max.y - sprite.bounds.min.y;

    }
    void CreatBox()
    {
        GameObject nObj = new GameObject();
        nObj.layer = 8;
        nObj.transform.position = m_curObj.transform.position + m_offect;
        BoxCollider nCollider =  nObj.AddComponent<BoxCollider>();
        SpriteRenderer sprite = m_curObj.GetComponent<SpriteRenderer>();

        float xConst = sprite.bounds.max.x - sprite.bounds.min.x;
        float yConst = sprite.bounds.max.y - sprite.bounds.min.y;
        // The collider takes the sprite's final world width and height, with a depth of 3.
        nCollider.transform.localScale = new Vector3(xConst, yConst, 3f);
    }
    private Vector3 HandleScreenPos(Vector3 Pos)
    {
        // z is always -2, whatever the camera's depth.
        return new Vector3(Camera.main.ScreenToWorldPoint(Pos).x, Camera.main.ScreenToWorldPoint(Pos).y, -2);
    }
    bool CheckMouseOverUI()
    {
        return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
    }
}
