/*
 * Keeps a first-in-first-out queue of pending exchange results, each holding an image path, a
 * count text and the callback that displays them. A single lazily created ExchangeHandleMgr owns
 * the queue. Create adds an entry to the queue. Next takes the oldest entry, opens the exchange
 * success window and passes the entry's image path and count to its callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExchangeHandle
{
    public string imgPath;
    public string count;
    public ExchangeHandler handler;

    public ExchangeHandle(string _imgPath, string _count, ExchangeHandler _handler)
    {
        this.imgPath = _imgPath;
        this.count = _count;
        this.handler = _handler;
    }

}

public class ExchangeHandleMgr 
{
    static ExchangeHandleMgr instance;
    Queue<ExchangeHandle> handles = new Queue<ExchangeHandle>();
    
    public static ExchangeHandleMgr getMe()
    {
        if (instance == null)
        {
            instance = new ExchangeHandleMgr();
        }
        return instance;
    }
    public int EventCount
    {
        get
        {
            return handles.Count;
        }
    }
    public void Create(string _imgPath, string _count, ExchangeHandler _handler)
    {
        ExchangeHandle handle = new ExchangeHandle(_imgPath, _count, _handler);
        handles.Enqueue(handle);
    }

    public void Next()
    {
        // Queue.Dequeue throws InvalidOperationException on an empty queue, so callers check
        // EventCount first, as UI_ExchangeSuccess does.
        var handle = handles.Dequeue();        
        if (handle != null)
        {
            UI_ExchangeSuccess.ShowOrHide(true);
            handle.handler(handle.imgPath, handle.count);
        }       
    }
}
