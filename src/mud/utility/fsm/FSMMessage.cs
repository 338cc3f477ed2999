/*
 * Carries only an integer id for state message handlers to test.
 */
using UnityEngine;

namespace mud.utility.fsm
{
public class FSMMessage
{
    public int id;
}}
