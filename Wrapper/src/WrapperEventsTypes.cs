/*
 * Output severity kinds and general delegate signatures for info events, string, int and object
 * callbacks, and parameterless calls returning bool, int or nothing.
 */
using System;

namespace Wrapper
{
    public enum WrapperOutputType { Error, Warning, Text, Debug, Optimize };

    public delegate void WrapperInfoEventDel(WrapperInfoEvent ev, params Object[] pars);
    public delegate void WrapperStringDel(string str);
    public delegate void WrapperIntDel(int val);
    public delegate void WrapperObjectDel(Object val);
    public delegate bool WrapperRetBoolDel();
    public delegate int WrapperRetIntDel();
    public delegate void WrapperVoidDel();
}
