/*
 * Moves a barrier back and forth along one axis on the server and drags along whatever rests on
 * it. Each frame Update first measures how far the barrier moved since the last frame and adds
 * that offset to the roots of the objects touching it. Then, on the server only, it counts down a
 * start delay before OnMove drives the chosen pattern. The patterns share _Timer and the direction
 * flags. A new pattern requested in _SetMoveType only takes effect once the barrier is back within
 * 0.05 of its first position.
 */
using System.Collections.Generic;
using UnityEngine;

public class BarrierMove : MonoBehaviour
{
    public bool _IsRightMove = true;
    public bool _IsUpMove = true;
    public MoveType _CurMoveType;
    public MoveType _SetMoveType;
    public float _Time = 5f;
    public float _Timer;
    public float _MoveTime = 2f;
    public float _Speed;

    public bool _IsFirst = true;

    //初始位置
    public Vector3 FirstPosition;

    public Vector3 mStartPos;
    public Vector3 dir;

    /// <summary>
    /// Keyed by the root of each colliding object; the list holds the colliding child transforms,
    /// so a root is released only when all its touching parts have left.
    /// </summary>
    public Dictionary<Transform, List<Transform>> playertrans = new Dictionary<Transform, List<Transform>>();

    void Awake()
    {
        FirstPosition = transform.position;
        _IsFirst = true;
        mStartPos = transform.position;
    }

    void Update()
    {
        // Measured before the server check and from the actual position, so riders follow the
        // barrier on every machine, whatever moved it.
        dir = transform.position - mStartPos;
        mStartPos = transform.position;
        FollowMove(dir);

        if (!CommonConstants.isServer)
        {
            return;
        }

        // _Time is a start delay: nothing moves until it reaches zero, and it keeps falling below
        // zero afterwards.
        _Time -= Time.deltaTime;
        if (_Time <= 0)
        {
            OnMove();
            _Timer += Time.deltaTime;

            // The switch waits until the barrier is back near FirstPosition, so the new pattern
            // starts from the origin; resetting _Timer and _IsFirst restarts the half-length first
            // leg.
            if (_CurMoveType != _SetMoveType)
            {
                if ((transform.position - FirstPosition).magnitude <= 0.05f)
                {
                    _CurMoveType = _SetMoveType;
                    _Timer = 0;
                    _IsFirst = true;
                }
            }
        }
    }

    void OnMove()
    {
        if (_CurMoveType == MoveType.单方向左右)
        {
            SingleRightMove(_MoveTime);
        }
        else if (_CurMoveType == MoveType.单方向上下)
        {
            SingleUpMove(_MoveTime);
        }
        else if (_CurMoveType == MoveType.双方向上下)
        {
            DoubleUpMove();
        }
        else if (_CurMoveType == MoveType.双方向左右)
        {
            DoubleRightMove();
        }
    }

    /// <summary>
    /// Flips direction every moveTime seconds of _Timer. The first branch resets _Timer to 0, so
    /// the second cannot flip back in the same frame unless moveTime is 0. With moveTime 2 and
    /// speed 1 the barrier goes 2 units right, then 2 units left.
    /// </summary>
    void SingleRightMove(float moveTime)
    {
        if (_Timer >= moveTime && _IsRightMove)
        {
            _IsRightMove = false;
            _Timer = 0;
        }
        if (_Timer >= moveTime && !_IsRightMove)
        {
            _IsRightMove = true;
            _Timer = 0;
        }
        if (_IsRightMove)
        {
            transform.Translate(Vector3.right * _Speed * Time.deltaTime, Space.World);
        }
        else
        {
            transform.Translate(Vector3.left * _Speed * Time.deltaTime, Space.World);
        }
    }

    void SingleUpMove(float moveTime)
    {
        if (_Timer >= moveTime && _IsUpMove)
        {
            _IsUpMove = false;
            _Timer = 0;
        }
        if (_Timer >= moveTime && !_IsUpMove)
        {
            _IsUpMove = true;
            _Timer = 0;
        }
        if (_IsUpMove)
        {
            transform.Translate(Vector3.up * _Speed * Time.deltaTime, Space.World);
        }
        else
        {
            transform.Translate(Vector3.down * _Speed * Time.deltaTime, Space.World);
        }
    }


    /// <summary>
    /// The first leg runs for only half of _MoveTime, so the swing is centred on the start. With
    /// _MoveTime 2 and speed 1 it goes up 1, then down 2 and up 2 again and again, moving between
    /// +1 and −1 around the start.
    /// </summary>
    void DoubleUpMove()
    {
        if (_IsFirst)
        {
            if (_Timer >= _MoveTime / 2)
            {
                _IsFirst = false;
            }
            SingleUpMove(_MoveTime / 2);
        }
        else
        {
            SingleUpMove(_MoveTime);
        }
    }


    void DoubleRightMove()
    {
        if (_IsFirst)
        {
            if (_Timer >= _MoveTime / 2)
            {
                _IsFirst = false;
            }
            SingleRightMove(_MoveTime / 2);
        }
        else
        {
            SingleRightMove(_MoveTime);
        }
    }


    /// <summary>
    /// Riders destroyed while on the barrier are purged first, because Unity's overloaded ==
    /// reports destroyed transforms as null.
    /// </summary>
    public void FollowMove(Vector3 dir)
    {
        RemoveNullKey(playertrans);
        foreach (KeyValuePair<Transform, List<Transform>> item in playertrans)
        {
            item.Key.position += dir;
        }
    }

    public void RemoveNullKey(Dictionary<Transform, List<Transform>> dic)
    {
        List<Transform> nullKeys = new List<Transform>();
        foreach (Transform item in dic.Keys)
        {
            if (item == null)
            {
                nullKeys.Add(item);
            }
        }
        foreach (Transform item in nullKeys)
        {
            dic.Remove(item);
        }
    }

    /// <summary>
    /// Several colliders of one object share a root, so the object is moved only once per frame but
    /// each part is tracked on its own for exit.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (playertrans.ContainsKey(collision.transform.root))
        {
            playertrans[collision.transform.root].Add(collision.transform);
        }
        else
        {
            playertrans.Add(collision.transform.root, new List<Transform>());
            playertrans[collision.transform.root].Add(collision.transform);
        }
    }

    /// <summary>
    /// The root is dropped only when its last touching part leaves.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
        if (playertrans.ContainsKey(collision.transform.root))
        {
            playertrans[collision.transform.root].Remove(collision.transform);
            if (playertrans[collision.transform.root].Count == 0)
            {
                playertrans.Remove(collision.transform.root);
            }
        }
    }
}
