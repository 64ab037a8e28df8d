/*
 * Lazily created singleton FIFO queue of tip records. add packs two names, two teams and a weapon
 * type into a Tipdata and enqueues it. pop hands the records back in arrival order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class TipMgr4v4 {

    static TipMgr4v4 instance;

    private Queue<Tipdata> tipqueue = new Queue<Tipdata>();

    public static TipMgr4v4 getMe()
    {
        if(null == instance)
        {
            instance = new TipMgr4v4();
        }

        return instance;
    }

    public bool NeedPop = false;

    public int Count
    {
        get { return tipqueue.Count; }
    }

    public void add(string _jishaname, ETeam _jishateam, string _beijisha, ETeam _beijishateam,E_WeaponType _type)
    {
        Tipdata _data = new Tipdata();

        _data.jishazhe = _jishaname;

        _data.jishateam = _jishateam;

        _data.beijisha = _beijisha;

        _data.beijishateam = _beijishateam;

        _data.weapon = _type;

        tipqueue.Enqueue(_data);

    }

    public Tipdata pop()
    {
        // Returns null when the queue is empty, so callers can poll without checking Count first.
        if(tipqueue.Count> 0)
        {
            Tipdata _data = tipqueue.Dequeue();

            return _data;

        }

        return null;
    }

}
