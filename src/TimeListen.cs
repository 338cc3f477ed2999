/*
 * Data record: two time floats, a no-argument callback, a payload object and a repeat flag.
 */
using UnityEngine;
public class TimeListen
{
    public float timecount=0;
    public delegate void coolDelegate();
    public coolDelegate func;
    public object data;
    public bool rep = false;
    public float realtime = 0;
} 
