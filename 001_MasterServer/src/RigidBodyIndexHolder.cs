/*
 * Stores a one-byte index for a rigidbody object that can be set only once. A second InitIndex
 * call logs an error and keeps the first value, and Index reads 0 before any call.
 */
using System;
using UnityEngine;

public class RigidBodyIndexHolder : MonoBehaviour {

    private byte mIndex;
    private bool mInited;

    public void InitIndex(byte index)
    {
        if (mInited)
        {
            Debug.LogError("Rigidbody on object, " + gameObject.name + " Has already been inited!");
            return;
        }
        mIndex = index;
        mInited = true;
    }

    public byte Index
    {
        get
        {
            return mIndex;
        }
    }
}
