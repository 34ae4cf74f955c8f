/*
 * Wraps one value of one of seven types in a common Params base, so it can travel through untyped
 * channels and be read back with the matching getter. The Factory overloads pick the wrapper from
 * the argument's static type. Each wrapper stores the value in mVal and overrides only its own
 * getter, so any other getter throws NotImplementedException.
 */
using UnityEngine;
namespace Params
{
    public abstract class Params
    {
        /// <summary>
        /// Every getter throws by default, so a reader must know which wrapper it holds; for
        /// example GetSprite on a Param_int throws.
        /// </summary>
        public virtual int GetInt() { throw new System.NotImplementedException(); }
        public virtual bool GetBool() { throw new System.NotImplementedException(); }
        public virtual string GetString() { throw new System.NotImplementedException(); }
        public virtual Vector3 GetVector3() { throw new System.NotImplementedException(); }
        public virtual object GetObject() { throw new System.NotImplementedException(); }
        public virtual System.Action GetDel() { throw new System.NotImplementedException(); }
        public virtual Sprite GetSprite() { throw new System.NotImplementedException(); }
    }

   static public class Factory
    {
        static public Param_int Create(int t)
        {
            return new Param_int(t);
        }
        static public Param_bool Create(bool t)
        {
            return new Param_bool(t);
        }
        static public Param_string Create(string t)
        {
            return new Param_string(t);
        }
        static public Param_Vector3 Create(Vector3 t)
        {
            return new Param_Vector3(t);
        }
        /// <summary>
        /// Chosen only when no more specific overload fits; a value typed as object, even a boxed
        /// int or a string, lands here and must be read with GetObject.
        /// </summary>
        static public Param_object Create(object t)
        {
            return new Param_object(t);
        }

        static public Param_del Create(System.Action t)
        {
            return new Param_del(t);
        }

        static public Param_Sprite Create(Sprite t)
        {
            return new Param_Sprite(t);
        }
    }

    /// <summary>
    /// Generic holder shared by the wrappers; it overrides no getter itself, so an
    /// AbsParams&lt;T&gt; built directly answers none of them.
    /// </summary>
    public class AbsParams<T> : Params
    {
        public T mVal = default(T);
        public AbsParams(T i)
        {
            mVal = i;
        }
    }

    public class Param_int : AbsParams<int>
    {
        public Param_int(int t) : base(t) { }

        public override int GetInt()
        {
            return mVal;
        }
    }

    public class Param_bool : AbsParams<bool>
    {
        public Param_bool(bool t) : base(t) { }

        public override bool GetBool()
        {
            return mVal;
        }
    }

    public class Param_string : AbsParams<string>
    {
        public Param_string(string t) : base(t) { }

        public override string GetString()
        {
            return mVal;
        }
    }

    public class Param_Vector3 : AbsParams<Vector3>
    {
        public Param_Vector3(Vector3 t) : base(t) { }

        public override Vector3 GetVector3()
        {
            return mVal;
        }
    }

    public class Param_object : AbsParams<object>
    {
        public Param_object(object t) : base(t) { }

        public override object GetObject()
        {
            return mVal;
        }
    }

    public class Param_del : AbsParams<System.Action>
    {
        public Param_del(System.Action t) : base(t) { }

        public override System.Action GetDel()
        {
            return mVal;
        }
    }

    public class Param_Sprite : AbsParams<Sprite>
    {
        public Param_Sprite(Sprite t) : base(t) { }

        public override Sprite GetSprite()
        {
            return mVal;
        }
    }
}
