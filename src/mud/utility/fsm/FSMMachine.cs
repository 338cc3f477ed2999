/*
 * Runs a generic state machine for one owner, with a current, a previous and a global state.
 * update runs the global state and then the current one; on_message offers a message to the
 * current state first, then the global one, and stops at the first that returns true. change_state
 * exits the old state, records it as previous and enters the new one, so revert_to_previous swaps
 * back.
 */
using UnityEngine;

namespace mud.utility.fsm
{
public class FSMMachine<T> where T : class
{
    public T owner
    {
        get {
            return _owner;
        }
        
        set {
            _owner = value;
        }
    }

    public FSMState<T> current
    {
        get {
            return _current;
        }

        set {
            _current = value;
        }
    }
    
    public FSMState<T> previous
    {        
        get {
            return _previous;
        }

        set {
            _previous = value;
        }
    }
    
    public FSMState<T> global
    {
        get {
            return _global;
        }

        set {
            _global = value;
        }
    }

    public void update()
    {
        if (_global != null)
        {
            _global.execute(_owner);            
        }

        if (_current != null)
        {
            _current.execute(_owner);
        }
    }

    public bool on_message(FSMMessage msg)
    {        
        if (_current != null && _current.on_message(_owner, msg))
        {
            return true;
        }
        
        if (_global != null && _global.on_message(_owner, msg))
        {
            return true;
        }
        
        return false;
    }

    public void change_state(FSMState<T> state)
    {
        // A null state is ignored, so calling revert_to_previous before any change does nothing.
        if (state == null)
        {
            return;
        }
        
        // previous is updated on every change, so calling revert_to_previous twice alternates
        // between the last two states.
        _previous = _current;
                
        if (_current != null)
        {
            _current.exit(_owner);
        }
        
        _current = state;
        
        _current.enter(_owner);
    }

    public void revert_to_previous()
    {        
        change_state(_previous);
    }

    public bool is_in_state(FSMState<T> state)
    {
        return _current.Equals(state);
    }
    
    private T _owner;
    
    private FSMState<T> _current;
    
    private FSMState<T> _previous;
    
    private FSMState<T> _global;
}}
