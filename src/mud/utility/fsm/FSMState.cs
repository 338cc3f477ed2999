/*
 * States implement enter, execute, exit and on_message; returning true from on_message ends
 * dispatch.
 */
using UnityEngine;

namespace mud.utility.fsm
{
public abstract class FSMState<T> where T : class
{
    public abstract void enter(T owner);

    public abstract void execute(T owner);

    public abstract void exit(T owner);
    
    public abstract bool on_message(T owner, FSMMessage msg);
}}
