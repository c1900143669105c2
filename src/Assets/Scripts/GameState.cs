/*
 * Declares game state values and parameterless delegates for state, preference and level changes.
 */
using UnityEngine;

//             ENUMS & DELEGATES
public enum state
{
	NullState,
	Main,
	Levels,
	Resumed,
	Paused	
}

public delegate void OnStateChangeHandler();
public delegate void OnPrefValueChangeHandler();
public delegate void OnLevelChangeHandler();
