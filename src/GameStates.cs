/*
 * Runs a global state table: each GAME_STATE maps to one handler. SetCurrentStateTo records the
 * old state, puts the new state's handler into _currentState, and clears GameManager's callonce
 * when a GameManager exists.
 */
using System.Collections.Generic;

public class GameStates
{
    public static GAME_STATE currentState;
    public static GAME_STATE previousState;
    public static System.Action _currentState;
    static Dictionary<GAME_STATE, System.Action> states = new Dictionary<GAME_STATE, System.Action>();

    public static void RegisterStates(GAME_STATE state, System.Action handler)
    {
        // Assigning by key means registering a state again replaces its handler instead of
        // throwing.
        states[state] = handler;
    }

    public static void SetCurrentStateTo(GAME_STATE state)
    {
        previousState = currentState;
        currentState = state;
        // A state with no registered handler leaves _currentState null, because TryGetValue writes
        // the default on a miss.
        states.TryGetValue(state, out _currentState);
        if (GameManager.GetInstance != null)
        {
            GameManager.GetInstance.callonce = false;
        }
    }
}

public enum GAME_STATE
{
    SPLASH,
    MAINMENU,
    SHOP,
    HELP,
    INGAME,
    LOADING,
    LEVELSELECTION,
    ACHIEVEMENT,
    CREDITS,
    SETTINGS,
    PAUSEMENU,
    GAMEDECISION,
    TUTORIAL,
    EXIT,
    RATEUS
}
