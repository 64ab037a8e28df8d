/*
 * Base class for props with a virtual Handle that does nothing; Prop_Big logs "big", and the other
 * two subclasses leave Handle empty.
 */
using UnityEngine;

    public class PropBase
    {
        public virtual void Handle() { }
    }

    public class Prop_Big : PropBase
    {
        public override void Handle()
        {
            Debug.Log("big");
        }
    }

    public class Prop_Small : PropBase
    {
        public override void Handle()
        {
        }
    }
    public class Prop_Reset : PropBase
    {
        public override void Handle()
        {
        }
    }
